using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using Entity;
using Util.Extensions;

namespace MibeVio.Estoque.ProdutoUIs
{
    /// <summary>
    /// The logged-in user's scheduled price changes (made in EntradaUI_ReajustarPrecos and
    /// ProdutoUI_Reajuste): applies all of them, applies the selected ones or cancels the selected
    /// ones. Users whose group has Tela.NaoPermiteReajusteAgendado cannot open it.
    /// </summary>
    public partial class ProdutoUI_ReajusteSchedule : DXRibbonWindow
    {
        public ProdutoUI_ReajusteSchedule()
        {
            App.valCurrentUserActive();
            InitializeComponent();
            CommonBLL.valPermissaoNegativa(Tela.NaoPermiteReajusteAgendado);
            fillGrid();
        }

        void fillGrid()
        {
            gridControl.ItemsSource = Produto_RemarcaPrecoBLL.listProduto_RemarcaPrecoWrapper(Login.get.User.Ide);
            gridControl.RefreshData();
        }

        List<Guid> listIdesSelecionados() => gridControl.getListSelectedItensAndValidateRows<Produto_RemarcaPrecoWrapper>().Select(i => i.Produto_RemarcaPreco.Ide).ToList();

        /// <summary>
        /// Runs one of the BLL's actions under the splash screen that it reports to, then reloads the list.
        /// </summary>
        void executaAcao(Action acao, string mensagem)
        {
            try
            {
                bStatus.Content = string.Empty;
                DXSplashScreen.Show<SplashScreen_View>(startupLocation: WindowStartupLocation.CenterScreen);
                acao();
                fillGrid();
                bStatus.Content = mensagem;
            }
            catch (Exception ex)
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnReajustarTodos_Click(object sender, RoutedEventArgs e)
        {
            executaAcao(() => Produto_RemarcaPrecoBLL.reajusteAll(Login.get.User.Ide), "Preços remarcados");
        }

        private void btnReajustarSelecionados_Click(object sender, RoutedEventArgs e)
        {
            executaAcao(() => Produto_RemarcaPrecoBLL.reajusteSelecionados(listIdesSelecionados()), "Preços remarcados");
        }

        private void btnCancelarSelecionados_Click(object sender, RoutedEventArgs e)
        {
            executaAcao(() => Produto_RemarcaPrecoBLL.cancelSelecionados(listIdesSelecionados()), "Reajustes cancelados");
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
