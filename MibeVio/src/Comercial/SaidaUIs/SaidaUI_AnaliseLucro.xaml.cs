/*
 * Lets the user review a sale's product lines for profit, edit them, and return the result to the
 * caller. The constructor keeps two clones of the movement: edits go to selObjMov_Novo, while
 * selObjMov_Original only decides whether the result may be accepted. A line is loaded from the
 * grid or by its number into selMovProd, a detached copy. Key and focus events recalculate
 * discount, taxes and profit on that copy, and Enter or OK writes it back into the movement by
 * line number, re-totals and clears the form. Closing sets DialogResult, which is true only when
 * the sale is not yet effected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using BLL.ImpostoBLL;
using Entity;
using Entity.Configs;
using Util.CustomClasses;
using Util.Exceptions;

namespace MibeVio.Comercial.SaidaUIs {
    /// <summary>
    /// Interação lógica para SaidaUI_AnaliseLucro.xaml
    /// </summary>
    public partial class SaidaUI_AnaliseLucro : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable {
        /// <summary>
        /// Working copy that every edit goes into, and the source of the grid rows and the profit
        /// summary.
        /// </summary>
        public Entity.Movimento selObjMov_Novo = new Movimento();
        /// <summary>
        /// Snapshot taken when the window opens. In this class it is read only to block accepting
        /// changes to an effected sale.
        /// </summary>
        public readonly Entity.Movimento selObjMov_Original = new Movimento();
        List<TabelaPreco> selTabelaPreco = new List<TabelaPreco>();

        /// <summary>
        /// Full product record of the loaded line, fetched again from the BLL. Table prices and the
        /// composition check need it. It is null after clearForm.
        /// </summary>
        Entity.Produto selProduto = new Produto();
        /// <summary>
        /// Detached clone of the line being edited. Changes reach selObjMov_Novo only through
        /// refreshListaMovimento. It is null while no line is loaded.
        /// </summary>
        Movimento_Produto selMovProd = new Entity.Movimento_Produto();
        Saida_Config configTela = new Saida_Config();
        #region Inicialização
        public void Dispose() {

        }
        /// <summary>
        /// Each field gets its own Clone of the caller's movement, replacing the instances from the
        /// field initializers. An effected sale only gets a read-only title; the fields stay
        /// editable, but F2 and btnAtualizar refuse to accept the result.
        /// </summary>
        public SaidaUI_AnaliseLucro(Movimento objMov) {
            selObjMov_Novo = (Movimento)objMov.Clone();
            selObjMov_Original = (Movimento)objMov.Clone();
            initializeWindow();
            if (objMov.Efetivado) txtTitulo.Text += " - " + "Somente Leitura";
            txtLinha.Focus();
            formatGridToolTips();
        }

        /// <summary>
        /// The permission check runs before the access is logged or any data is loaded. ItemsSource
        /// is filled before Text is set, so the movement's table name can match a loaded table.
        /// clearForm leaves no line loaded.
        /// </summary>
        private void initializeWindow() {
            InitializeComponent();

            BLL.CommonBLL.valPermissao(Tela.Analise_lucratividade, BLL.Tipo.Select);
            BLL.LogBLL.save(BLL.Tipo.Select, Tela.Analise_lucratividade.logAcessou(), Tela.Analise_lucratividade);
            configTela = BLL.Configs.Saida_ConfigBLL.get();
            selTabelaPreco = BLL.TabelaPrecoBLL.listAll(false, false, true);
            cbxTabela.ItemsSource = selTabelaPreco;
            cbxTabela.RefreshData();
            cbxTabela.Text = selObjMov_Novo.Tabela_Preco;
            clearForm();
            fillListProdutos();
        }

        #region Teclas
        /// <summary>
        /// Escape cancels. F2 accepts only while the original sale is not effected; otherwise the
        /// refusal is shown in the status bar. Down from the line field jumps to the first grid
        /// row, which pairs with Up in tableView1_KeyUp.
        /// </summary>
        private void MetroWindow_KeyUp(object sender, KeyEventArgs e) {
            try {
                if (e.Key == Key.Escape) finalizarAnalise(false);
                if (e.Key == Key.F2) {
                    if (selObjMov_Original.Efetivado == false) {
                        finalizarAnalise(true);
                    } else throw new ExceptionFP("Venda já efetivada, não é possivel alterá-la!");
                }
                if (e.Key == Key.Down) {
                    if (txtLinha.IsKeyboardFocusWithin) {
                        gridControl.Focus();
                        gridControl.View.MoveFirstRow();
                        gridControl.SelectItem(0);
                    }
                }
            } catch (ExceptionFP fpex) {
                bStatus.Content = fpex.getExceptionMessage();
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// A plain sum of per-line percentages would be meaningless. At the Finalize stage, the
        /// profit-percentage column's total is replaced with the movement-wide percentage from
        /// selObjMov_Novo.
        /// </summary>
        private void gridControl_CustomSummaryCalculate(object sender, DevExpress.Data.CustomSummaryEventArgs e) {
            if (((DevExpress.Xpf.Grid.GridSummaryItem)e.Item).FieldName == "getLucro_Perc") {
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize) {
                    e.TotalValue = selObjMov_Novo.getTotal_Lucro_Perc_Mov;
                }
            }
        }

        /// <summary>
        /// Setting DialogResult closes a window opened with ShowDialog, so the caller can tell
        /// confirm (true) from cancel (false).
        /// </summary>
        private void finalizarAnalise(bool DiagResult) {
            DialogResult = DiagResult;
            this.Close();
        }

        /// <summary>
        /// Copies each edited field from the clone onto the item in selObjMov_Novo with the same
        /// Linha. A matching line must exist; otherwise Find returns null and the assignment
        /// throws. Each Find scans the list again.
        /// </summary>
        private void refreshListaMovimento() {
            selObjMov_Novo.Produtos.Find(i => i.Linha.Equals(selMovProd.Linha)).Produto = selMovProd.Produto;
            selObjMov_Novo.Produtos.Find(i => i.Linha.Equals(selMovProd.Linha)).Qtde = selMovProd.Qtde;
            selObjMov_Novo.Produtos.Find(i => i.Linha.Equals(selMovProd.Linha)).Valor_Unit = selMovProd.Valor_Unit;

            selObjMov_Novo.Produtos.Find(i => i.Linha.Equals(selMovProd.Linha)).Valor_Total = selMovProd.Valor_Total;

            selObjMov_Novo.Produtos.Find(i => i.Linha.Equals(selMovProd.Linha)).Valor_Aprox_Trib = selMovProd.Valor_Aprox_Trib;
            selObjMov_Novo.Produtos.Find(i => i.Linha.Equals(selMovProd.Linha)).ValorAproximadoTributosEstadual = selMovProd.ValorAproximadoTributosEstadual;
            selObjMov_Novo.Produtos.Find(i => i.Linha.Equals(selMovProd.Linha)).ValorAproximadoTributosMunicipal = selMovProd.ValorAproximadoTributosMunicipal;
            selObjMov_Novo.Produtos.Find(i => i.Linha.Equals(selMovProd.Linha)).Total_Custo = selMovProd.Total_Custo;
            selObjMov_Novo.Produtos.Find(i => i.Linha.Equals(selMovProd.Linha)).Desc_Valor = selMovProd.Desc_Valor;
            selObjMov_Novo.Produtos.Find(i => i.Linha.Equals(selMovProd.Linha)).Valor_IPI = selMovProd.Valor_IPI;
            selObjMov_Novo.Produtos.Find(i => i.Linha.Equals(selMovProd.Linha)).Valor_ICMS_ST = selMovProd.Valor_ICMS_ST;
            selObjMov_Novo.Produtos.Find(i => i.Linha.Equals(selMovProd.Linha)).Valor_Promocao = selMovProd.Valor_Promocao;
            selObjMov_Novo.Produtos.Find(i => i.Linha.Equals(selMovProd.Linha)).Valor_Final = selMovProd.Valor_Final;
        }

        /// <summary>
        /// Validates the form, recalculates it, then rebuilds the edited line from the text boxes
        /// before writing it back. Validation failures go to the status bar; any other error goes
        /// to a message box.
        /// </summary>
        private void addMovProd() {

            try {
                validAddProduto();

                calculateFields();

                selMovProd.Produto = selProduto;
                selMovProd.Qtde = App.getDecimalTextBox(txtQtde.DisplayText);
                selMovProd.Valor_Unit = App.getDecimalTextBox(txtPreco_Unit.DisplayText);
                // Totals are recomputed from the typed values, for example a quantity of 3 at
                // 12.50 gives 37.50, and the cost total is found the same way from the unit cost.
                selMovProd.Valor_Total = selMovProd.Qtde * selMovProd.Valor_Unit;

                selMovProd.Total_Custo = selMovProd.Qtde * App.getDecimalTextBox(txtCustoUnit.DisplayText);
                selMovProd.Desc_Valor = App.getDecimalTextBox(txtDesc_Valor.DisplayText);

                // The final value excludes the taxes added on top. For example, a displayed total
                // of 115.00 with IPI 10.00 and ST 5.00 stores 100.00.
                selMovProd.Valor_Final = App.getDecimalTextBox(txtTotal_Final.DisplayText) - App.getDecimalTextBox(txtIPI.DisplayText) - App.getDecimalTextBox(txtST.DisplayText);

                refreshListaMovimento();
                // Totals are recomputed only after the write-back, so they include this line. The
                // grid is then refreshed and the form cleared for the next line.
                selObjMov_Novo.calcTotais();
                fillListProdutos();
                clearForm();

            } catch (ExceptionFP fpex) {
                bStatus.Content = fpex.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Each rule throws ExceptionFP with a user message, so the first failing check stops the
        /// commit. The client's UF must be set because the tax calculation depends on it, and a
        /// manufactured product needs a registered composition.
        /// </summary>
        private void validAddProduto() {
            if (string.IsNullOrEmpty(txtLinha.Text)) throw new ExceptionFP("Selecione uma linha para editar");
            if (selObjMov_Novo.Operacao.Codigo <= 0) throw new ExceptionFP("Selecione uma operação");
            if (string.IsNullOrEmpty(selProduto.Codigo) || string.IsNullOrEmpty(lblCodigo.Label.ToString())) throw new ExceptionFP("Selecione um produto");
            decimal totalProd = App.getDecimalTextBox(txtPreco_Total.DisplayText);

            if (totalProd <= 0) throw new ExceptionFP("Preço final do produto deve ser superior a zero");
            if (string.IsNullOrEmpty(selObjMov_Novo.Cli_For.UF)) throw new ExceptionFP("Cliente não possui UF, portanto não é possível determinar os impostos");
            if (selProduto.Fabricado && !BLL.ProdutoComposicaoBLL.hasAnyByProduto__Codigo(selProduto.Codigo)) throw new ExceptionFP("Não há composição para o produto selecionado. Vá até a tela de composições e efetue o cadastro");
        }

        /// <summary>
        /// Empties every input and drops selProduto and selMovProd. An empty lblCodigo is what
        /// later tells calculateFields and btnOK_Click that no line is loaded.
        /// </summary>
        private void clearForm() {
            txtLinha.Text = string.Empty;
            lblCodigo.Label = string.Empty;
            txtQtde.Text = string.Empty;
            txtPreco_Unit.Text = string.Empty;
            txtPreco_Total.Text = string.Empty;
            txtCustoUnit.Text = string.Empty;
            txtCustoTotal.Text = string.Empty;
            lblProduto__Nome.Label = string.Empty;
            txtIPI.Text = string.Empty;
            txtDesc_Valor.Text = string.Empty;
            txtDesc_Perc.Text = string.Empty;
            txtLucroVal.Text = string.Empty;
            txtLucroPerc.Text = string.Empty;
            txtTotal_Final.Text = string.Empty;
            txtST.Text = string.Empty;
            selProduto = null;
            selMovProd = null;
        }

        /// <summary>
        /// Requires exactly one selected row, so zero or multiple selections are both rejected.
        /// </summary>
        private void validSelectedRow() {
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1) throw new ExceptionFP("Selecione um registro.");
        }

        private void fillListProdutos() {
            // Only items whose Tipo is "S" are shown. Where is deferred, so the grid sees the
            // list's contents whenever it enumerates the query.
            gridControl.DataContext = selObjMov_Novo.Produtos.Where(e => e.Tipo.Equals('S'.ToString()));
            gridControl.RefreshData();
        }

        /// <summary>
        /// fromGrid is false when the line was picked by number, so no grid selection is required
        /// then. The item is cloned before anything is shown, so edits stay off the movement until
        /// addMovProd.
        /// </summary>
        private void fillProduto(Movimento_Produto mp, bool fromGrid = true) {
            try {
                if (fromGrid) validSelectedRow();
                selMovProd = (Movimento_Produto)Converter.Clone(mp);

                txtLinha.Text = selMovProd.Linha.ToString();
                lblCodigo.Label = selMovProd.Produto.getCodigo;
                lblProduto__Nome.Label = selMovProd.Produto.getNome;
                // The quantity mask is set before the value so the quantity is formatted with the
                // product's own mask.
                txtQtde.Mask = selMovProd.Produto.getMaskQtde;
                txtQtde.EditValue = selMovProd.Qtde.ToString(selMovProd.Produto.getMaskQtde);
                txtPreco_Unit.Text = selMovProd.getValor_Unit.ToString("n");
                txtPreco_Total.Text = (selMovProd.getValor_Unit * selMovProd.getQtde).ToString("n");
                txtCustoUnit.Text = selMovProd.getCusto_Unit.ToString("n");
                txtCustoTotal.Text = selMovProd.Total_Custo.ToString("n");
                txtDesc_Perc.Text = selMovProd.Desc_Perc.ToString("n");
                txtDesc_Valor.Text = selMovProd.Desc_Valor.ToString("n");
                txtIPI.Text = selMovProd.Valor_IPI.ToString("n");
                txtST.Text = selMovProd.getValorIcmsSt().ToString("n");
                txtTotal_Final.Text = selMovProd.Valor_Final.ToString("n");

                txtLucroPerc.Text = (selMovProd.getLucro_Perc).ToString("n");
                txtLucroVal.Text = (selMovProd.getLucro_val).ToString("n");

                // The product is reloaded from the BLL, by grade code when it has a grade and by
                // plain code otherwise. This gives changeTabelaPreco and validAddProduto a full
                // record.
                if (selMovProd.Produto.isGrade()) selProduto = BLL.ProdutoBLL.getByCodigoGrade(selMovProd.Produto.getCodigo);
                else selProduto = BLL.ProdutoBLL.get(selMovProd.Produto.Codigo);
                txtPreco_Unit.Focus();
                formatLucros();
            } catch (ExceptionFP fpex) {
                bStatus.Content = fpex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Runs only when a product is loaded and a quantity is typed. The discount is re-derived
        /// from whichever discount field has focus (value to percent or percent to value), then the
        /// form values are pushed into selMovProd. The tax strategy, the line's profit and the
        /// movement totals are computed in that order before the results are shown.
        /// </summary>
        private void calculateFields() {
            try {
                bStatus.Content = string.Empty;
                if (!string.IsNullOrEmpty(lblCodigo.Label.ToString()) && !string.IsNullOrEmpty(txtQtde.Text)) {
                    if (txtDesc_Valor.IsKeyboardFocusWithin) desconto_lostfocus("val");
                    else desconto_lostfocus("perc");
                    // Quantity times unit cost, parsed straight from the displayed text.
                    txtCustoTotal.Text = (decimal.Parse(txtQtde.DisplayText) * decimal.Parse(txtCustoUnit.DisplayText)).ToString();

                    selMovProd.Desc_Valor = App.getDecimalTextBox(txtDesc_Valor.DisplayText);
                    selMovProd.Total_Custo = App.getDecimalTextBox(txtCustoTotal.DisplayText);
                    selMovProd.Qtde = App.getDecimalTextBox(txtQtde.DisplayText);
                    selMovProd.Valor_Unit = App.getDecimalTextBox(txtPreco_Unit.DisplayText);

                    CalculadoraImpostoStrategyBLL impostoStrategy = new CalculadoraImpostoStrategyBLL();
                    impostoStrategy.calcularImposto(selObjMov_Novo, selMovProd);

                    selMovProd.calcAnaliseLucro();
                    // These totals are computed before addMovProd writes the line back, and are
                    // computed again there.
                    selObjMov_Novo.calcTotais();

                    txtTotal_Final.Text = selMovProd.Valor_Final.ToString("n");
                    txtPreco_Total.Text = selMovProd.Valor_Total.ToString("n");
                    txtCustoTotal.Text = selMovProd.Total_Custo.ToString("n");
                    txtLucroPerc.Text = selMovProd.getLucro_Perc.ToString("n");
                    txtLucroVal.Text = selMovProd.Lucro_valor.ToString("n");
                    txtIPI.Text = selMovProd.Valor_IPI.ToString("n");
                    txtST.Text = selMovProd.Valor_ICMS_ST.ToString("n");

                    formatLucros();
                }
            } catch (ExceptionFP fpex) {
                bStatus.Content = fpex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Puts the selected table's price for the loaded product into the unit price. A price of
        /// zero means the table has none for this product and is reported instead of applied.
        /// </summary>
        private void changeTabelaPreco() {
            try {
                bStatus.Content = string.Empty;
                if (!string.IsNullOrEmpty(lblCodigo.Label.ToString()) && !string.IsNullOrEmpty(cbxTabela.DisplayText)) {
                    TabelaPreco selTb = (TabelaPreco)cbxTabela.SelectedItem;
                    decimal precoTabela = selProduto.getPrecoTabela(selTb);

                    if (precoTabela == 0) throw new ExceptionFP("Tabela sem preço unitário para este produto.");

                    txtPreco_Unit.EditValue = precoTabela;
                }
            } catch (ExceptionFP fpex) {
                bStatus.Content = fpex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Keeps the discount value and percentage in step against the price total. "val" derives
        /// the percentage: 30 off 200 gives 0.15, shown as 15. "perc" derives the value: 10 of 200
        /// gives 20. A discount at or above the total, or at or above 100 percent, clears both
        /// fields and throws. With a zero total, any value discount fails that check, since 0 &gt;=
        /// 0.
        /// </summary>
        private void desconto_lostfocus(string PercOUval) {
            decimal totalProd = App.getDecimalTextBox(txtPreco_Total.DisplayText);

            if (PercOUval == "val") { //obtendo percentual a partir do valor em R$
                decimal valueDesc=App.getDecimalTextBox(txtDesc_Valor.DisplayText);
                if(valueDesc >= totalProd) {
                    txtDesc_Perc.Text = string.Empty;
                    txtDesc_Valor.Text = string.Empty;
                    throw new ExceptionFP("Desconto deve ser menor que o valor do produto!");
                }

                // Guards against dividing by a zero total.
                if (totalProd > 0) {
                    decimal percentual = 0;

                    percentual = valueDesc / totalProd;

                    decimal valueDesc_100 = percentual * 100;
                    txtDesc_Perc.EditValue = valueDesc_100;
                }
            } else if (PercOUval == "perc") { //obtendo valor R$ a partir do percentual
                decimal percentualDesc = App.getDecimalTextBox(txtDesc_Perc.DisplayText);
                if (percentualDesc >= 100) {
                    txtDesc_Perc.Text = string.Empty;
                    txtDesc_Valor.Text = string.Empty;
                    throw new ExceptionFP("Desconto deve ser menor que o valor do produto!");
                }

                if (totalProd > 0) {
                    decimal percentual = percentualDesc / 100;
                    decimal valor_desc = totalProd * percentual;
                    txtDesc_Valor.EditValue = valor_desc;
                }
            }
        }
        #region Campos
        /// <summary>
        /// Recalculates on every key, and on Enter commits the line when one is loaded.
        /// </summary>
        private void txtedit_KeyDown(object sender, KeyEventArgs e) {
            try {
                calculateFields();
                if (e.Key == Key.Return) {
                    if (!string.IsNullOrEmpty(txtLinha.Text)) addMovProd();
                }
            } catch (ExceptionFP fpex) {
                bStatus.Content = fpex.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Same flow as txtedit_KeyDown, but on KeyUp for the unit price.
        /// </summary>
        private void txtPreco_Unit_KeyUp(object sender, KeyEventArgs e) {
            try {
                calculateFields();
                if (e.Key == Key.Return) {
                    if (!string.IsNullOrEmpty(txtLinha.Text)) addMovProd();
                }

            } catch (ExceptionFP fpex) {
                bStatus.Content = fpex.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Derives the value from the percentage just left, then recalculates. By then focus is
        /// elsewhere, so calculateFields takes the "perc" path again.
        /// </summary>
        private void txtDesc_Perc_LostFocus(object sender, RoutedEventArgs e) {
            try {
                desconto_lostfocus("perc");
                calculateFields();
            } catch (ExceptionFP fpex) {
                bStatus.Content = fpex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Derives the percentage from the value just left, then recalculates.
        /// </summary>
        private void txtDesc_Valor_LostFocus(object sender, RoutedEventArgs e) {
            try {
                desconto_lostfocus("val");
                calculateFields();
            } catch (ExceptionFP fpex) {
                bStatus.Content = fpex.getExceptionMessage();
            }
        }
        #endregion

        #region Lista produtos
        private void tableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e) {
            // A missing selection becomes an empty item, but validSelectedRow rejects it before
            // any field is filled.
            fillProduto((Movimento_Produto)tableView1.Grid.SelectedItem ?? new Movimento_Produto());
        }
        #endregion

        #region Buttons
        /// <summary>
        /// Same acceptance rule as F2.
        /// </summary>
        private void btnAtualizar_Click(object sender, RoutedEventArgs e) {
            try {
                bStatus.Content = string.Empty;
                if (selObjMov_Original.Efetivado == false) {
                    finalizarAnalise(true);
                } else throw new ExceptionFP("Venda já efetivada, não é possivel alterá-la!");
            } catch (ExceptionFP fpex) {
                bStatus.Content = fpex.getExceptionMessage();
            }
        }
        private void btnVoltar_Click(object sender, RoutedEventArgs e) {
            finalizarAnalise(false);
        }
        #endregion

        /// <summary>
        /// Commits only when a product is loaded.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e) {
            if (!string.IsNullOrEmpty(lblCodigo.Label.ToString())) {
                addMovProd();
            }
        }

        private void cbxTabela_LostFocus(object sender, RoutedEventArgs e) {
            changeTabelaPreco();
        }

        /// <summary>
        /// Enter loads the selected row. Up on the first row returns focus to the line field.
        /// </summary>
        private void tableView1_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) fillProduto((Movimento_Produto)tableView1.Grid.SelectedItem ?? new Movimento_Produto());
            if (e.Key == Key.Up) {
                if (tableView1.FocusedRowHandle == 0) txtLinha.Focus();
            }
        }


        /// <summary>
        /// An empty, zero or unparsable line number clears the form. A positive one loads that line
        /// without needing a grid selection. A negative number does neither.
        /// </summary>
        private void txtLinha_LostFocus(object sender, RoutedEventArgs e) {
            try {
                int linha = 0;
                int.TryParse(txtLinha.DisplayText, out linha);
                if (string.IsNullOrEmpty(txtLinha.Text) || linha == 0) clearForm();

                if (linha > 0) {
                    selMovProd = selObjMov_Novo.getLinhaProd(int.Parse(txtLinha.DisplayText));
                    fillProduto(selMovProd, false);
                }
            } catch (ExceptionFP fpex) {
                bStatus.Content = fpex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Recalculates and redraws the grid after leaving an edit field.
        /// </summary>
        private void txtEdit_LostFocus(object sender, RoutedEventArgs e) {
            calculateFields();
            gridControl.RefreshData();
        }

        private void btnSearchProduto_Click(object sender, RoutedEventArgs e) {
            try {
                // This local variable shadows the field, so opening the product window leaves the
                // loaded product untouched. Any error goes to the status bar.
                var selProduto = BLL.ProdutoBLL.get(gridControl.getStringValueFromSelectedItem("Produto.Codigo"));
                var telaProduto = new MibeVio.Estoque.ProdutoUI(selProduto);
                telaProduto.Show();
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }


        /// <summary>
        /// Colours the profit fields by percentage: below 30 orange-red, 30 up to 60 orange, 60 and
        /// above sea green. For example, 45.50 is orange. Text that doesn't parse counts as 0 and
        /// turns red.
        /// </summary>
        private void formatLucros() {
            Brush vermelho = Brushes.OrangeRed;
            Brush amarelo = Brushes.Orange;
            Brush verde = Brushes.LightSeaGreen;

            decimal result;
            if (!decimal.TryParse(txtLucroPerc.Text, out result)) result = 0;


            if (result < 30) {
                txtLucroPerc.Foreground = vermelho;
                txtLucroVal.Foreground = vermelho;
            } else if (result >= 30 && result < 60) {
                txtLucroPerc.Foreground = amarelo;
                txtLucroVal.Foreground = amarelo;
            } else if (result >= 60) {
                txtLucroPerc.Foreground = verde;
                txtLucroVal.Foreground = verde;
            }
        }

        private void formatGridToolTips() {
        }
    }
}
