/*
 * Handles the promotion, combination, kit-flag, chart and shelf-life parts of the product window,
 * all working on the product held in obj. Adding a promotion reads the form into a new
 * ProdutoPromocao, passes it with obj to ProdutoPromocaoBLL, then refreshes the grid and resets
 * the form; each reset recomputes the preview price. The charts need a product code in txtCodigo:
 * tiles and 90 days of sales load through Task.Run, with every control read and write marshalled
 * back through the Dispatcher. Shelf-life rows are shown through the itemsValidade collection,
 * which is rebuilt from obj's active entries after each change; deleting a row only marks it
 * Excluido.
 */
using System;
using System.Linq;
using System.Windows;
using Entity;
using Util.Exceptions;
using Util.Extensions;
using Util.Enumerators;
using ConstantManager.Messages;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows.Controls;
using Util.Collections;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.Charts;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Ribbon;
using BLL;

using Entity.Configs;
namespace MibeVio.Estoque {
    public partial class ProdutoUI : DXRibbonWindow {
        #region Promoção
        /// <summary>
        /// Any exception from isValidAddPromo skips the rest of the method. ExceptionFP messages go
        /// to the status bar, and any other exception opens a message box.
        /// </summary>
        private void callAddPromocao() {
            try {
                isValidAddPromo();
                // The product's own promotion type is set before the item is added. If
                // addItemPromocao throws, obj keeps the new type anyway.
                obj.Tipo_Promocao = cbTipoPromocao.getIntValue();

                // A fresh Guid gives each promotion its own key, which gridPromocao_PreviewKeyDown
                // later reads from the "Ide" column to remove it. DiaSemana merges the eight
                // checkboxes into one value through getFlagDia_Semana, and .Value throws if any
                // IsChecked is null.
                ProdutoPromocao item = new ProdutoPromocao() {
                    Ide = Guid.NewGuid(),
                    Tipo = cbTipoPromocao.getIntValue(),
                    QtdeMaxima = txtPromocaoQtdeMaxima.getIntValue(),
                    Produto__Codigo = obj.Codigo,
                    Produto__Ide = obj.Ide,
                    Tabela = (TabelaPreco)cbTabelaPromocao.SelectedItem,
                    DataIn = txtDataINPromo.getDateTimeValue(),
                    DataFn = txtDataFNPromo.getDateTimeValue(),
                    HoraIn = txtHoraINPromo.getHourValue(),
                    HoraFn = txtHoraFNPromo.getHourValue(),
                    Qtde = txtPromocaoQtde.getDecimalValue(),
                    QtdeAPagar = txtPromocaoQtdeAPagar.getDecimalValue(),
                    Perc = txtPromocaoDescontoPerc.getDecimalValue(),
                    Valor = txtPromocaoDescontoValor.getDecimalValue(),
                    DiaSemana = Util.Tool.getFlagDia_Semana((chkTodos.IsChecked.Value), (chkSegunda.IsChecked.Value), (chkTerca.IsChecked.Value), (chkQuarta.IsChecked.Value), (chkQuinta.IsChecked.Value), (chkSexta.IsChecked.Value), (chkSabado.IsChecked.Value), (chkDomingo.IsChecked.Value))
                };

                // Order matters: the grid is refilled from obj after the add, and only then is the
                // form cleared. Clearing resets the table combo and recalculates the preview, so
                // the focus goes back to the first input of an empty form.
                ProdutoPromocaoBLL.addItemPromocao(obj, item);
                fillGridPromocao();
                clearFormPromocao();
                cbTabelaPromocao.Focus();

            } catch (ExceptionFP ex) {
                bStatus.Content = ex.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void fillDia_Semana() {
            if (chkTodos.IsChecked.HasValue && chkTodos.IsChecked.Value) {
                chkSegunda.IsEnabled = false;
                chkTerca.IsEnabled = false;
                chkQuarta.IsEnabled = false;
                chkQuinta.IsEnabled = false;
                chkSexta.IsEnabled = false;
                chkSabado.IsEnabled = false;
                chkDomingo.IsEnabled = false;
                chkSegunda.IsChecked = false;
                chkTerca.IsChecked = false;
                chkQuarta.IsChecked = false;
                chkQuinta.IsChecked = false;
                chkSexta.IsChecked = false;
                chkSabado.IsChecked = false;
                chkDomingo.IsChecked = false;

            } else {
                chkSegunda.IsEnabled = true;
                chkTerca.IsEnabled = true;
                chkQuarta.IsEnabled = true;
                chkQuinta.IsEnabled = true;
                chkSexta.IsEnabled = true;
                chkSabado.IsEnabled = true;
                chkDomingo.IsEnabled = true;
                chkSegunda.IsChecked = false;
                chkTerca.IsChecked = false;
                chkQuarta.IsChecked = false;
                chkQuinta.IsChecked = false;
                chkSexta.IsChecked = false;
                chkSabado.IsChecked = false;
                chkDomingo.IsChecked = false;
            }
        }

        /// <summary>
        /// Also fires when clearFormPromocao sets chkTodos to true and that changes its value,
        /// which keeps the day boxes disabled after a reset.
        /// </summary>
        private void chkTodos_EditValueChanged(object sender, EditValueChangedEventArgs e) {
            fillDia_Semana();
        }

        private void btnAddPromocao_Click(object sender, RoutedEventArgs e) =>
            callAddPromocao();

        /// <summary>
        /// Enter in the quantity field takes the same path as the add button, validation included.
        /// </summary>
        private void txtPromocaoQtde_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return)
                callAddPromocao();
        }

        /// <summary>
        /// Recomputes the preview price shown in txtPromoPrecoCalculado. With no table selected
        /// nothing happens. Otherwise the product's active price for that table is looked up by
        /// table Ide. If none exists, a new ProdutoPreco supplies its default Preco. Decimal places
        /// come from txtPrecoDecimais when chkCasasDecimais is checked, otherwise 2.
        /// </summary>
        private void callCalculatePricePromocao() {
            try {
                TabelaPreco tp = (TabelaPreco)cbTabelaPromocao.SelectedItem;
                if (!ReferenceEquals(tp, null)) {
                    ProdutoPreco preco = obj.PrecosOnlyAtivo.FirstOrDefault(i => i.TabelaPreco.Ide.Equals(tp.Ide)) ?? new ProdutoPreco();
                    // Despite their names, Qtde holds the discount percentage field and QtdeAPagar
                    // holds the discount value field, and they are passed in the third and fourth
                    // argument positions. The two quantity fields go as the last two arguments.
                    decimal Qtde = txtPromocaoDescontoPerc.getDecimalValue();
                    decimal QtdeAPagar = txtPromocaoDescontoValor.getDecimalValue();
                    txtPromoPrecoCalculado.EditValue = ProdutoPromocaoBLL.calculaValorPromocao(
                        (ProdutoPromocao.TIPO)cbTipoPromocao.getIntValue(),
                        preco.Preco,
                        Qtde,
                        QtdeAPagar,
                            chkCasasDecimais.IsChecked.Value ? txtPrecoDecimais.getIntValue() : 2,
                        txtPromocaoQtde.getDecimalValue(),
                        txtPromocaoQtdeAPagar.getDecimalValue()
                    );
                }
            } catch (ExceptionFP ex) {
                bStatus.Content = ex.Message;
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage(), "Erro");
            }
        }

        /// <summary>
        /// Changing the price table changes the base price the preview is computed from.
        /// </summary>
        private void cbTabelaPromocao_SelectedIndexChanged(object sender, RoutedEventArgs e) {
            callCalculatePricePromocao();
        }

        /// <summary>
        /// Recalculates on every key release in the discount value field.
        /// callCalculatePricePromocao already catches its own exceptions, so this outer handler
        /// only sees what escapes those catches.
        /// </summary>
        private void txtPromocaoDescontoValor_KeyUp(object sender, KeyEventArgs e) {
            try {
                callCalculatePricePromocao();
            } catch (ExceptionFP ex) {
                bStatus.Content = ex.Message;
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage(), "Erro");
            }
        }
        #endregion

        #region Combinado
        /// <summary>
        /// Opens the classification search with no initial text, limited to the COMBINACAO
        /// classification type.
        /// </summary>
        private void searchClassificacaoCombinado_Click(object sender, RoutedEventArgs e) {
            try {
                callSearchClassificao_Mercadologica(string.Empty, TIPO_CLASSIFICACAO.COMBINACAO);
            } catch (Exception ex) {
                bStatus.Content = ex.Message;
            }
        }

        /// <summary>
        /// The editor is modal. After it closes, whatever its obj holds becomes the selected
        /// combination classification, and the label is rebuilt from it. The using block disposes
        /// the editor once its result is read.
        /// </summary>
        private void newClassificacaoCombinado_Click(object sender, RoutedEventArgs e) {
            try {
                using (Classificacao_MercadologicaUIs.Classificacao_MercadologicaUI classificacao_MercadologicaUI = new Classificacao_MercadologicaUIs.Classificacao_MercadologicaUI()) {
                    classificacao_MercadologicaUI.ShowDialog();
                    selCombinado_Classificacao = classificacao_MercadologicaUI.obj;
                    lbltxtClassificacaoCombinacao.Label = montaNomeClassificacaoMercadologica(selCombinado_Classificacao);
                }
            } catch (Exception ex) {
                bStatus.Content = ex.Message;
            }
        }

        /// <summary>
        /// Clearing stores an empty Classificacao_Mercadologica rather than null, so later reads of
        /// selCombinado_Classificacao get an object, not null.
        /// </summary>
        private void removeClassificacaoCombinado_Click(object sender, RoutedEventArgs e) {
            try {
                selCombinado_Classificacao = new Classificacao_Mercadologica();
                lbltxtClassificacaoCombinacao.Label = string.Empty;
            } catch (Exception ex) {
                bStatus.Content = ex.Message;
            }
        }
        #endregion

        private void clearFormPromocao() {
            cbTabelaPromocao.SelectedIndex = 0;
            txtPromocaoQtdeMaxima.EditValue = null;
            txtDataINPromo.EditValue = null;
            txtDataFNPromo.EditValue = null;
            txtHoraINPromo.EditValue = null;
            txtHoraFNPromo.EditValue = null;
            chkTodos.IsChecked = true;
            txtPromocaoQtde.EditValue = null;
            txtPromocaoQtdeAPagar.EditValue = null;
            txtPromocaoDescontoPerc.EditValue = null;
            txtPromocaoDescontoValor.EditValue = null;
            callCalculatePricePromocao();
        }

        /// <summary>
        /// Checking Kit disables the scale group and the other product-kind flags and unchecks
        /// them, including the scale export and weight confirmation boxes. It also enables
        /// chkAlterarKit. Unchecking Kit re-enables those controls but leaves them unchecked, and
        /// turns chkAlterarKit off and disables it.
        /// </summary>
        private void chkKit_EditValueChanged(object sender, EditValueChangedEventArgs e) {
            if (chkKit.IsChecked.HasValue && chkKit.IsChecked.Value) {
                grpBalanca.IsEnabled =
                    chkFabricado.IsEnabled =
                    chkDesagregado.IsEnabled =
                    chkFracionado.IsEnabled =
                    chkInsumo.IsEnabled =
                    chkProdutoCouvert.IsEnabled =
                    chkAdicional.IsEnabled =
                    chkCombinado.IsEnabled =
                        grpClassCombinado.IsEnabled = false;

                chkExportarBalanca.IsChecked =
                    chkConfirmarPeso.IsChecked =
                    chkFabricado.IsChecked =
                    chkDesagregado.IsChecked =
                    chkFracionado.IsChecked =
                    chkInsumo.IsChecked =
                    chkProdutoCouvert.IsChecked =
                    chkAdicional.IsChecked =
                    chkCombinado.IsChecked = false;
                chkAlterarKit.IsEnabled = true;
            } else {
                grpBalanca.IsEnabled =
                    chkFabricado.IsEnabled =
                    chkDesagregado.IsEnabled =
                    chkFracionado.IsEnabled =
                    chkInsumo.IsEnabled =
                    chkProdutoCouvert.IsEnabled =
                    chkAdicional.IsEnabled =
                    chkCombinado.IsEnabled =
                        grpClassCombinado.IsEnabled = true;
                chkAlterarKit.IsChecked = false;
                chkAlterarKit.IsEnabled = false;
            }
        }

        /// <summary>
        /// The max-additions field is enabled only while chkAdicional is unchecked. A null
        /// IsChecked would throw on .Value.
        /// </summary>
        private void chkAdicional_EditValueChanged(object sender, EditValueChangedEventArgs e) =>
            txtMaxAdicionais.IsEnabled = !chkAdicional.IsChecked.Value;

        /// <summary>
        /// The max-combinations field is enabled only while chkCombinado is checked.
        /// </summary>
        private void chkCombinado_EditValueChanged(object sender, EditValueChangedEventArgs e) =>
            txtMaxCombinacoes.IsEnabled = chkCombinado.IsChecked.Value;

        /// <summary>
        /// WPF reports F10 in SystemKey, not Key, which is why SystemKey is tested. Handled stays
        /// false, so the key keeps routing after the margin is adjusted from the price.
        /// </summary>
        private void DXRibbonWindow_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.SystemKey == Key.F10) {
                ajustaMargemPeloPreco();
                e.Handled = false;
            }
        }

        private void btnGrade_Click(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) =>
            callGrade();

        private void btnConfigurar_Click(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            callConfiguracao();
        }


        /// <summary>
        /// Blanks any cell in a column whose field name contains "Data" when its text contains
        /// "01/01/1900". That string reads the same in day-first and month-first formats, so the
        /// check works with either date order.
        /// </summary>
        private void GcMovimento_CustomColumnDisplayText(object sender, DevExpress.Xpf.Grid.CustomColumnDisplayTextEventArgs e) {
            if (e.Column.FieldName.Contains("Data") && e.Value.ToString().Contains("01/01/1900"))
                e.DisplayText = string.Empty;
        }

        /// <summary>
        /// Delete removes the promotion whose "Ide" belongs to the selected row, then refills the
        /// grid from obj. Any failure, including no valid row, only sets the status bar.
        /// </summary>
        private void gridPromocao_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Delete)) {
                try {
                    ProdutoPromocaoBLL.removeItemPromocao(obj, gridPromocao.getIdeFromSelectedItemAndValidateRow("Ide"));
                    fillGridPromocao();
                    bStatus.Content = ProdutoPromocaoMessageConstant.PromocaoRemovida;
                } catch (Exception ex) {
                    bStatus.Content = ex.Message;
                }
            }
        }

        private void biClonePromocao_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) =>
            callClonarPromocaoSelecionadosTransaction();

        /// <summary>
        /// Copies this product's promotions to products picked in a search dialog, after a Yes/No
        /// confirmation. The nested try makes the outer finally hide the splash in every case: No,
        /// a cancelled search, success or an exception.
        /// </summary>
        private void callClonarPromocaoSelecionadosTransaction() {
            try {
                try {
                    bStatus.Content = string.Empty;
                    if (WinUIMessageBox.Show(Window.GetWindow(this), "Tem certeza que deseja prosseguir?", ProdutoPromocaoMessageConstant.DesejaClonarPromocao, MessageBoxButton.YesNo, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None).Equals(MessageBoxResult.Yes)) {
                        using (ProdutoSearchUI produtoSearchUI = new ProdutoSearchUI(string.Empty, superBuscaProdutoParameter, Produto_Search_Config.WINDOWS_PROD_SEARCH.CADASTRO_PRODUTO, true)) {
                            if (produtoSearchUI.ShowDialog().Value) {
                                // Keeps the dialog's search parameters so the next search opens
                                // with them.
                                superBuscaProdutoParameter = produtoSearchUI.superBuscaProdutoParameter;
                                App.setSplashScreen("Aguarde, carregando lista de produtos...", true);
                                // If no multiple selection was made, the single selectedObject is
                                // used, so the list always has at least one element.
                                List<Produto> produtos = produtoSearchUI.produtosSelecionados.Any() ? produtoSearchUI.produtosSelecionados : new List<Produto>() { produtoSearchUI.selectedObject };
                                ProdutoPromocaoBLL.clonarPromocaoTransaction(produtos, obj);
                                bStatus.Content = ProdutoPromocaoMessageConstant.CopiadoPromocao;
                            }
                        }
                    }
                } catch (Exception ex) {
                    bStatus.Content = ex.getExceptionMessage();
                }
            } finally {
                App.hideSplashScreen();
            }
        }

        /// <summary>
        /// Copies this product's promotions to its related products. Here ProdutoPromocaoBLL works
        /// out the targets from obj alone, with no search dialog. Confirmation and splash handling
        /// match the selected-products variant.
        /// </summary>
        private void callClonarPromocaoRelacionadosTransaction() {
            try {
                try {
                    bStatus.Content = string.Empty;
                    if (WinUIMessageBox.Show(Window.GetWindow(this), "Tem certeza que deseja prosseguir?", ProdutoPromocaoMessageConstant.DesejaClonarPromocao, MessageBoxButton.YesNo, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None).Equals(MessageBoxResult.Yes)) {
                        App.setSplashScreen("Aguarde, carregando lista de produtos...", true);
                        ProdutoPromocaoBLL.clonarPromocaoRelacionadoTransaction(obj);
                        bStatus.Content = ProdutoPromocaoMessageConstant.CopiadoPromocao;
                    }
                } catch (Exception ex) {
                    bStatus.Content = ex.getExceptionMessage();
                }
            } finally {
                App.hideSplashScreen();
            }
        }

        #region Gráficos
        /// <summary>
        /// The charts are keyed by the product code text, so an empty code stops the chart loads
        /// with an ExceptionFP.
        /// </summary>
        private void isValidForGrafico() {
            if (txtCodigo.DisplayText.isEmpty())
                throw new ExceptionFP("Grave ou encontre um produto para gerar os gráficos.");
        }

        /// <summary>
        /// Can run off the UI thread, so the code is read through a synchronous Dispatcher.Invoke
        /// at Send priority before anything else. The method contains no await: it runs to the end
        /// on the calling thread and returns a completed task, with any exception stored in that
        /// task.
        /// </summary>
        private async Task fillGraficoByData(DateRange dateRange) {
            string codigoProduto = string.Empty;
            this.Dispatcher.Invoke(new Action(() => {
                codigoProduto = txtCodigo.DisplayText;
            }), DispatcherPriority.Send);

            // Runs before either query starts.
            dateRange.isValid();

            List<Movimento_Produto> lo = new List<Movimento_Produto>(),
                                    loHora = new List<Movimento_Produto>();

            // Both queries run at the same time, and Parallel.Invoke blocks until both finish.
            // Each lambda writes only its own list, so the two do not share state.
            Parallel.Invoke(
                () => { lo = Movimento_ProdutoBLL.listGraficoDiarioVendaByProduto(dateRange, codigoProduto); },
                () => { loHora = Movimento_ProdutoBLL.listGraficoVendaByHora(dateRange, codigoProduto); }
            );

            // Chart sources must be set on the UI thread. The year and daily charts share the same
            // daily list, and the weekday chart gets that list regrouped by convertChartDiaSemana.
            this.Dispatcher.Invoke(new Action(() => {
                chartAno.DataSource =
                chartEvolucaoDiaria.DataSource = lo;
                chartDiaSemana.DataSource = Movimento_ProdutoBLL.convertChartDiaSemana(lo);
                chartHora.DataSource = loHora;
            }), DispatcherPriority.Background);
        }

        /// <summary>
        /// async void lets button handlers start the load without awaiting it. Awaiting here turns
        /// exceptions held in the returned task into a status-bar message instead of leaving them
        /// unobserved.
        /// </summary>
        private async void doFillGraficoByData(DateRange dateRange) {
            try {
                await fillGraficoByData(dateRange);
            } catch (Exception ex) {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Although called from Task.Run, the card query itself runs inside Dispatcher.Invoke, so
        /// it executes on the UI thread. Errors are also written through the Dispatcher, because
        /// the catch may run on a pool thread.
        /// </summary>
        private async void fillTiles() {
            try {
                this.Dispatcher.Invoke(new Action(() => {
                    gridTilesGrafico.ItemsSource = ProdutoBLL.cardGraficoProduto(txtCodigo.DisplayText);
                }), DispatcherPriority.Background);
            } catch (Exception ex) {
                this.Dispatcher.Invoke(new Action(() => {
                    bStatus.Content = ex.getCompleteExceptionMessage();
                }));
            }
        }

        /// <summary>
        /// Validation runs first on the calling thread. Tiles load, then the daily charts for the
        /// last 90 days. The second Task.Run takes the Func&lt;Task&gt; overload, so exceptions
        /// from fillGraficoByData reach this catch.
        /// </summary>
        private async void fillGraphics() {
            try {
                isValidForGrafico();
                await Task.Run(() => fillTiles());
                // Both ends use .Date: the range runs from midnight 90 days ago to midnight today.
                await Task.Run(() => fillGraficoByData(new DateRange(DateTime.Now.AddDays(-90).Date, DateTime.Now.Date)));
            } catch (Exception ex) {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Uses the two date fields as the range. Their values are checked by dateRange.isValid()
        /// inside fillGraficoByData, and any failure is shown through doFillGraficoByData.
        /// </summary>
        private void btnOkEvolucaoDiaria_Click(object sender, RoutedEventArgs e) {
            try {
                isValidForGrafico();
                doFillGraficoByData(new DateRange(txtDataINGraficoDiario.getDateTimeValue(), txtDataFNGraficoDiario.getDateTimeValue()));
            } catch (Exception ex) {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Same 90-day range as the initial load in fillGraphics.
        /// </summary>
        private void btn90DiasEvolucaoDiaria_Click(object sender, RoutedEventArgs e) {
            try {
                isValidForGrafico();
                doFillGraficoByData(new DateRange(DateTime.Now.AddDays(-90).Date, DateTime.Now.Date));
            } catch (Exception ex) {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// AddYears(-1) counts back one calendar year from today, at midnight.
        /// </summary>
        private void btnUmAnoEvolucaoDiaria_Click(object sender, RoutedEventArgs e) {
            try {
                isValidForGrafico();
                doFillGraficoByData(new DateRange(DateTime.Now.AddYears(-1).Date, DateTime.Now.Date));
            } catch (Exception ex) {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// The whole history starts one day after Util.Tool.getDefaultDateTime().
        /// </summary>
        private void btnTodoPeriodoEvolucaoDiaria_Click(object sender, RoutedEventArgs e) {
            try {
                isValidForGrafico();
                doFillGraficoByData(new DateRange(Util.Tool.getDefaultDateTime().AddDays(1), DateTime.Now.Date));
            } catch (Exception ex) {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
        #endregion

        #region 11 - Validade
        /// <summary>
        /// A new collection is built each time from the active entries only, so rows marked
        /// Excluido disappear after a refresh. itemsValidade is also what
        /// tableValidade_ValidateCell checks for duplicates.
        /// </summary>
        private void fillGridProdutoValidade() {
            itemsValidade = new ObservableCollection<ProdutoValidade>(obj.ProdutoValidadeOnlyAtivo);
            gcValidade.ItemsSource = itemsValidade;
            gcValidade.RefreshData();
        }

        /// <summary>
        /// Soft delete: each selected row's Ide is matched against obj.ProdutoValidade, and the
        /// match's status is set to Excluido. If no entry matches, the status lands on a throwaway
        /// new ProdutoValidade, so nothing changes. With no selection an ExceptionFP is thrown, and
        /// the catch rethrows every exception unchanged to the caller.
        /// </summary>
        private void delValidade() {
            try {
                bStatus.Content = string.Empty;

                if (tableValidade.Grid.GetSelectedRowHandles().Count().isGreaterThanZero()) {
                    foreach (int rowHandle in tableValidade.Grid.GetSelectedRowHandles()) {
                        (obj.ProdutoValidade.FirstOrDefault(i => i.Ide.Equals(gcValidade.getGuidValueFromSelectedItem(rowHandle, "Ide"))) ?? new ProdutoValidade()).Status = Registro.Status.Excluido.toInt();
                    }
                } else
                    throw new ExceptionFP("Selecione um registro.");

                fillGridProdutoValidade();
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Delete is ignored while a cell is being edited or while the focus is on the new-item
        /// row, so typing and new entries are never removed.
        /// </summary>
        private void gcValidade_PreviewKeyDown(object sender, KeyEventArgs e) {
            try {
                if (e.Key.Equals(Key.Delete) && !tableValidade.IsEditing && !(tableValidade.FocusedRowHandle == DataControlBase.NewItemRowHandle)) delValidade();
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Rejects an empty or default date and any date already present in itemsValidade. The
        /// lookup parses e.Value.ToString() and runs before the null check, so a null value fails
        /// in the lookup and reaches the same catch. On any failure the row edit is cancelled, the
        /// event is marked handled and the message goes to the status bar.
        /// </summary>
        private void tableValidade_ValidateCell(object sender, GridCellValidationEventArgs e) {
            try {
                ProdutoValidade produtoValidade = itemsValidade.FirstOrDefault(i => i.Validade.Equals(e.Value.ToString().toDateTime())) ?? new ProdutoValidade();

                if (e.Value == null || e.Value.Equals(Util.Tool.getDefaultDateTime()) || e.Value.Equals(new DateTime(1, 1, 1)))
                    throw new ExceptionFP("Insira uma data válida.");

                if (produtoValidade.Ide.isNotEmpty())
                    throw new ExceptionFP("Essa data de validade já foi inserida.");
            } catch (Exception ex) {
                tableValidade.CancelRowEdit();
                e.Handled = true;
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion
    }
}
