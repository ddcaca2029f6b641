namespace MibeVio.Estoque
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using DevExpress.Xpf.Editors;
    using System.Windows;
    using System.Windows.Forms;
    using System.Diagnostics;
    using BLL;
    using BLL.Configs;
    using Entity;
    using Entity.Configs;
    using Util.Exceptions;

    public partial class ExportarBalancaUI : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {
        public void Dispose()
        {

        }

        static DispatcherTimer aTimer;

        Exportar_Balanca config;

        List<TabelaPreco> selTabelaPreco = new List<TabelaPreco>();

        public ExportarBalancaUI()
        {
            App.valCurrentUserActive();

            this.InitializeComponent();

            //Instância o objeto de configuração
            config = Exportar_BalancaBLL.get();

            //Carrega o último caminho salvo em configuração
            selTabelaPreco = TabelaPrecoBLL.listAll(false, false, true);
            cbxTabela.ItemsSource = selTabelaPreco;
            cbxTabela.RefreshData();
            cbxTabela.selectIndexFromStringValue(config.TabelaPreco__Ide.ToString());
            cbLayoutFilizola.selectIndexFromStringValue(config.LayoutFilizola.ToString());
            cbTipo.selectIndexFromStringValue(config.TipoBalanca);
            txtDestino.EditValue = config.UltimoCaminhoSalvo;
            txtIntervalo.EditValue = config.Intervalo;
        }

        private void DXRibbonWindow_Closing(object sender, CancelEventArgs e)
        {
            if (aTimer != null)
            {
                if (aTimer.IsEnabled)
                {
                    System.Windows.MessageBox.Show("Sincronia automática em execução." + Environment.NewLine
                    + "Pare a sincronia antes de fechar a janela.", "Sincronia", MessageBoxButton.OK);

                    e.Cancel = true;

                }
                else
                    this.saveConfiguracoes();
            }
            else
            {
                this.saveConfiguracoes();
            }
        }

        private void validForm()
        {
            if (string.IsNullOrEmpty(txtDestino.Text))
                throw new ExceptionFP("Localize o arquivo a ser importado");
        }

        private void btnExportar_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                validForm();
                bStatus.Content = "Gerando arquivo TXT...";

                App.DoEvents();
                //Envia os dados para o metodo exportar
                ProdutoExportarBalancaBLL.exportBalanca(txtDestino.Text,

                    cbTipo.getIntValue(), (Exportar_Balanca.LAYOUT_FILIZOLA)cbLayoutFilizola.getIntValue(), (TabelaPreco)cbxTabela.SelectedItem ?? new TabelaPreco());

                this.saveConfiguracoes();
                bStatus.Content = "Processo finalizado";
                btnAbrirDestino.Visibility = Visibility.Visible;
                App.DoEvents();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnAbrirDestino_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(txtDestino.Text);
        }

        private void btnAutomatico_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (aTimer != null && aTimer.IsEnabled)
                {
                    this.stopTimer();
                    btnAutomatico.Content = "Automático";
                    btnExportar.IsEnabled = true;
                }
                else
                {
                    btnExportar.IsEnabled = false;
                    btnAbrirDestino.Visibility = Visibility.Collapsed;

                    bStatus.Content = "Sincronia automática de balança. Mantenha a janela aberta.";
                    System.Windows.MessageBox.Show("Sincronia automática de balança. Mantenha a janela aberta.");
                    //Envia os dados para o metodo exportar
                    ProdutoExportarBalancaBLL.exportBalanca(txtDestino.Text,
                        cbTipo.getIntValue(), (Exportar_Balanca.LAYOUT_FILIZOLA)cbLayoutFilizola.getIntValue(), (TabelaPreco)cbxTabela.SelectedItem ?? new TabelaPreco());

                    this.saveConfiguracoes();
                    startAgendamento();

                    btnAutomatico.Content = "Parar Sincronia";
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnLocalizar_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog folder = new FolderBrowserDialog();
            DialogResult resultado = folder.ShowDialog();

            if (resultado == System.Windows.Forms.DialogResult.OK)
            {
                txtDestino.Text = folder.SelectedPath;
            }
        }

        private void saveConfiguracoes()
        {
            try
            {
                config.UltimoCaminhoSalvo = txtDestino.Text;
                config.TipoBalanca = cbTipo.getStringValue();
                config.LayoutFilizola = cbLayoutFilizola.getIntValue();
                config.TabelaPreco__Ide = ((TabelaPreco)cbxTabela.SelectedItem ?? new TabelaPreco()).Ide;
                config.Intervalo = txtIntervalo.getIntValue();
                Exportar_BalancaBLL.save(config);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /*########################
          ##### HORA AUTOMATICO ##
          ######################*/
        private void startAgendamento()
        {
            stopTimer();
            setTimer();
        }

        private void stopTimer()
        {
            if (aTimer != null)
                aTimer.Stop();
        }

        private void setTimer()
        {

            // Timer initializations
            aTimer = new DispatcherTimer();
            aTimer.Tick += new EventHandler(aTimer_Tick);
            aTimer.Interval = new TimeSpan(0, config.Intervalo, 0);
            aTimer.Start();
        }

        private void aTimer_Tick(object source, EventArgs e)
        {
            try
            {
                //Envia os dados para o metodo exportar
                ProdutoExportarBalancaBLL.exportBalanca(txtDestino.Text,
                    cbTipo.getIntValue(), (Exportar_Balanca.LAYOUT_FILIZOLA)cbLayoutFilizola.getIntValue(), (TabelaPreco)cbxTabela.SelectedItem ?? new TabelaPreco());
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.Message;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        private void CbTipo_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            laiLayoutFilizola.Visibility = cbTipo.getIntValue().Equals(
                (int)Exportar_Balanca.TIPO_BALANCA.FILIZOLA) ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
