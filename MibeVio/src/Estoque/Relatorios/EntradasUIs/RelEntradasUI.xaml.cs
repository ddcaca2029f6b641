/*
 * Collects filters for the stock-entry reports and opens RelEntradaUIResult with a parameter
 * object built for whichever of three report kinds the type combo holds: detailed, summary or
 * purchase performance. Each filter entity lives in a sel* field. Its text box, Down-key search
 * dialog, LostFocus lookup and fill method keep that field and the displayed code and name in
 * step. Changing the report type runs fillTipoRel, which shows only the panels that report uses
 * and toggles the favorite buttons. On print, validForm runs first, then one builder reads the
 * shared fields into the report parameters.
 */
using DevExpress.Xpf.Editors;
using Entity;
using Entity.Parameters.Reports.Estoque;
using Entity.Parameters.Reports.Financeiro;
using Entity.Reports;
using Entity.Reports.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util;
using Util.Collections;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Estoque.Relatorios.EntradasUIs
{
    public partial class RelEntradasUI : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// Current filter selections, shared between the lookup handlers, which replace them, and
        /// the three report builders, which read them when printing; clearForm resets each one to a
        /// new instance, except the branch, which starts as the logged user's copy.
        /// </summary>
        Filial selFilial = new Filial();
        Cli_For selFornecedor = new Cli_For();
        Operacao selOperacao = new Operacao();
        Classe selClasse = new Classe();
        Subclasse selSubClasse = new Subclasse();
        Familia selFamilia = new Familia();
        Grupo selGrupo = new Grupo();
        Marca selMarca = new Marca();
        Produto selProduto = new Produto();
        Funcionario selFuncionario = new Funcionario();
        /// <summary>
        /// Reassigned by removeFavorito just before deleting; the favorite buttons themselves are
        /// driven by fresh lookups in fillTipoRel, not by this field.
        /// </summary>
        FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();
        /// <summary>
        /// Filled from the price table combo text at the start of each print click, before
        /// validation runs.
        /// </summary>
        TabelaPreco selTabela;
        /// <summary>
        /// Passed unchanged to every product search dialog opened from this window.
        /// </summary>
        Entity.Parameter.SuperBuscaProdutoParameter superBuscaProdutoParameter = new Entity.Parameter.SuperBuscaProdutoParameter(null, false, false, false);
        /// <summary>
        /// Report types offered in cbTipo; the int constructor matches against this list's string
        /// Values, so it must be filled before that match.
        /// </summary>
        List<ItemCombobox> loTipo = new List<ItemCombobox>();

        public RelEntradasUI()
        {
            initializeWindow();
        }

        /// <summary>
        /// Opens with a report type preselected: for an argument of 7 it picks the item whose Value
        /// is "7", or sets null when no item matches. fillTipoRel runs again here because
        /// initializeWindow already ran it while nothing was selected.
        /// </summary>
        public RelEntradasUI(int selectedTipoRelatorio)
        {
            initializeWindow();
            cbTipo.SelectedItem = loTipo.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));
            fillTipoRel();
        }

        public void initializeWindow()
        {
            // Checks the active user before InitializeComponent creates any control.
            App.valCurrentUserActive(default(Entity.Keys.TIPO_SERIAL));
            InitializeComponent();

            // The type list comes from the stock module's report menu entries, so the combo offers
            // those items and not a fixed set.
            loTipo = BLL.CommonBLL.convertMenuReportItensToItemCombobox(MenuModuloSub.Estoque);
            cbTipo.ItemsSource = loTipo;
            // The detailed and summary reports and the purchase performance report share the date
            // type; the performance report's TIPO_DATA has the same numbers.
            cbDataLancamento.Items.AddRange(Util.Enum<RelEntradas.TIPO_DATA>.toItemCombobox.ToArray());
            cbOrdem.Items.AddRange(Util.Enum<RelEntradaParameter.ORDENACAO>.toItemCombobox.ToArray());
            cbOrdemEntradaResumido.Items.AddRange(Util.Enum<RelEntradaParameter.ORDENACAO>.toItemCombobox.ToArray());
            cbOrdemDesempenhoDeCompras.Items.AddRange(Util.Enum<RelDesempenhoDeComprasParameter.ORDENACAO>.toItemCombobox.ToArray());
            cbTipo.Focus();

            // Applies the panel layout for the current selection; at this point nothing is
            // selected yet, so the optional panels end up collapsed.
            fillTipoRel();

            // The permission check and the access log run only after the controls are filled. If
            // the check throws, the log entry is never written and construction fails.
            BLL.CommonBLL.valPermissao(Tela.Relatorio_Entradas, BLL.Tipo.View);

            BLL.LogBLL.save(BLL.Tipo.View, Tela.Relatorio_Entradas.logAcessou(), Tela.Relatorio_Entradas);

            // Sets the default selections last, after every combo has its items.
            clearForm();
        }

        /// <summary>
        /// Resets every filter to its default and redraws its box. The branch starts from the
        /// logged user's branch, while the other filters become empty instances, whose fill methods
        /// leave the code box blank when the code is zero or empty. The price table combo is
        /// reloaded from the BLL on each call.
        /// </summary>
        private void clearForm()
        {
            cbShortcutData.fillShortcutData();
            cbxTabela.ItemsSource = BLL.TabelaPrecoBLL.listAll(false, false, true);
            cbxTabela.RefreshData();

            selClasse = new Classe();
            fillClasse();

            selSubClasse = new Subclasse();
            fillSubclasse();

            selFamilia = new Familia();
            fillFamilia();

            selGrupo = new Grupo();
            fillGrupo();

            selMarca = new Marca();
            fillMarca();

            selFilial = Login.get.copyFilial;
            fillFilial();

            selOperacao = new Operacao();
            fillOperacao();

            selFornecedor = new Cli_For();
            fillFornecedor();

            selProduto = new Produto();
            fillProduto();

            selFuncionario = new Funcionario();
            fillFuncionario();
        }

        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // Copies the date shortcut chosen in the combo into the start and end date editors.
            cbShortcutData.setDataEdits(txtDataIN, txtDataFN);
        }

        /// <summary>
        /// Throws ExceptionFP with a user-facing message at the first rule broken;
        /// btnImprimir_Click shows that message in the status bar. The rules run in order: branch,
        /// start date, end date, date order, sequence, then branch access.
        /// </summary>
        private void validForm()
        {
            // A branch is required for every report type except the summary, so the summary can
            // run with an empty branch.
            if (selFilial.Codigo.isZero() && !cbTipo.getIntValue().Equals(MenuReportItem.EstoqueEntradaResumido.Codigo))
            {
                ExceptionFP exFP = new ExceptionFP("Filial é obrigatório.");
                throw exFP;
            }

            if (txtDataIN.getDateTimeValue().isDefaultDate())
            {
                ExceptionFP exFP = new ExceptionFP("Data inicial é obrigatória.");
                throw exFP;
            }

            if (txtDataFN.getDateTimeValue().isDefaultDate())
            {
                ExceptionFP exFP = new ExceptionFP("Data final é obrigatória.");
                throw exFP;
            }

            // Equal dates pass; only a start later than the end fails, for example a start on the
            // 10th and an end on the 5th.
            if (txtDataIN.getDateTimeValue() > txtDataFN.getDateTimeValue())
            {
                ExceptionFP exFP = new ExceptionFP("A data inicial não pode ser maior que a data final.");
                throw exFP;
            }

            // An empty sequence box is allowed and means no sequence filter. Text whose int value
            // is zero, such as "0", is rejected.
            if (txtSequencia.DisplayText.isNotEmpty() && txtSequencia.getIntValue().isZero())
            {
                throw new ExceptionFP("Digite um número de sequência válido");
            }

            // Runs last, so the user's view permission on the chosen branch is checked only after
            // every field rule has passed. For the summary report, selFilial may still be empty
            // here.
            Login.get.User.checkFilial(Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators.PermissaoAcessoFilial.Ver, selFilial);
        }

        /// <summary>
        /// Disables the button and shows a waiting message before the work starts. App.DoEvents
        /// lets the UI repaint during the synchronous work. Any exception from validation or a
        /// builder ends up as the status bar text. The finally block re-enables the button on both
        /// success and failure.
        /// </summary>
        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                selTabela = BLL.TabelaPrecoBLL.get(cbxTabela.DisplayText);

                btnImprimir.IsEnabled = false;

                bStatus.Content = "Aguarde, gerando relatório...";
                App.DoEvents();

                validForm();

                // Dispatch goes by the menu code of the selected type. A code matching none of the
                // three branches does nothing, and the status is then cleared.
                if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueDesempenhoDeCompras.Codigo))
                {
                    callDesempenho();
                }
                else if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueEntradaDetalhado.Codigo))
                {
                    callEntradas();
                }
                else if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueEntradaResumido.Codigo))
                {
                    callEntradasResumido();
                }

                bStatus.Content = string.Empty;
            }
            catch (Exception Ex)
            {
                bStatus.Content = Ex.getExceptionMessage();
            }
            finally
            {
                btnImprimir.IsEnabled = true;
                App.DoEvents();
            }
        }

        /// <summary>
        /// Builds the detailed report parameters from the shared selections, the date range, the
        /// price table item, the sort order and the date type. It is the only builder that also
        /// passes the employee filter. isValid runs before the result window opens, so anything it
        /// throws reaches the print handler's catch block instead of opening a window.
        /// </summary>
        private void callEntradas()
        {
            var parameter = new RelEntradaDetalhadoParameter(selFilial, new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()), selFornecedor, selOperacao, (TabelaPreco)cbxTabela.SelectedItem, selProduto, (RelEntradaParameter.ORDENACAO)cbOrdem.getIntValue(), txtSequencia.DisplayText, (RelEntradas.TIPO_DATA)cbDataLancamento.getIntValue())
            {
                Classificacao = new Entity.Collections.ClassificacaoCollection()
                {
                    Classe = selClasse,
                    Subclasse = selSubClasse,
                    Grupo = selGrupo,
                    Familia = selFamilia,
                    Marca = selMarca,
                },
                Funcionario = selFuncionario
            };

            parameter.isValid();

            var wpf = new RelEntradaUIResult(parameter);
            wpf.Show();
        }

        /// <summary>
        /// Same inputs as the detailed report, except that it uses its own sort combo and no
        /// employee. The only check here is on the date range held in ReportBase.
        /// </summary>
        private void callEntradasResumido()
        {
            var parameter = new RelEntradaResumidoParameter(selFilial, new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()), selFornecedor, selOperacao, (TabelaPreco)cbxTabela.SelectedItem, selProduto, (RelEntradaParameter.ORDENACAO)cbOrdemEntradaResumido.getIntValue(), txtSequencia.DisplayText, (RelEntradas.TIPO_DATA)cbDataLancamento.getIntValue())
            {
                Classificacao = new Entity.Collections.ClassificacaoCollection()
                {
                    Classe = selClasse,
                    Subclasse = selSubClasse,
                    Grupo = selGrupo,
                    Familia = selFamilia,
                    Marca = selMarca,
                }
            };

            parameter.ReportBase.DateRange.isValid();

            var wpf = new RelEntradaUIResult(parameter);
            wpf.Show();
        }

        /// <summary>
        /// Builds the purchase performance parameters. Branch and date range go to the constructor,
        /// and the other filters are set as properties. The sequence is converted with toInt from
        /// the box text, and the sort order comes from this report's own combo.
        /// </summary>
        private void callDesempenho()
        {
            var parameter = new RelDesempenhoDeComprasParameter(selFilial, new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()))
            {
                Classificacao = new Entity.Collections.ClassificacaoCollection()
                {
                    Classe = selClasse,
                    Subclasse = selSubClasse,
                    Grupo = selGrupo,
                    Familia = selFamilia,
                    Marca = selMarca,
                },
                Sequencia = txtSequencia.DisplayText.toInt(),
                Fornecedor = selFornecedor,
                TipoDeData = (RelDesempenhoDeComprasParameter.TIPO_DATA)cbDataLancamento.getIntValue(),
                ShowProdutosSemSaidas = (bool)chkShowProdutosSemSaidas.IsChecked,
                Ordem = (RelDesempenhoDeComprasParameter.ORDENACAO)cbOrdemDesempenhoDeCompras.getIntValue(),
                Produto = selProduto
            };

            parameter.isValid();

            var wpf = new RelEntradaUIResult(parameter);
            wpf.Show();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void CbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillTipoRel();
        }

        /// <summary>
        /// Collapses every optional panel first, then makes visible the ones the selected report
        /// uses, so switching between types never leaves stale panels showing. llyFuncionario is
        /// not in the reset list, so each branch sets it explicitly. Each branch also loads the
        /// user's favorite record for that report to choose which favorite button shows.
        /// </summary>
        private void fillTipoRel()
        {
            chkShowProdutosSemSaidas.Visibility =
            llyOrdemDesempenhoDeCompras.Visibility =
            llyOrdem.Visibility =
            llyTabela.Visibility =
            llyOperacao.Visibility =
            llyOrdemEntradaResumido.Visibility = Visibility.Collapsed;

            if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueDesempenhoDeCompras.Codigo))
            {
                chkShowProdutosSemSaidas.Visibility =
                llyOrdemDesempenhoDeCompras.Visibility = Visibility.Visible;
                llyFuncionario.Visibility = Visibility.Collapsed;
                fillFavorito(BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.EstoqueDesempenhoDeCompras.Codigo));
            }
            else if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueEntradaDetalhado.Codigo))
            {
                llyOrdem.Visibility =
                llyOperacao.Visibility =
                llyTabela.Visibility =
                llyFuncionario.Visibility = Visibility.Visible;
                fillFavorito(BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.EstoqueEntradaDetalhado.Codigo));
            }
            else if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueEntradaResumido.Codigo))
            {
                llyOrdemEntradaResumido.Visibility =
                llyOperacao.Visibility = Visibility.Visible;
                llyTabela.Visibility =
                llyFuncionario.Visibility = Visibility.Collapsed;
                fillFavorito(BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.EstoqueEntradaResumido.Codigo));
            }
        }

        #region filial
        /// <summary>
        /// Opens the branch search dialog, filtered by the typed text. The dialog's selection
        /// replaces selFilial whatever the user picked, and the box is then redrawn.
        /// </summary>
        void callFilialSearch(string start_filtro)
        {
            using (MibeVio.Configuracoes.FilialUI_Search filial = new MibeVio.Configuracoes.FilialUI_Search(start_filtro))
            {
                filial.ShowDialog();
                selFilial = filial.filialSelected;
                fillFilial();
            }
        }

        private void txtFilial_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callFilialSearch(txtFilial.DisplayText);
            }
        }

        /// <summary>
        /// Resolves a typed code through the BLL when focus leaves the box. An empty box resets to
        /// an empty branch, which validForm then rejects for every type but the summary.
        /// </summary>
        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtFilial.DisplayText.isNotEmpty())
                selFilial = BLL.FilialBLL.get(txtFilial.getIntValue());
            else
                selFilial = new Filial();

            fillFilial();
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e)
        {
            callFilialSearch(txtFilial.DisplayText);
        }

        /// <summary>
        /// Shows the code only when it is non-zero and always copies the name into the label, so an
        /// empty entity clears both.
        /// </summary>
        void fillFilial()
        {
            txtFilial.EditValue = (selFilial.Codigo.isNotZero() ? selFilial.Codigo.ToString() : string.Empty);
            lblFilial__Nome.Label = selFilial.Nome;
        }
        #endregion

        #region operacao
        /// <summary>
        /// Opens the operation search filtered by the typed text, using the fixed arguments shown,
        /// and takes its selection as selOperacao.
        /// </summary>
        void callOperacaoSearch(string start_filtro)
        {
            using (MibeVio.Configuracoes.OperacaoUIs.OperacaoSearchUI operacao = new MibeVio.Configuracoes.OperacaoUIs.OperacaoSearchUI(start_filtro, 'E'.ToString(), "", false))
            {
                operacao.ShowDialog();
                selOperacao = operacao.selectedObject;
                fillOperacao();
            }
        }

        private void txtOperacao_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callOperacaoSearch(txtOperacao.DisplayText);
            }
        }

        /// <summary>
        /// Same pattern as the branch: a typed code is looked up as an int, and an empty box resets
        /// to a new Operacao.
        /// </summary>
        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtOperacao.DisplayText.isNotEmpty())
                selOperacao = BLL.OperacaoBLL.get(txtOperacao.getIntValue());
            else
                selOperacao = new Operacao();

            fillOperacao();
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e)
        {
            callOperacaoSearch(txtOperacao.DisplayText);
        }

        void fillOperacao()
        {
            txtOperacao.EditValue = (selOperacao.Codigo.isNotZero() ? selOperacao.Codigo.ToString() : string.Empty);
            lblOperacao__Nome.Label = selOperacao.Nome;
        }
        #endregion

        #region fornecedor
        /// <summary>
        /// The supplier search is opened as a child of this window, using the supplier type and the
        /// entries search configuration, and its selection replaces selFornecedor.
        /// </summary>
        void callFornecedorSearch(string start_filtro)
        {
            using (CRM.Cliente_SearchUI fornecedor = new CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.Fornecedor, Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.ENTRADAS))
            {
                fornecedor.Owner = this;
                fornecedor.ShowDialog();
                selFornecedor = fornecedor.selectedObject;
                fillFornecedor();
            }
        }

        private void txtFornecedor_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callFornecedorSearch(txtFornecedor.DisplayText);
            }
        }

        /// <summary>
        /// Supplier codes are read with getLongValue, unlike the int lookups used by the other
        /// filters.
        /// </summary>
        private void txtFornecedor_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtFornecedor.DisplayText.isNotEmpty())
                selFornecedor = BLL.Cli_ForBLL.get(txtFornecedor.getLongValue());
            else
                selFornecedor = new Cli_For();

            fillFornecedor();
        }

        private void searchFornecedor_Click(object sender, RoutedEventArgs e)
        {
            callFornecedorSearch(txtFornecedor.DisplayText);
        }

        void fillFornecedor()
        {
            txtFornecedor.EditValue = (selFornecedor.Codigo.isNotZero() ? selFornecedor.Codigo.ToString() : string.Empty);
            lblFornecedor__Nome.Label = selFornecedor.Nome;
        }
        #endregion

        #region classe
        /// <summary>
        /// Search failures are caught and shown in the status bar rather than thrown, a pattern the
        /// subclass, group, family and brand searches follow as well.
        /// </summary>
        void callSearchClasse(string start_filtro)
        {
            try
            {
                using (MibeVio.Estoque.ClasseUIs.ClasseSearchUI wpfForm = new MibeVio.Estoque.ClasseUIs.ClasseSearchUI(start_filtro))
                {
                    wpfForm.ShowDialog();
                    selClasse = wpfForm.selectedObject;
                    fillClasse();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtClasse_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callSearchClasse(txtClasse.DisplayText);
            }
        }

        /// <summary>
        /// Resolves the typed class code, or resets to an empty class when the box is empty, then
        /// redraws box and label.
        /// </summary>
        private void txtClasse_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtClasse.DisplayText.isNotEmpty())
                selClasse = BLL.ClasseBLL.get(txtClasse.getIntValue());
            else
                selClasse = new Classe();

            fillClasse();
        }

        private void searchClasse_Click(object sender, RoutedEventArgs e)
        {
            callSearchClasse(txtClasse.DisplayText);
        }

        /// <summary>
        /// Here the zero test is inverted relative to fillFilial, with the same result: a zero code
        /// shows an empty box.
        /// </summary>
        void fillClasse()
        {
            txtClasse.EditValue = (selClasse.Codigo.isZero() ? string.Empty : selClasse.Codigo.ToString());
            lblClasse__Nome.Label = selClasse.Nome;
        }
        #endregion

        #region subclasse
        void callSearchSubclasse(string start_filtro)
        {
            try
            {
                using (MibeVio.Estoque.SubclasseUIs.SubclasseSearchUI wpfForm = new MibeVio.Estoque.SubclasseUIs.SubclasseSearchUI(start_filtro))
                {
                    wpfForm.ShowDialog();
                    selSubClasse = wpfForm.selectedObject;
                    fillSubclasse();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtSubclasse_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callSearchSubclasse(txtSubclasse.DisplayText);
            }
        }

        private void searchSubClasse_Click(object sender, RoutedEventArgs e)
        {
            callSearchSubclasse(txtSubclasse.DisplayText);
        }

        /// <summary>
        /// Subclass lookup on focus loss, with the same empty-box reset as the other classification
        /// filters.
        /// </summary>
        private void txtSubclasse_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtSubclasse.DisplayText.isNotEmpty())
                selSubClasse = BLL.SubclasseBLL.get(txtSubclasse.getIntValue());
            else
                selSubClasse = new Subclasse();

            fillSubclasse();
        }

        void fillSubclasse()
        {
            txtSubclasse.EditValue = selSubClasse.Codigo.isZero() ? string.Empty : selSubClasse.Codigo.ToString();
            lblSubclasse__Nome.Label = selSubClasse.Nome;
        }
        #endregion

        #region grupo
        void callSearchGrupo(string start_filtro)
        {
            try
            {
                using (MibeVio.Estoque.GrupoUIs.GrupoSearchUI wpfForm = new MibeVio.Estoque.GrupoUIs.GrupoSearchUI(start_filtro))
                {
                    wpfForm.ShowDialog();
                    selGrupo = wpfForm.selectedObject;
                    fillGrupo();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtGrupo_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callSearchGrupo(txtGrupo.DisplayText);
            }
        }

        private void searchGrupo_Click(object sender, RoutedEventArgs e)
        {
            callSearchGrupo(txtGrupo.DisplayText);
        }

        private void txtGrupo_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtGrupo.DisplayText.isNotEmpty())
                selGrupo = BLL.GrupoBLL.get(txtGrupo.getIntValue());
            else
                selGrupo = new Grupo();

            fillGrupo();
        }

        void fillGrupo()
        {
            txtGrupo.EditValue = selGrupo.Codigo.isZero() ? string.Empty : selGrupo.Codigo.ToString();
            lblGrupo__Nome.Label = selGrupo.Nome;
        }

        /// <summary>
        /// Opens the group editor and takes its obj as the selected group. The code is written
        /// directly, without the zero test fillGrupo applies.
        /// </summary>
        private void newGrupo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (MibeVio.Estoque.GrupoUIs.GrupoUI wpfForm = new MibeVio.Estoque.GrupoUIs.GrupoUI())
                {
                    wpfForm.ShowDialog();
                    selGrupo = wpfForm.obj;
                    txtGrupo.EditValue = selGrupo.Codigo.ToString();
                    lblGrupo__Nome.Label = selGrupo.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region familia
        /// <summary>
        /// Family lookup on focus loss: the typed code goes through FamiliaBLL, and an empty box
        /// gives a new Familia.
        /// </summary>
        private void txtFamilia_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtFamilia.DisplayText.isNotEmpty())
                selFamilia = BLL.FamiliaBLL.get(txtFamilia.getIntValue());
            else
                selFamilia = new Familia();

            fillFamilia();
        }

        void fillFamilia()
        {
            txtFamilia.EditValue = selFamilia.Codigo.isZero() ? string.Empty : selFamilia.Codigo.ToString();
            lblFamilia__Nome.Label = selFamilia.Nome;
        }

        void callSearchFamilia(string start_filtro)
        {
            try
            {
                using (MibeVio.Estoque.FamiliaUIs.FamiliaSearchUI wpfForm = new MibeVio.Estoque.FamiliaUIs.FamiliaSearchUI(start_filtro))
                {
                    wpfForm.ShowDialog();
                    selFamilia = wpfForm.selectedObject;
                    fillFamilia();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtFamilia_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callSearchFamilia(txtFamilia.DisplayText);
            }
        }

        private void searchFamilia_Click(object sender, RoutedEventArgs e)
        {
            callSearchFamilia(txtFamilia.DisplayText);
        }

        /// <summary>
        /// Family editor: whatever obj holds after the dialog closes becomes selFamilia, and its
        /// code and name are shown directly.
        /// </summary>
        private void newFamilia_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (MibeVio.Estoque.FamiliaUIs.FamiliaUI wpfForm = new MibeVio.Estoque.FamiliaUIs.FamiliaUI())
                {
                    wpfForm.ShowDialog();
                    selFamilia = wpfForm.obj;
                    txtFamilia.EditValue = selFamilia.Codigo.ToString();
                    lblFamilia__Nome.Label = selFamilia.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region marca
        /// <summary>
        /// The brand search exposes its result as marcaSelected rather than selectedObject.
        /// </summary>
        void callSearchMarca(string start_filtro)
        {
            try
            {
                using (MibeVio.Estoque.MarcaUIs.MarcaUISearch marca = new MibeVio.Estoque.MarcaUIs.MarcaUISearch(start_filtro))
                {
                    marca.ShowDialog();
                    selMarca = marca.marcaSelected;
                    fillMarca();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtMarca_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callSearchMarca(txtMarca.DisplayText);
            }
        }

        private void txtMarca_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtMarca.DisplayText.isNotEmpty())
                selMarca = BLL.MarcaBLL.get(txtMarca.getIntValue());
            else
                selMarca = new Marca();

            fillMarca();
        }

        void fillMarca()
        {
            txtMarca.EditValue = selMarca.Codigo.isZero() ? string.Empty : selMarca.Codigo.ToString();
            lblMarca__Nome.Label = selMarca.Nome;
        }

        private void searchMarca_Click(object sender, RoutedEventArgs e)
        {
            callSearchMarca(txtMarca.DisplayText);
        }

        /// <summary>
        /// Brand editor: the dialog's marca becomes selMarca, and its code is shown without a zero
        /// test.
        /// </summary>
        private void newMarca_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (MibeVio.Estoque.MarcaUIs.MarcaUI wpfForm = new MibeVio.Estoque.MarcaUIs.MarcaUI())
                {
                    wpfForm.ShowDialog();
                    selMarca = wpfForm.marca;
                    txtMarca.EditValue = selMarca.Codigo.ToString();
                    lblMarca__Nome.Label = selMarca.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region produto
        void callSearchProduto(string start_filtro)
        {
            // Searches products with the shared search parameter and the default window
            // configuration.
            using (ProdutoSearchUI produto = new ProdutoSearchUI(start_filtro, superBuscaProdutoParameter, Entity.Configs.Produto_Search_Config.WINDOWS_PROD_SEARCH.PADRAO, false))
            {
                produto.ShowDialog();
                selProduto = produto.selectedObject;
                fillProduto();
            }
        }

        private void txtProduto_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callSearchProduto(txtProduto.DisplayText);
            }
        }

        /// <summary>
        /// Opens the grade dialog seeded with the current product and takes its selProduto back as
        /// the selection.
        /// </summary>
        void callGradeProduto(string codigo)
        {
            using (MibeVio.Estoque.ProdutoUIs.ProdutosUI_SearchGrade grade = new MibeVio.Estoque.ProdutoUIs.ProdutosUI_SearchGrade(selProduto))
            {
                grade.ShowDialog();
                selProduto = grade.selProduto;
                fillProduto();
            }
        }

        private void txtProduto_LostFocus(object sender, RoutedEventArgs e)
        {
            // Products are looked up by the full typed text, not an int code, through
            // getAllCodigoForMovimento.
            selProduto = txtProduto.DisplayText.isEmpty() ? new Produto() : BLL.ProdutoBLL.getAllCodigoForMovimento(txtProduto.DisplayText);
            fillProduto();
        }

        void fillProduto()
        {
            // The product code is a string, so emptiness is tested instead of zero. The box shows
            // the branch-standard code from getCodigo_PadraoFilial, not the raw Codigo.
            txtProduto.EditValue = selProduto.Codigo.isEmpty() ? string.Empty : selProduto.getCodigo_PadraoFilial;
            lblProduto__Nome.Label = selProduto.getNome;
        }

        private void searchProduto_Click(object sender, RoutedEventArgs e)
        {
            callSearchProduto(txtProduto.DisplayText);
        }
        #endregion

        #region funcionario
        void callFuncionarioSearch(string start_filtro)
        {
            // Opens the employee search with the fixed flags shown and takes its selectedObject as
            // selFuncionario.
            using (MibeVio.Configuracoes.FuncionarioUIs.FuncionarioUI_Search wpfForm = new MibeVio.Configuracoes.FuncionarioUIs.FuncionarioUI_Search(start_filtro, false, MibeVio.Configuracoes.FuncionarioUIs.FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, false, false))
            {
                wpfForm.ShowDialog();
                selFuncionario = wpfForm.selectedObject;
                fillFuncionario();
            }
        }

        private void txtFuncionario_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callFuncionarioSearch(txtFuncionario.DisplayText);
            }
        }

        private void txtFuncionario_LostFocus(object sender, RoutedEventArgs e)
        {
            // Clears any earlier status message before the employee lookup runs.
            bStatus.Content = string.Empty;

            if (txtFuncionario.DisplayText.isNotEmpty())
                selFuncionario = BLL.FuncionarioBLL.get(txtFuncionario.getIntValue());
            else
                selFuncionario = new Funcionario();

            fillFuncionario();
        }

        private void searchFuncionario_Click(object sender, RoutedEventArgs e)
        {
            callFuncionarioSearch(txtFuncionario.DisplayText);
        }

        void fillFuncionario()
        {
            txtFuncionario.EditValue = (selFuncionario.Codigo.isNotZero() ? selFuncionario.Codigo.ToString() : string.Empty);
            lblFuncionario__Nome.Label = selFuncionario.Nome;
        }
        #endregion

        #region Favorito
        /// <summary>
        /// Exactly one of the two buttons is visible: Add when the record has no Ide, Remove when
        /// it has one.
        /// </summary>
        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito)
        {
            btnAdcionarFavorito.Visibility = relatorioFavorito.Ide.isEmpty() ? Visibility.Visible : Visibility.Collapsed;
            btnRemoverFavorito.Visibility = relatorioFavorito.Ide.isNotEmpty() ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e)
        {
            salvaFavorito();
        }

        private void btnRemoverFavorito_Click(object sender, RoutedEventArgs e)
        {
            removeFavorito();
        }

        /// <summary>
        /// Saves a favorite linking the logged user to the selected report type, then refreshes the
        /// buttons from this same object. Whether the button switches depends on save having filled
        /// in its Ide.
        /// </summary>
        private void salvaFavorito()
        {
            try
            {
                var relatorio = new FuncionarioRelatorioFavorito();
                relatorio.Funcionario__Ide = Login.get.copyUser.Ide;
                relatorio.RelatorioId = cbTipo.getIntValue();

                BLL.FuncionarioRelatorioFavoritoBLL.save(relatorio);

                fillFavorito(relatorio);
            }
            catch (Exception Ex)
            {
                bStatus.Content = Ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Looks the favorite up again for the current user and report type, deletes it by Ide,
        /// then resets the buttons with a fresh, unsaved instance. Any error goes to the status
        /// bar.
        /// </summary>
        private void removeFavorito()
        {
            try
            {
                relFavorito = BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, cbTipo.getIntValue());

                BLL.FuncionarioRelatorioFavoritoBLL.del(relFavorito.Ide);

                fillFavorito(new FuncionarioRelatorioFavorito());
            }
            catch (Exception Ex)
            {
                bStatus.Content = Ex.getExceptionMessage();
            }
        }
        #endregion
    }
}
