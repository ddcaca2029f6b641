/*
 * Dialog that picks the default cost and average cost price tables. initializeWindow shows the
 * logged-in branch, loads both combo lists from TabelaPrecoBLL.listCustosAndCustoMedio with
 * different flags, and preselects the saved choice from Tabela_Preco_ConfigBLL.get. Confirm
 * validates, checks edit permission, saves a new Tabela_Preco_Config with both Ide values, logs
 * the edit and asks for a restart.
 */
using System;
using DevExpress.Xpf.Ribbon;
using System.Windows;
using Entity.Configs;
using BLL.Configs;
using BLL;
using DevExpress.Xpf.Editors;
using System.Collections.Generic;
using Util.Exceptions;
using Entity;

namespace MibeVio.Estoque.TabelaPrecoUIs
{
    /// <summary>
    /// Lógica interna para TabelaPrecoUIConfigCusto.xaml
    /// </summary>
    public partial class TabelaPrecoUIConfigCusto : DXRibbonWindow
    {
        public List<TabelaPreco> tabelasCusto = new List<TabelaPreco>();
		/// <summary>
		/// Starts with a blank TabelaPreco, so the average-cost combo offers an empty choice;
		/// picking it saves that blank entry's Ide.
		/// </summary>
		public List<TabelaPreco> tabelasCustoMedio = new List<TabelaPreco>() { new TabelaPreco() };

		public TabelaPrecoUIConfigCusto() { initializeWindow(); }

        private void initializeWindow()
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            CommonBLL.valPermissao(Tela.Tabela_Preco_Config_Custo, Tipo.Consulta);
            LogBLL.save(Tipo.Consulta, Tela.Tabela_Preco_Config_Custo.logAcessou(), Tela.Tabela_Preco_Config_Custo);
            txtFilial.EditValue = Login.get.Filial.Codigo;
            lblFilial__Nome.Label = Login.get.Filial.Nome;
            tabelasCusto = TabelaPrecoBLL.listCustosAndCustoMedio(false, false);
            cbCusto.ItemsSource = tabelasCusto;
            cbCusto.RefreshData();
            // AddRange keeps the blank entry first in the list.
            tabelasCustoMedio.AddRange(TabelaPrecoBLL.listCustosAndCustoMedio(false, true));
            cbCustoMedio.ItemsSource = tabelasCustoMedio;
            cbCustoMedio.RefreshData();
            fillForm();
        }

        private void fillForm()
        {
            var obj = Tabela_Preco_ConfigBLL.get();
            // Find returns null when the stored Ide is not listed, leaving the combo unselected.
            cbCusto.SelectedItem = tabelasCusto.Find(i => i.Ide.Equals(obj.Tabela_Padrao_Custo));
            cbCustoMedio.SelectedItem = tabelasCustoMedio.Find(i => i.Ide.Equals(obj.TabelaPadraoCustoMedio));
        }

        private void validForm()
        {
            // Only the cost table is required; the average cost table may stay empty.
            if ((TabelaPreco)cbCusto.SelectedItem == null) throw new ExceptionFP("Selecione um registro.");
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                validForm();
                // Opening needs only view permission; edit permission is checked here, at save
                // time.
                CommonBLL.valPermissao(Tela.Tabela_Preco_Config_Custo, Tipo.Edicao);
                var o = new Tabela_Preco_Config();
                // The ?? fallback turns a null selection into the Ide of a new TabelaPreco; for
                // cbCusto, validForm has already ruled null out.
                o.Tabela_Padrao_Custo = ((TabelaPreco)cbCusto.SelectedItem ?? new TabelaPreco()).Ide;
                o.TabelaPadraoCustoMedio = ((TabelaPreco)cbCustoMedio.SelectedItem ?? new TabelaPreco()).Ide;
                Tabela_Preco_ConfigBLL.save(o);
                LogBLL.save(Tipo.Edicao, "Gravou tabela de custo padrão", Tela.Tabela_Preco_Config_Custo);
                // The message says the new defaults apply only after the system restarts on the
                // server and workstations.
                MessageBox.Show("Reinicie o sistema, no servidor e estações, para que as alterações tenham efeito.");
                Close();
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage(); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e) { this.Close(); }
    }
}
