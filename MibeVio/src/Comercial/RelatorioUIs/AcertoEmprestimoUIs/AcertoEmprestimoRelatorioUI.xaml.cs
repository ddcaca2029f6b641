/*
 * Collects filters for loan settlement reports in one direction, entrada or saída, and opens a
 * result window for the chosen report. The constructor sets the direction, loads the report list
 * for it and fills the date-filter combobox. Each change of report type runs fillTipoRel, which
 * shows the client, product or date panels, clears old filters and sets the favorite buttons.
 * Client and product lookups write selCliente and selProduto, and the fill methods echo them into
 * the text boxes. On print, callReports picks one of four builders by report code; any error text
 * is shown in bStatus.
 */
using DevExpress.Xpf.Core;
using MibeVio.CRM;
using MibeVio.Estoque;
using MibeVio.Estoque.ProdutoUIs;
using Entity;
using Entity.Configs;
using static Entity.Keys;
using Entity.Reports;
using Entity.Parameter;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Comercial;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Entity.Reports.Enums;
using Util;
using Util.Collections;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial.RelatorioUIs.AcertoEmprestimoUIs
{
    public partial class AcertoEmprestimoRelatorioUI : ThemedWindow
    {
        #region [ atributos ]

        /// <summary>
        /// Client filter sent as Cliente by the medição, por-cliente and totalizador builders. An
        /// empty Cli_For, whose Codigo is zero, means no client is chosen.
        /// </summary>
        Cli_For selCliente = new Cli_For();
        /// <summary>
        /// Product filter, read only by callEmprestimoPorProduto. An empty Produto means no product
        /// is chosen.
        /// </summary>
        Produto selProduto = new Produto();
        /// <summary>
        /// Set once by initializeWindow. It picks the title suffix, the report list, the product
        /// search config and the TipoOperacao in every builder (SAIDA gives
        /// ACERTO_EMPRESTIMO_SAIDA, anything else gives ACERTO_EMPRESTIMO_ENTRADA).
        /// </summary>
        Operacao.ENTRADA_SAIDA selTipoEntradaOuSaida = Operacao.ENTRADA_SAIDA.SAIDA;
        /// <summary>
        /// Assigned only in removeFavorito, where it holds the record just before deletion.
        /// </summary>
        FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();
        /// <summary>
        /// Report options for cbTipo. Each Value is the report code as a string, which the second
        /// constructor matches against.
        /// </summary>
        List<ItemCombobox> loTipo = new List<ItemCombobox>();
        /// <summary>
        /// Passed unchanged to every ProdutoSearchUI opened from this window.
        /// </summary>
        SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter(false, false, false, false);

        #endregion

        #region [ construtor ]

        public AcertoEmprestimoRelatorioUI(Operacao.ENTRADA_SAIDA tipoEntradaOuSaida) => initializeWindow(tipoEntradaOuSaida);

        /// <summary>
        /// Preselects a report by turning the int into text, so 12 matches an item whose Value is
        /// "12". If nothing matches, FirstOrDefault gives null and nothing is selected; fillTipoRel
        /// then runs again so the panels match the new selection.
        /// </summary>
        public AcertoEmprestimoRelatorioUI(Operacao.ENTRADA_SAIDA tipoEntradaOuSaida, int selectedTipoRelatorio)
        {
            initializeWindow(tipoEntradaOuSaida);
            cbTipo.SelectedItem = loTipo.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));
            fillTipoRel();
        }

        /// <summary>
        /// InitializeComponent must run first because every later step touches named controls. The
        /// active-user and permission checks and the access log all run before any control is
        /// filled.
        /// </summary>
        public void initializeWindow(Operacao.ENTRADA_SAIDA tipoEntradaOuSaida)
        {
            InitializeComponent();
            App.valCurrentUserActive(TIPO_SERIAL.QUALQUER);
            BLL.CommonBLL.valPermissao(Tela.AcessarRelatorioEmprestimo);
            BLL.LogBLL.save(BLL.Tipo.READ, Tela.AcessarRelatorioEmprestimo.logAcessou(), Tela.AcessarRelatorioEmprestimo);

            this.selTipoEntradaOuSaida = tipoEntradaOuSaida;

            // ENTRADA gets the entrada report menu and title. Every other value falls to the saída
            // branch.
            if (tipoEntradaOuSaida.Equals(Operacao.ENTRADA_SAIDA.ENTRADA))
            {
                titleUI.Text += " entrada";
                Title += " entrada";
                loTipo = BLL.CommonBLL.convertMenuReportItensToItemCombobox(MenuModuloSub.ACERTO_EMPRESTIMO_ENTRADA);
            }
            else
            {
                titleUI.Text += " saída";
                Title += " saída";
                loTipo = BLL.CommonBLL.convertMenuReportItensToItemCombobox(MenuModuloSub.ACERTO_EMPRESTIMO_SAIDA);
            }

            // The source is bound before fillTipoRel so its code lookup sees the list for this
            // direction.
            cbTipo.ItemsSource = loTipo;
            fillTipoRel();
            cbTipo.Focus();

            fillTipoRel();

            cbShortcutData.fillShortcutData();
            // The date-filter items come from the DATA_FILTRO enum. The builders cast getIntValue
            // back to that enum, so the item values must be its numeric values.
            cbTipo_Data.Items.AddRange(Util.Enum<MovimentoEmprestimo.DATA_FILTRO>.toItemCombobox.ToArray());
            cbTipo.Focus();
        }
        #endregion

        #region comboAtalho
        /// <summary>
        /// Writes the date range for the chosen shortcut into the start and end date editors.
        /// </summary>
        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            cbShortcutData.setDataEdits(txtDataIN, txtDataFN);
        }
        #endregion

        #region [ chamadas dos relatórios ]

        /// <summary>
        /// Disables print and calls DoEvents so the status text is drawn before the slow work. Each
        /// report except medição has two codes, an Estoque one and a plain one, that share one
        /// builder. A code that matches nothing does nothing. An exception raised while building or
        /// showing goes to bStatus, and finally turns print back on either way.
        /// </summary>
        private void callReports()
        {
            try
            {
                btnImprimir.IsEnabled = false;
                bStatus.Content = "Aguarde, gerando relatório...";
                App.DoEvents();

                if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueEmprestimoPorCliente.Codigo) || cbTipo.getIntValue().Equals(MenuReportItem.EmprestimoPorCliente.Codigo))
                    callEmprestimoPorCliente();

                else if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueProdutosEmprestadosEmAberto.Codigo) || cbTipo.getIntValue().Equals(MenuReportItem.ProdutosEmprestadosEmAberto.Codigo))
                    callEmprestimoPorProduto();

                else if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueTotalProdutosEmprestadosEmAberto.Codigo) || cbTipo.getIntValue().Equals(MenuReportItem.TotalProdutosEmprestadosEmAberto.Codigo))
                    callTotalizadorProduto();

                else if (cbTipo.getIntValue().Equals(MenuReportItem.MedicaoEmprestimo.Codigo))
                    callEmprestimoMedicao();

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                btnImprimir.IsEnabled = true;
                App.DoEvents();
            }
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e) => callReports();

        /// <summary>
        /// Still builds a date range from the editors, even though fillTipoRel hides the date panel
        /// for this report. Unlike the other builders it sets no TipoData.
        /// </summary>
        private void callEmprestimoMedicao()
        {
            EmprestimoParameterMedicao parameters = new EmprestimoParameterMedicao(Login.get.Filial, new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()))
            {
                Cliente = this.selCliente,
                TipoOperacao = this.selTipoEntradaOuSaida.Equals(Operacao.ENTRADA_SAIDA.SAIDA) ? Operacao.TIPO.ACERTO_EMPRESTIMO_SAIDA : Operacao.TIPO.ACERTO_EMPRESTIMO_ENTRADA
            };
            parameters.isValid();
            new AcertoEmprestimoRelatorioUIResult(parameters).Show();
        }

        /// <summary>
        /// Filters by selCliente and by the date kind chosen in cbTipo_Data. isValid runs before
        /// the result window is created.
        /// </summary>
        private void callEmprestimoPorCliente()
        {
            RelEmprestimoPorClienteParameter parameters = new RelEmprestimoPorClienteParameter(Login.get.Filial, new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()))
            {
                Cliente = this.selCliente,
                TipoOperacao = this.selTipoEntradaOuSaida.Equals(Operacao.ENTRADA_SAIDA.SAIDA) ? Operacao.TIPO.ACERTO_EMPRESTIMO_SAIDA : Operacao.TIPO.ACERTO_EMPRESTIMO_ENTRADA,
                TipoData = (MovimentoEmprestimo.DATA_FILTRO)cbTipo_Data.getIntValue()
            };
            parameters.isValid();
            new AcertoEmprestimoRelatorioUIResult(parameters).Show();
        }

        /// <summary>
        /// The only builder that uses selProduto. Client selection is ignored here.
        /// </summary>
        private void callEmprestimoPorProduto()
        {
            RelEmprestimoPorProdutoParameter parameters = new RelEmprestimoPorProdutoParameter(Login.get.Filial, new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()))
            {
                Produto = this.selProduto,
                TipoOperacao = this.selTipoEntradaOuSaida.Equals(Operacao.ENTRADA_SAIDA.SAIDA) ? Operacao.TIPO.ACERTO_EMPRESTIMO_SAIDA : Operacao.TIPO.ACERTO_EMPRESTIMO_ENTRADA,
                TipoData = (MovimentoEmprestimo.DATA_FILTRO)cbTipo_Data.getIntValue()
            };
            parameters.isValid();
            new AcertoEmprestimoRelatorioUIResult(parameters).Show();
        }

        /// <summary>
        /// The product totals report filters by client, not by product, matching the client panel
        /// that fillTipoRel shows for it.
        /// </summary>
        private void callTotalizadorProduto()
        {
            RelEmprestimoTotalizadorProdutoParameter parameters = new RelEmprestimoTotalizadorProdutoParameter(Login.get.Filial, new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()))
            {
                Cliente = this.selCliente,
                TipoOperacao = this.selTipoEntradaOuSaida.Equals(Operacao.ENTRADA_SAIDA.SAIDA) ? Operacao.TIPO.ACERTO_EMPRESTIMO_SAIDA : Operacao.TIPO.ACERTO_EMPRESTIMO_ENTRADA,
                TipoData = (MovimentoEmprestimo.DATA_FILTRO)cbTipo_Data.getIntValue()
            };
            parameters.isValid();
            new AcertoEmprestimoRelatorioUIResult(parameters).Show();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e) => Close();

        #endregion

        #region [ tipo de relatório ]

        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e) => fillTipoRel();

        /// <summary>
        /// Resetting both filters on each report change keeps a client or product chosen for one
        /// report from being sent with another. The fill calls then blank the text boxes.
        /// </summary>
        private void clearFilters()
        {
            selCliente = new Cli_For();
            selProduto = new Produto();
            fillCliente();
            fillProduto();
        }

        /// <summary>
        /// Starts from a known layout: client, product and sequence panels collapsed and the date
        /// panel visible. Then the selected code opens its one filter panel, and medição also hides
        /// the dates. For each matched code the favorite record for the current user and that code
        /// is fetched to set the buttons. An unmatched code leaves only the date panel and the
        /// favorite buttons as they were. Errors go to bStatus.
        /// </summary>
        private void fillTipoRel()
        {
            try
            {
                llyCliente.Visibility = llyProduto.Visibility = llySequencia.Visibility = Visibility.Collapsed;
                llyData.Visibility = Visibility.Visible;
                clearFilters();
                if (cbTipo.getIntValue().Equals(MenuReportItem.EmprestimoPorCliente.Codigo))
                {
                    llyCliente.Visibility = Visibility.Visible;
                    fillFavorito(BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.EmprestimoPorCliente.Codigo));
                }
                else if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueEmprestimoPorCliente.Codigo))
                {
                    llyCliente.Visibility = Visibility.Visible;
                    fillFavorito(BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.EstoqueEmprestimoPorCliente.Codigo));
                }
                else if (cbTipo.getIntValue().Equals(MenuReportItem.ProdutosEmprestadosEmAberto.Codigo))
                {
                    llyProduto.Visibility = Visibility.Visible;
                    fillFavorito(BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.ProdutosEmprestadosEmAberto.Codigo));
                }
                else if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueProdutosEmprestadosEmAberto.Codigo))
                {
                    llyProduto.Visibility = Visibility.Visible;
                    fillFavorito(BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.EstoqueProdutosEmprestadosEmAberto.Codigo));
                }
                else if (cbTipo.getIntValue().Equals(MenuReportItem.TotalProdutosEmprestadosEmAberto.Codigo))
                {
                    llyCliente.Visibility = Visibility.Visible;
                    fillFavorito(BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.TotalProdutosEmprestadosEmAberto.Codigo));
                }
                else if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueTotalProdutosEmprestadosEmAberto.Codigo))
                {
                    llyCliente.Visibility = Visibility.Visible;
                    fillFavorito(BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.EstoqueTotalProdutosEmprestadosEmAberto.Codigo));
                }
                else if (cbTipo.getIntValue().Equals(MenuReportItem.MedicaoEmprestimo.Codigo))
                {
                    llyData.Visibility = Visibility.Collapsed;
                    llyCliente.Visibility = Visibility.Visible;
                    fillFavorito(BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.MedicaoEmprestimo.Codigo));
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region [ clienteUI ]

        private void searchCliente_Click(object sender, RoutedEventArgs e) => callClienteSearch(txtCliente.DisplayText);

        /// <summary>
        /// The Down arrow opens the client search with the typed text as a starting filter.
        /// </summary>
        private void txtCliente_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callClienteSearch(txtCliente.DisplayText);
        }

        /// <summary>
        /// Non-empty text is read as a numeric code and loaded. Empty text clears the client.
        /// Either way fillCliente reformats the box and the name label.
        /// </summary>
        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (txtCliente.DisplayText.isNotEmpty())
                    selCliente = BLL.Cli_ForBLL.get(txtCliente.getLongValue());
                else
                    selCliente = new Cli_For();

                fillCliente();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Opens a modal client search with this window as owner, over both client and supplier
        /// types (AMBOS) and the PROCURAR_DESTINATARIO config. Whatever selectedObject returns
        /// after the dialog closes replaces selCliente.
        /// </summary>
        private void callClienteSearch(string start_filtro)
        {
            try
            {
                Cli_For.TIPO tipoCliFor;
                Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH conf;

                tipoCliFor = Cli_For.TIPO.AMBOS;
                conf = Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.PROCURAR_DESTINATARIO;

                using (Cliente_SearchUI cli = new Cliente_SearchUI(start_filtro, tipoCliFor, conf))
                {
                    cli.Owner = this;
                    cli.ShowDialog();
                    selCliente = cli.selectedObject;
                    fillCliente();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// A zero Codigo would show "0", so the box is blanked instead. The label still takes Nome
        /// from the empty object.
        /// </summary>
        private void fillCliente()
        {
            txtCliente.EditValue = selCliente.Codigo.ToString();
            lblCliente.Label = selCliente.Nome;

            if (selCliente.Codigo.isZero())
                txtCliente.EditValue = string.Empty;
        }

        #endregion

        #region [ buscaProduto ]

        /// <summary>
        /// Down opens the product search. Up loads the product by the typed text, then opens the
        /// grade picker if the text is not empty. Empty text throws ExceptionFP, which is not
        /// caught in this handler.
        /// </summary>
        private void txtCodProduto_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchProduto(txtCodProduto.DisplayText);
            else if (e.Key.Equals(Key.Up))
            {
                selProduto = BLL.ProdutoBLL.get(txtCodProduto.DisplayText);

                if (txtCodProduto.DisplayText.isNotEmpty())
                    callGradeProduto(txtCodProduto.DisplayText);
                else
                    throw new ExceptionFP("Não foi possível identificar o produto selecionado.");
            }
        }

        /// <summary>
        /// Non-empty text is loaded with getAllCodigoForMovimento. Empty text clears the product.
        /// fillProduto may throw for a grade product, and that message lands in bStatus.
        /// </summary>
        private void txtCodProduto_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (txtCodProduto.DisplayText.isNotEmpty())
                    selProduto = BLL.ProdutoBLL.getAllCodigoForMovimento(txtCodProduto.DisplayText);
                else
                    selProduto = new Produto();

                fillProduto();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtSearchProduto_Click(object sender, RoutedEventArgs e) => callSearchProduto(txtCodProduto.DisplayText);

        /// <summary>
        /// Shows the grade picker for selProduto and takes back the product it returns. The text
        /// box then shows the chosen grade's code instead of the product code.
        /// </summary>
        private void callGradeProduto(string codigo)
        {
            try
            {
                using (ProdutosUI_SearchGrade uiSearchGrade = new ProdutosUI_SearchGrade(selProduto))
                {
                    uiSearchGrade.ShowDialog();

                    selProduto = uiSearchGrade.selProduto;
                    txtCodProduto.EditValue = selProduto.SelectedGrade.Codigo.ToString();

                    fillProduto();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The search window's config follows the report direction: SAIDA for saída, ENTRADA
        /// otherwise. The dialog's selectedObject replaces selProduto.
        /// </summary>
        private void callSearchProduto(string start_filtro)
        {
            try
            {
                Entity.Configs.Produto_Search_Config.WINDOWS_PROD_SEARCH prodSearchConf;

                if (selTipoEntradaOuSaida.Equals(Operacao.ENTRADA_SAIDA.SAIDA))
                    prodSearchConf = Entity.Configs.Produto_Search_Config.WINDOWS_PROD_SEARCH.SAIDA;
                else
                    prodSearchConf = Entity.Configs.Produto_Search_Config.WINDOWS_PROD_SEARCH.ENTRADA;

                using (ProdutoSearchUI cp = new ProdutoSearchUI(start_filtro, superBuscaProdutoParameter, prodSearchConf, false))
                {
                    cp.ShowDialog();

                    selProduto = cp.selectedObject;
                    txtCodProduto.EditValue = selProduto.Codigo.ToString();

                    fillProduto();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// A grade product with no grade chosen is refused. Its code stays in the box so the user
        /// can press Up, selProduto is cleared, and ExceptionFP carries the hint to the caller's
        /// catch. Otherwise the box and label show getCodigo and getNome, and an empty Codigo
        /// blanks the box.
        /// </summary>
        private void fillProduto()
        {
            if (selProduto.isGrade() && selProduto.SelectedGrade.Codigo.isEmpty())
            {
                txtCodProduto.EditValue = selProduto.Codigo;
                selProduto = new Produto();
                throw new ExceptionFP("Produto de grade. Pressione seta para cima para escolher a grade.");
            }

            txtCodProduto.EditValue = selProduto.getCodigo.ToString();
            lblProdutoNome.Label = selProduto.getNome;

            if (selProduto.Codigo.isEmpty())
                txtCodProduto.EditValue = string.Empty;
        }
        #endregion

        #region [ favorito ]

        /// <summary>
        /// An empty Ide means the report is not a favorite, so only the add button shows. A filled
        /// Ide shows only the remove button. Exactly one of the two is visible.
        /// </summary>
        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito)
        {
            btnAdcionarFavorito.Visibility = relatorioFavorito.Ide.isEmpty() ? Visibility.Visible : Visibility.Collapsed;
            btnRemoverFavorito.Visibility = relatorioFavorito.Ide.isNotEmpty() ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e) => salvaFavorito();

        private void btnRemoverFavorito_Click(object sender, RoutedEventArgs e) => removeFavorito();

        /// <summary>
        /// Builds a favorite for the current user and the selected report code, saves it, and
        /// passes that same object to fillFavorito. The buttons therefore follow whatever Ide it
        /// holds after save.
        /// </summary>
        private void salvaFavorito()
        {
            try
            {
                FuncionarioRelatorioFavorito relatorioFavorito = new FuncionarioRelatorioFavorito();
                relatorioFavorito.Funcionario__Ide = Login.get.copyUser.Ide;
                relatorioFavorito.RelatorioId = cbTipo.getIntValue();
                BLL.FuncionarioRelatorioFavoritoBLL.save(relatorioFavorito);
                fillFavorito(relatorioFavorito);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Fetches the stored favorite by user and report code again and deletes it by Ide. Passing
        /// an empty favorite afterward makes the add button show again.
        /// </summary>
        private void removeFavorito()
        {
            try
            {
                relFavorito = BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, cbTipo.getIntValue());
                BLL.FuncionarioRelatorioFavoritoBLL.del(relFavorito.Ide);
                fillFavorito(new FuncionarioRelatorioFavorito());
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion
    }
}
