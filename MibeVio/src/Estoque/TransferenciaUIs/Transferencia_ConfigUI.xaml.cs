/*
 * Shows and saves the settings of the stock transfer screen. On open it checks the user's
 * permission, logs the access and loads the stored values into three checkboxes. Confirming, by
 * button or F2, repeats the permission check, logs the change, copies the checkboxes into a new
 * settings object, saves it and closes. The message tells the user that the transfer screen must
 * be reopened for the settings to apply. Escape or the cancel button close without saving.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace MibeVio.Estoque.TransferenciaUIs
{
    public partial class Transferencia_ConfigUI
    {
        public Transferencia_ConfigUI()
        {
            InitializeComponent();
            // Permission is checked first, so the access log entry and the form fill happen only
            // if this call returns.
            BLL.CommonBLL.valPermissao(Entity.Tela.Transferencia_Config, BLL.Tipo.Usuario);

            BLL.LogBLL.save(BLL.Tipo.Acesso, Entity.Tela.Transferencia_Config.logAcessou(), Entity.Tela.Transferencia_Config);
            fillForm();
        }

        private void fillForm()
        {
            var f = BLL.Configs.Transferencia_ConfigBLL.get();

            chkProdutoSemEstoque.IsChecked = f.Produto_Sem_Estoque;
            chkTransferenciaComPreco.IsChecked = f.Transferencia_Com_Preco;
            chkMostrarTabelaCusto.IsChecked = f.Mostrar_Tabela_Custo;
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            callConfirmar();
        }

        private void callConfirmar()
        {

            BLL.CommonBLL.valPermissao(Entity.Tela.Transferencia_Config, BLL.Tipo.Usuario);

            BLL.LogBLL.save(BLL.Tipo.Alteracao, "Gravou configurações da tela de Tranferência de Estoque", Entity.Tela.Transferencia_Config);

            var f = new Entity.Configs.Transferencia_Config();

            // Each cast needs IsChecked to be true or false; a null state throws
            // InvalidOperationException before the save call is reached.
            f.Produto_Sem_Estoque = (bool)chkProdutoSemEstoque.IsChecked;
            f.Transferencia_Com_Preco = (bool)chkTransferenciaComPreco.IsChecked;
            f.Mostrar_Tabela_Custo = (bool)chkMostrarTabelaCusto.IsChecked;

            BLL.Configs.Transferencia_ConfigBLL.save(f);

            MessageBox.Show("Para que as configurações sejam aplicadas fecha e abra a tela novamente");

            Close();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void DXWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.F2)
                    callConfirmar();
                else if (e.Key == Key.Escape)
                    Close();
            }
            catch (Exception)
            {
                bStatus.Content = "Erro";
            }
        }
    }
}
