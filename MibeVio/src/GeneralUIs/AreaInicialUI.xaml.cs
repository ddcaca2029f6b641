/*
 * Builds a start-up agenda window with six tabs of pending work: yesterday's summary, stock to
 * buy, customer reminders, receivables, open payables and products near expiry. Each grid is
 * loaded only when its tab first gets focus or its function key is pressed, and a per-tab flag
 * then stops later reloads. Each refresh method shows a splash screen while loading and hides it
 * on failure before rethrowing. The calling key or focus handler then writes the message into the
 * status bar. On close, the "don't show" checkbox is saved to the user record only if it changed.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Entity;
using Entity.Collections;
using Entity.Designer;
using Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter;
using static Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter.ClienteRelatorioParameter;
using Entity.Parameters.Reports.Estoque;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Util.Extensions;

namespace MibeVio.GeneralUIs
{
    /// <summary>
    /// Interaction logic for AgendaInicialUI.xaml
    /// </summary>
    public partial class AreaInicialUI : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {
        List<InicioCardView> selPendencias = new List<InicioCardView>();

        /// <summary>
        /// One flag per tab. True means the grid already holds data, and its refresh method returns
        /// at once until refreshAllTabs clears the flag.
        /// </summary>
        bool guiaEstoqueLoaded = false;
        bool guiaLembreteLoaded = false;
        bool guiaRecebiveisLoaded = false;
        bool guiaContaPagarReceberLoaded = false;
        bool guiaDiaDeOntemLoaded = false;
        bool guiaProdutoVencerLoaded = false;

        /// <summary>
        /// Computed once when the window is built, so a window left open past midnight keeps the
        /// old value. On a Monday it goes back two days to the Saturday, so the weekend falls
        /// inside the receivable and payable ranges; on any other day it is today.
        /// </summary>
        DateTime dataInicial = DateTime.Now.DayOfWeek.Equals(DayOfWeek.Monday) ? DateTime.Now.Date.AddDays(-2) : DateTime.Now.Date;

        public void Dispose()
        {
        }

        /// <summary>
        /// Errors go to a message box rather than the status bar, because initializeWindow can fail
        /// before the window's controls exist.
        /// </summary>
        public AreaInicialUI(List<InicioCardView> listPendencias)
        {
            try
            {
                selPendencias = listPendencias;

                initializeWindow();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void initializeWindow()
        {
            InitializeComponent();

            // The checkbox shows the inverse of the stored setting: checked means the agenda
            // should not be shown at start-up.
            chkDesabilitarExibicao.IsChecked = !Login.get.User.ExibirAgendaInicial;
            // Opens on yesterday's tab. If the user may not see it, refreshDiaDeOntem switches to
            // and loads the stock tab instead.
            refreshDiaDeOntem();
        }

        private void tblViewDataLembrete_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            bStatus.Content = string.Empty;

            try
            {
                gridLembrete.validSelectedRow();

                // The row's Ide column must parse as a Guid. A malformed value makes Guid.Parse
                // throw, and the message lands in the status bar. The client window opens
                // non-modally.
                new CRM.ClienteUI(BLL.Cli_ForBLL.get(Guid.Parse(gridLembrete.getStringValueFromSelectedItem("Ide"))), false, true, false).Show();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void DXRibbonWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                bool val = chkDesabilitarExibicao.IsChecked.Value;

                // Writes only when the checkbox differs from the stored setting. For example, with
                // ExibirAgendaInicial true and the box checked, val is true and
                // !ExibirAgendaInicial is false. They differ, so false is saved to the database
                // and then to the in-memory user.
                if (!val.Equals(!Login.get.User.ExibirAgendaInicial))
                {
                    BLL.FuncionarioBLL.updateExibirAgendaInicial(!val);

                    Login.get.User.ExibirAgendaInicial = !val;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // F1 is ignored while yesterday's tab is hidden, since no later branch matches it.
                if (tbItemDiaDeOntem.IsVisible && e.Key.Equals(Key.F1))
                {
                    tabPrincipal.SelectedItem = tbItemDiaDeOntem;

                    refreshDiaDeOntem();
                }
                else if (e.Key.Equals(Key.F2))
                {
                    tabPrincipal.SelectedItem = tbItemEstoque;

                    refreshEstoque();
                }
                else if (e.Key.Equals(Key.F3))
                {
                    tabPrincipal.SelectedItem = tbItemLembrete;

                    refreshLembrete();
                }
                else if (e.Key.Equals(Key.F4))
                {
                    tabPrincipal.SelectedItem = tbItemRecebiveis;

                    refreshRecebiveis();
                }
                else if (e.Key.Equals(Key.F5))
                {
                    tabPrincipal.SelectedItem = tbItemContaPagar;

                    refreshContaPagar();
                }
                else if (e.Key.Equals(Key.F6))
                {
                    tabPrincipal.SelectedItem = tbItemProdutoVencer;

                    refreshProdutoVencer();
                }
                else if (e.SystemKey.Equals(Key.F10))
                {
                    e.Handled = true;

                    refreshAllTabs();
                }
                else if (e.Key.Equals(Key.Escape))
                {
                    e.Handled = true;

                    Close();
                }



            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void refreshAllTabs()
        {
            // Clears every flag but reloads only the selected tab. The others reload the next time
            // they get focus or their key is pressed.
            guiaEstoqueLoaded =
           guiaLembreteLoaded =
           guiaRecebiveisLoaded =
           guiaContaPagarReceberLoaded =
           guiaDiaDeOntemLoaded =
           guiaProdutoVencerLoaded = false;

            // If no tab is selected, nothing is reloaded.
            if (tbItemEstoque.IsSelected) refreshEstoque();
            else if (tbItemLembrete.IsSelected) refreshLembrete();
            else if (tbItemRecebiveis.IsSelected) refreshRecebiveis();
            else if (tbItemContaPagar.IsSelected) refreshContaPagar();
            else if (tbItemDiaDeOntem.IsSelected) refreshDiaDeOntem();
            else if (tbItemProdutoVencer.IsSelected) refreshProdutoVencer();
        }

        #region Estoque
        private void refreshEstoque()
        {
            try
            {
                // Once loaded, the tab is not queried again, so focusing it repeatedly costs
                // nothing.
                if (guiaEstoqueLoaded) return;

                App.setSplashScreen("Atualizando agenda...", true);

                // Queries products to buy for the current branch, with an empty classification
                // collection and a blank mercadological classification. Costs come from the
                // default cost price table, and rows are ordered by barcode.
                gridEstoqueMinimo.ItemsSource = BLL.Reports.RelProdutosComprarBLL.list(new RelEstoqueProdutoComprarParameter(Login.get.Filial, new ClassificacaoCollection(), false, new Classificacao_Mercadologica())
                {
                    TabelaPreco = BLL.TabelaPrecoBLL.getTabela_Padrao_Custo(),
                    OrderBy = RelEstoqueParameter.ORDEM_REL_ESTOQUE.CODIGO_BARRA
                });

                // Set only after ItemsSource is assigned, so a failed query leaves the flag false
                // and the next focus retries.
                guiaEstoqueLoaded = true;

                App.hideSplashScreen();
            }
            catch
            {
                // Hides the splash before rethrowing so a failure never leaves it on screen; the
                // caller shows the message.
                App.hideSplashScreen();

                throw;
            }
        }

        private void tbItemEstoque_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                refreshEstoque();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Lembrete
        private void refreshLembrete()
        {
            try
            {
                if (guiaLembreteLoaded) return;

                App.setSplashScreen("Atualizando agenda...", true);

                // The end date passed to the query is the tool's default date plus one day.
                var DataFinal = Util.Tool.getDefaultDateTime().AddDays(1);

                // Passes both client types, a blank mailing group and a blank city, ordered by
                // date, with today's date as a further argument.
                gridLembrete.ItemsSource = BLL.Reports.CrmRelatorioBLL.CadastroClienteRelatorioBLL.CadastroClienteRelatorioBLL.listMala_Direta(Entity.Cli_For.TIPO.AMBOS, Util.Tool.getDefaultDateTime(), new Entity.Grupo_Mala_Direta(), new Entity.Cidades(), ORDEM.DATA, DataFinal, DateTime.Now.Date, null);

                guiaLembreteLoaded = true;

                App.hideSplashScreen();
            }
            catch
            {
                App.hideSplashScreen();

                throw;
            }
        }

        private void tbItemLembrete_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                refreshLembrete();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Recebiveis
        private void refreshRecebiveis()
        {
            try
            {
                if (guiaRecebiveisLoaded) return;

                App.setSplashScreen("Atualizando agenda...", true);

                // Lists receivables for the current branch from dataInicial to today, restricted
                // to the open situation. On a Monday that range spans Saturday through Monday.
                gridRecebiveis.ItemsSource = BLL.Financeiro_ContaBLL.listRecebiveisByTipo(dataInicial, DateTime.Now.Date, new List<string> { string.Empty }, Guid.Empty, Login.get.Filial.Codigo,
                    new List<string> { Entity.Financeiro_Conta.SITUACAO.ABERTO.toStringDescription() });

                guiaRecebiveisLoaded = true;

                App.hideSplashScreen();
            }
            catch
            {
                App.hideSplashScreen();

                throw;
            }
        }

        private void tbItemRecebiveis_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                refreshRecebiveis();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region ProdutoVencer
        private void refreshProdutoVencer()
        {
            try
            {
                if (guiaProdutoVencerLoaded) return;

                App.setSplashScreen("Atualizando agenda...", true);

                gridProdutoVencer.ItemsSource = BLL.Reports.RelEstoqueProdutoVencerBLL.listByAgenda();

                guiaProdutoVencerLoaded = true;

                App.hideSplashScreen();
            }
            catch
            {
                App.hideSplashScreen();

                throw;
            }
        }

        private void tbItemProdutoVencer_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                refreshProdutoVencer();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region ContaPagar
        private void refreshContaPagar()
        {
            try
            {
                if (guiaContaPagarReceberLoaded) return;

                App.setSplashScreen("Atualizando agenda...", true);

                // Lists payables (TIPO.PAGAR) for the current branch over the same
                // dataInicial-to-today range, with the open flag and the open situation.
                gridContaPagarReceber.ItemsSource = BLL.Financeiro_ContaBLL.listAllFinanceiro(Login.get.Filial.Codigo, new Util.Collections.DateRange(dataInicial, DateTime.Now.Date), Financeiro_Conta.PAGAR_RECEBER.ABERTO, new List<string> { Financeiro_Conta.SITUACAO.ABERTO.toStringDescription() }, Guid.Empty, Financeiro_Conta.TIPO.PAGAR.toStringDescription());

                guiaContaPagarReceberLoaded = true;

                App.hideSplashScreen();
            }
            catch
            {
                App.hideSplashScreen();

                throw;
            }
        }

        private void tbItemContaPagar_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                refreshContaPagar();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region DiaDeOntem
        private void refreshDiaDeOntem()
        {
            try
            {
                if (guiaDiaDeOntemLoaded) return;

                // When the permission check returns true the tab is shown and loaded. Otherwise it
                // is hidden and the window falls back to the stock tab.
                if (BLL.CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPermiteVisualizarDiaDeOntemNaAgenda))
                {
                    tbItemDiaDeOntem.Visibility = Visibility.Visible;

                    App.setSplashScreen("Atualizando agenda...", true);

                    gridDiaDeOntem.ItemsSource = BLL.Designer.AgendaCardViewBLL.listDiaDeOntem();

                    // The flag is set only in this branch, so without permission the check runs
                    // again every time this method is called.
                    guiaDiaDeOntemLoaded = true;

                    App.hideSplashScreen();
                }
                else
                {
                    tbItemDiaDeOntem.Visibility = Visibility.Collapsed;

                    // Moves the selection off the hidden tab so the window never rests on a
                    // collapsed tab. Any error from refreshEstoque reaches the catch below, which
                    // hides the splash and rethrows.
                    tabPrincipal.SelectedItem = tbItemEstoque;

                    refreshEstoque();
                }
            }
            catch
            {
                App.hideSplashScreen();

                throw;
            }
        }

        private void tbItemDiaDeOntem_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Focus on this tab routes through the same permission check, so a hidden tab that
                // somehow gains focus redirects to the stock tab.
                refreshDiaDeOntem();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion
    }
}
