/*
 * Partial window code for a product form's price grid, its measurement unit fields, the NCM/CEST
 * lookup and the commission settings. The price-grid actions first close any open cell editor.
 * They then take the standard cost from ProdutoPrecoBLL.getCustoPadrao over the bound price
 * collection, recompute price or margin on the rows, and refresh the grid. The main unit and the
 * factor unit share one pattern: a lookup on focus loss, a search dialog or a new-unit dialog,
 * each ending in a fill method that copies the chosen unit into its textbox and label. Commission
 * handling keeps fixed and variable commission apart by reverting the combo and throwing
 * ExceptionFP, whose message ends up in bStatus.
 */
namespace MibeVio.Estoque
{
    using BLL;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Ribbon;
    using MibeVio.Estoque.ProdutoUIs;
    using MibeVio.Estoque.UnidadesUI;
    using Entity;
	using System.Windows.Input;
    using Util.Exceptions;
	using Util;
    using Util.Extensions;
    using Util.CustomClasses;
    using System.Windows;
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public partial class ProdutoUI : DXRibbonWindow
    {
        private void BiRemarcaPrecoByCustoPadrao_ItemClick(object sender, ItemClickEventArgs e) => repricePrecoByCustoPadrao();

        /// <summary>
        /// Reprices every row whose table is not a cost table from the standard cost. The
        /// permission check runs first; if it throws, the catch shows its message and no row is
        /// touched.
        /// </summary>
        private void repricePrecoByCustoPadrao()
        {
            try
            {
                CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteVerPrecoDeCustoProduto, Tipo.Produto);

                bStatus.Content = string.Empty;
                // fecha qualquer edit
                tableView1.CloseEditor();
                tableView1.HideEditor();

                // The standard cost is computed once, over all rows including cost rows, before
                // the loop changes any row.
                var custoPadrao = ProdutoPrecoBLL.getCustoPadrao(precosProdutoObservableCollection.ToList());

                // Rows from cost tables (TabelaPreco.Custo) are skipped, so cost entries keep
                // their own values; the loop runs over a snapshot list.
                foreach (var i in precosProdutoObservableCollection.ToList().Where(i => !i.TabelaPreco.Custo))
                {
                    i.CustoReposicao = custoPadrao;
                    i.Preco = i.PrecoSugeridoFinal;
                }
                // atualiza grid
                gridPrecos.RefreshData();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Opens the price history of the selected row. The row object is found in the collection
        /// by matching its Ide with the grid's "Ide" cell of the selected item; if nothing matches,
        /// null is passed to the history window.
        /// </summary>
        private void openHistoricoPreco()
        {
            try
            {
                gridPrecos.validSelectedRow();

                var selectedPreco = precosProdutoObservableCollection.FirstOrDefault(i => i.Ide.Equals(gridPrecos.getGuidValueFromSelectedItem("Ide")));
                var preco = new ProdutoUIs.ProdutoPrecoHistoricoUI(obj, selectedPreco);
                // Show is non-modal, so the product window stays usable while the history window
                // is open.
                preco.Show();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void BiHistoricoPreco_ItemClick(object sender, ItemClickEventArgs e) => openHistoricoPreco();

        private void BiRecalculaMargemPorPreco_ItemClick(object sender, ItemClickEventArgs e) => ajustaMargemPeloPreco();

        private void BiRecalculaPrecoPorMargem_ItemClick(object sender, ItemClickEventArgs e) => ajustaPrecoPelaMargem();

        /// <summary>
        /// Recomputes the selected row's price from its margin. CustoReposicao is first set to the
        /// standard cost; Preco then becomes PrecoSugerido, or 0 when the margin is zero, e.g.
        /// margin 0 gives price 0 whatever the cost.
        /// </summary>
        private void ajustaPrecoPelaMargem()
        {
            try
            {
                bStatus.Content = string.Empty;
                gridPrecos.validSelectedRow();
                tableView1.CloseEditor();
                tableView1.HideEditor();

                var custoPadrao = ProdutoPrecoBLL.getCustoPadrao(precosProdutoObservableCollection.ToList());
                var itemSelected = gridPrecos.getSelectedItem<ProdutoPreco>();
                itemSelected.CustoReposicao = custoPadrao;
                itemSelected.Preco = itemSelected.Margem.isNotZero() ? itemSelected.PrecoSugerido : 0;
                // Only the first selected row handle is redrawn; other rows are not refreshed.
                gridPrecos.RefreshRow(gridPrecos.GetSelectedRowHandles().First());
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Inverse of ajustaPrecoPelaMargem: the margin is derived from the standard cost and the
        /// row's current Preco via calcPercBetweenValues, and CustoReposicao is not changed here.
        /// </summary>
        private void ajustaMargemPeloPreco()
        {
            try
            {
                bStatus.Content = string.Empty;
                gridPrecos.validSelectedRow();
                tableView1.CloseEditor();
                tableView1.HideEditor();

                var custoPadrao = ProdutoPrecoBLL.getCustoPadrao(precosProdutoObservableCollection.ToList());
                var itemSelected = gridPrecos.getSelectedItem<ProdutoPreco>();
                itemSelected.Margem = custoPadrao.calcPercBetweenValues(itemSelected.Preco);
                gridPrecos.RefreshRow(gridPrecos.GetSelectedRowHandles().First());
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Reloads the price grid from the product's active prices. Standard costs are filled on
        /// those prices, and txtCusto is updated, only when valPermissaoNegativaBoolean returns
        /// true for the cost-view screen flag.
        /// </summary>
        private void atualizaListaPrecos()
        {
            if (CommonBLL.valPermissaoNegativaBoolean(Entity.Tela.NaoPermiteVerPrecoDeCustoProduto, Tipo.Produto, null))
            {
                ProdutoPrecoBLL.fillCustoPadrao(obj.PrecosOnlyAtivo);
                fillCustoPadraoForComissao();
            }


            // The grid is bound to a new collection built from the active prices; every other
            // method in this file reads precosProdutoObservableCollection, not obj directly.
            precosProdutoObservableCollection = new ObservableCollection<ProdutoPreco>(obj.PrecosOnlyAtivo);
            gridPrecos.ItemsSource = precosProdutoObservableCollection;
            gridPrecos.RefreshData();
        }

        /// <summary>
        /// Validates edits to the price (gcPreco) and margin (gcMargem) columns; other columns pass
        /// through. Each rejection is thrown as ExceptionFP and shown in bStatus by the catch.
        /// </summary>
        private void TableView1_ValidateCell(object sender, GridCellValidationEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                if (e.Column.Name.ToString().Equals("gcPreco"))
                {

                    // A price is rejected when it is null, does not parse as a decimal in the
                    // current culture, or is negative: "abc" and "-5" both reset the active editor
                    // to 0 and report "Preço inválido".
                    if (e.Value == null || !decimal.TryParse(e.Value.ToString(), out decimal valor) || decimal.Parse(e.Value.ToString()) < 0)
                    {
                        (((sender as TableView).ActiveEditor as PopupCalcEdit).EditValue) = (decimal)0.0;
                        throw new ExceptionFP("Preço inválido");
                    }

                    var preco = e.Row as ProdutoPreco;
                    // At validation time the row still holds its previous Preco, so this
                    // comparison tells whether the value really changed.
                    preco.PrecoAlterado = valor != preco.Preco;

                    // When the row belongs to the cost table set as the login's standard-cost
                    // table, the typed value goes straight to txtCusto, so the commission section
                    // sees it before the grid posts it.
                    if (preco.TabelaPreco.Custo && Entity.Login.get.TabelaPrecoCustoPadrao__Ide.Equals(preco.TabelaPreco.Ide))
                        fillCustoPadraoForComissao(valor);
                }
                else if (e.Column.Name.ToString().Equals("gcMargem"))
                {
                    var preco = e.Row as ProdutoPreco;

                    // Unlike the price, a negative margin is accepted here; only null or
                    // non-numeric input is rejected.
                    if (e.Value == null || !decimal.TryParse(e.Value.ToString(), out decimal valor))
                    {
                        (((sender as TableView).ActiveEditor as PopupCalcEdit).EditValue) = (decimal)0.0;
                        throw new ExceptionFP("Margem inválida");
                    }

                    // Cost tables carry no margin; TableView1_ShowingEditor also blocks opening
                    // the margin editor on such rows.
                    if ((e.Row as ProdutoPreco).TabelaPreco.Custo)
                        throw new ExceptionFP("Tabela de custo não possui margem.");

                    preco.PrecoAlterado = valor != preco.Margem;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// txtCusto receives the given value when one is passed, e.g. 12.5 from a typed
        /// standard-cost price; with no argument it receives the standard cost computed from the
        /// current collection.
        /// </summary>
        private void fillCustoPadraoForComissao(decimal? custoAlterado = null) =>
            txtCusto.EditValue = !custoAlterado.HasValue ? ProdutoPrecoBLL.getCustoPadrao(precosProdutoObservableCollection.ToList()) : custoAlterado.Value;
        

        /// <summary>
        /// Changes only the text shown, not the bound values. Because &amp;&amp; binds tighter than
        /// ||, a cell is blanked when it is a MargemAtual or MargemAtualDifValor column with a zero
        /// value, or when it is the Margem column on a cost-table row.
        /// </summary>
        private void GridPrecos_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // tira 0.0 de preço de custo
            var list = new List<string> { "MargemAtualDifValor", "MargemAtual" };
            if (list.Contains(e.Column.FieldName) && e.Value.ToString().toDecimal().isZero() ||
                e.Column.FieldName.Equals("Margem") && (e.Row as ProdutoPreco).TabelaPreco.Custo)
                e.DisplayText = string.Empty;
        }

        /// <summary>
        /// Blocks editing Preco on average-cost tables (CustoMedio) and Margem on cost tables;
        /// because e.Cancel is assigned the flag itself, editing is allowed whenever the flag is
        /// false.
        /// </summary>
        private void TableView1_ShowingEditor(object sender, ShowingEditorEventArgs e)
        {
            if (e.Column.FieldName.Equals("Preco"))
                e.Cancel = (e.Row as ProdutoPreco).TabelaPreco.CustoMedio;
            else if (e.Column.FieldName.Equals("Margem"))
                e.Cancel = (e.Row as ProdutoPreco).TabelaPreco.Custo;
        }

        private void TableView1_CellValueChanged(object sender, DevExpress.Xpf.Grid.CellValueChangedEventArgs e)
        {
            // After a new price is posted on the login's standard-cost table, the standard cost of
            // all rows is refilled and the grid redrawn so cost-based columns show the new value.
            if (e.Column.FieldName.Equals("Preco") && (e.Row as ProdutoPreco).TabelaPreco.Ide.Equals(Entity.Login.get.TabelaPrecoCustoPadrao__Ide))
            {
                ProdutoPrecoBLL.fillCustoPadrao(precosProdutoObservableCollection.ToList());
                gridPrecos.RefreshData();
            }
        }

        private void cbProdEspecifico_SelectedIndexChanged(object sender, RoutedEventArgs e) => fillComb();

        private void fillComb()
        {
            // llyComb is shown only when cbProdEspecifico's selected value is "1"; no selection
            // falls back to a new ItemCombobox. Any other case hides the group, clears its fields
            // and resets cbUF to its first entry.
            if ((this.cbProdEspecifico.SelectedItem as ItemCombobox ?? new ItemCombobox()).Value.Equals("1"))
                llyComb.Visibility = Visibility.Visible;
            else
            {
                llyComb.Visibility = Visibility.Collapsed;
                this.txtCodAnp.EditValue = string.Empty;
                this.txtDesc_ANP.EditValue = string.Empty;
                this.txtGLP.EditValue = string.Empty;
                this.txtGNn.EditValue = string.Empty;
                this.txtGNi.EditValue = string.Empty;
                this.txtValor_Partida.EditValue = string.Empty;
                this.cbUF.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Opens the grade dialog modally; once it closes, obj.SelectedGrade is reset to a new
        /// ProdutoGrade. ExceptionFP messages go to bStatus, other exceptions to a MessageBox.
        /// </summary>
        private void callGrade()
        {
            try
            {
                var grade = new ProdutoUIs.ProdutosUI_Grade(obj);
                grade.ShowDialog();
                obj.SelectedGrade = new ProdutoGrade();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void callVariavel()
        {
            try
            {
                // The form is saved and the variation type checked before the dialog opens; if
                // either throws, the dialog is not shown and the message goes to bStatus.
                saveFormTransaction(false);
                ProdutoBLL.validContemTipoVariacao(obj);
                this.bStatus.Content = string.Empty;
                var Variante = new ProdutoUIVariacao(this.obj);
                Variante.ShowDialog();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biVariavel_Click(object sender, ItemClickEventArgs e) => callVariavel();

        private void btnConfigurar_Click(object sender, RoutedEventArgs e) => callConfiguracao();
        private void callConfiguracao()
        {
            try
            {
                var config = new ProdutoUIConfig();
                config.ShowDialog();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchUnidade_Click(object sender, RoutedEventArgs e) => callSearchUnidade(txtUnidade.Text);

        /// <summary>
        /// A typed code is resolved through UnidadeBLL.getUnidade; an empty box replaces selUnidade
        /// with a new Unidades, so fillUnidade writes that empty object's values into the fields.
        /// </summary>
        private void txtUnidade_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtUnidade.Text))
            {
                this.selUnidade = UnidadeBLL.getUnidade(this.txtUnidade.Text);
                this.txtUnidade.EditValue = this.txtUnidade.DisplayText.Replace("*", "");
                fillUnidade();
            }
            else
            {
                this.selUnidade = new Unidades();
                fillUnidade();
            }
        }

        private void callSearchUnidade(string filtro)
        {
            try
            {
                // The search dialog is modal and disposed by the using block; whatever
                // selectedObject holds when it closes becomes selUnidade.
                using (var search = new Unidade_SearchUI(filtro))
                {
                    search.ShowDialog();
                    this.selUnidade = search.selectedObject;
                    fillUnidade();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtUnidade_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The Down arrow opens the unit search, using the current text as the filter.
            if (e.Key.Equals(Key.Down)) callSearchUnidade(txtUnidade.Text);
        }

        private void newUnidade_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Creates a unit in a modal UnidadeUI; its selObj after closing becomes the
                // selected unit.
                using (var newUnidade = new UnidadeUI())
                {
                    newUnidade.ShowDialog();
                    this.selUnidade = newUnidade.selObj;
                    fillUnidade();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Every main-unit path ends here: the selected unit's code goes into txtUnidade and its
        /// description into lblUnidade.
        /// </summary>
        private void fillUnidade()
        {
            this.txtUnidade.EditValue = this.selUnidade.Unidade;
            this.lblUnidade.Label = this.selUnidade.Descricao;
        }

        private void searchUnidadeFator_Click(object sender, RoutedEventArgs e) => callSearchUnidadeFator(txtUnidadeFator.Text);

        /// <summary>
        /// Same flow as callSearchUnidade, but it fills selUnidadeFator and the factor fields.
        /// </summary>
        private void callSearchUnidadeFator(string filtro)
        {
            try
            {
                using (var search = new Unidade_SearchUI(filtro))
                {
                    search.ShowDialog();
                    this.selUnidadeFator = search.selectedObject;
                    fillUnidadeFator();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillUnidadeFator()
        {
            this.txtUnidadeFator.EditValue = this.selUnidadeFator.Unidade;
            this.lblUnidadeFator.Label = this.selUnidadeFator.Descricao;
        }

        /// <summary>
        /// Same rules as txtUnidade_LostFocus, applied to the factor unit.
        /// </summary>
        private void txtUnidadeFator_LostFocus(object sender, RoutedEventArgs e)
        { 
            if (!string.IsNullOrEmpty(this.txtUnidadeFator.Text))
            {
                this.selUnidadeFator = UnidadeBLL.getUnidade(this.txtUnidadeFator.Text);
                this.txtUnidadeFator.EditValue = this.txtUnidadeFator.DisplayText.Replace("*", "");
                fillUnidadeFator();
            }
            else
            {
                this.selUnidadeFator = new Unidades();
                fillUnidadeFator();
            }
        }

        private void newUnidadeFator_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (var newUnidade = new UnidadeUI())
                {
                    newUnidade.ShowDialog();
                    this.selUnidadeFator = newUnidade.selObj;
                    fillUnidadeFator();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtUnidadeFator_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down)) callSearchUnidadeFator(txtUnidadeFator.Text);
        }

        private void fillCargaTributaria()
        {
            // Only an 8-character NCM is looked up. The rate is divided by 100 and then formatted
            // with "%", which multiplies by 100 again: a rate of 13.45 becomes 0.1345 and shows as
            // "13.45 %" (the separator follows the current culture).
            if (txtNCM.DisplayText.Length == 8)
                lblCargaTrib.Content = (Carga_TributariaBLL.old_getCarga_Trib(txtNCM.DisplayText, null) / 100).ToString("0.00 %");
        }

        private void updateCEST()
        {
            // Any NCM that is not 8 characters long leaves both the CEST and the tax load
            // untouched; the CEST lookup uses Text while the length check uses DisplayText.
            if (txtNCM.DisplayText.Length == 8)
            {
                selCEST = CESTBLL.getByNCM(txtNCM.Text);
                fillCEST();
                fillCargaTributaria();
            }
        }

        private void txtNCM_LostFocus(object sender, RoutedEventArgs e)
        {
            // On focus loss the CEST is filled only when it is empty, so an existing CEST is kept;
            // the update button calls updateCEST without this check.
            if (string.IsNullOrEmpty(txtCEST.DisplayText)) updateCEST();
        }

        private void updateNCM_Click(object sender, RoutedEventArgs e) => updateCEST();

        private void verificaTipoComissao()
        {
            try
            {
                // Both groups are hidden first, then at most one is shown: value "1" is fixed
                // commission, "2" is variable, anything else means no commission.
                this.grpComissaoFixa.Visibility = Visibility.Collapsed;
                this.grpComissaoVariavel.Visibility = Visibility.Collapsed;

                var selected = this.cbTipoComissao.SelectedItem as ItemCombobox ?? new ItemCombobox();

                if (selected.Value.Equals("1")) // comissao fixa
                {
                    // For example, choosing fixed while an active variable commission exists shows
                    // the variable group, sets the combo back to "2" and puts the message in
                    // bStatus.
                    if (selComissao.Where(c => c.Ativo).Count() > 0)
                    {
                        grpComissaoVariavel.Visibility = Visibility.Visible;
                        this.cbTipoComissao.selectIndexFromStringValue("2");
                        throw new ExceptionFP("Para escolher comissão fixa, é necessário deletar as comissões variáveis cadastradas para o produto!");
                    }
                    else
                    {
                        grpComissaoFixa.Visibility = Visibility.Visible;
                        // Fixed commission fields are loaded from the product object, not from the
                        // grid.
                        txtComissao_Perc.Text = obj.Comissao_Perc.ToString();
                        txtComissao_Valor.Text = obj.Comissao_Valor.ToString();                        
                    }
                }
                else if (selected.Value.Equals("2")) // comissao variavel
                {
                    decimal Comissao_Perc = App.getDecimalTextBox(this.txtComissao_Perc.DisplayText);
                    decimal Comissao_Valor = App.getDecimalTextBox(this.txtComissao_Valor.DisplayText);
                    if (Comissao_Perc > 0 || Comissao_Valor > 0)
                    {
                        this.grpComissaoFixa.Visibility = Visibility.Visible;
                        this.cbTipoComissao.selectIndexFromStringValue("1");
                        throw new Util.Exceptions.ExceptionFP("Para escolher comissão variável, é necessário zerar os valores da comissão fixa!");
                    }
                    else
                    {
                        grpComissaoVariavel.Visibility = Visibility.Visible;
                        // txtCusto is filled so the variable ranges have a cost to derive their
                        // values from.
                        fillCustoPadraoForComissao();
                    }
                }
                else  // sem comissao
                {
                    // With no commission chosen, fixed values are checked first, then active
                    // variable commissions; the first check that fails sets the combo and stops.
                    decimal Comissao_Perc = App.getDecimalTextBox(this.txtComissao_Perc.DisplayText);
                    decimal Comissao_Valor = App.getDecimalTextBox(this.txtComissao_Valor.DisplayText);
                    if (Comissao_Perc > 0 || Comissao_Valor > 0)
                    {
                        this.grpComissaoFixa.Visibility = Visibility.Visible;
                        this.cbTipoComissao.selectIndexFromStringValue("1");
                        throw new Util.Exceptions.ExceptionFP("Para deixar sem comissão, é necessário zerar os valores da comissão fixa!");
                    }

                    if (selComissao.Where(c => c.Ativo).Count() > 0)
                    {
                        grpComissaoVariavel.Visibility = Visibility.Visible;
                        this.cbTipoComissao.selectIndexFromStringValue("2");
                        throw new Util.Exceptions.ExceptionFP("Para deixar sem comissão, é necessário deletar as comissões variáveis cadastradas para o produto!");
                    }
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void cbTipoComissao_SelectedIndexChanged(object sender, RoutedEventArgs e) => verificaTipoComissao();

        /// <summary>
        /// Derives the range boundary values as (1 + margin/100) × cost, e.g. cost 50 and margin 20
        /// give 60. Nothing happens when the cost is zero, and each value box changes only when its
        /// margin is above zero.
        /// </summary>
        private void calculaMargemComissao()
        {
            decimal Custo = txtCusto.getDecimalValue();
            if(Custo.isNotZero())
            {
                decimal margemIni = this.txtMargemInicial.getDecimalValue();
                decimal valorIni = (1 + (margemIni / 100)) * Custo;
                if (margemIni > 0) this.txtValorInicial.Text = valorIni.ToString();

                decimal margemFin = this.txtMargemFinal.getDecimalValue();
                decimal valorFin = (1 + (margemFin / 100)) * Custo;
                if (margemFin > 0) this.txtValorFinal.Text = valorFin.ToString();
            }
        }

        private void txtMargemInicial_LostFocus(object sender, RoutedEventArgs e) => calculaMargemComissao();
        private void txtMargemFinal_LostFocus(object sender, RoutedEventArgs e) => calculaMargemComissao();
        /// <summary>
        /// Adds or edits a variable commission range keyed by txtIdeComissao. An unparsable Guid is
        /// not an ExceptionFP, so it reaches the MessageBox branch.
        /// </summary>
        private void btnAddComissaoVariavel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Guid id = Guid.Parse(this.txtIdeComissao.Text);

                decimal Custo = App.getDecimalTextBox(this.txtCusto.DisplayText);
                decimal margemIni = App.getDecimalTextBox(this.txtMargemInicial.DisplayText);
                decimal margemFin = App.getDecimalTextBox(this.txtMargemFinal.DisplayText);

                decimal Comissao_Perc = App.getDecimalTextBox(this.txtComissaoVar_Perc.DisplayText);
                decimal Comissao_Valor = App.getDecimalTextBox(this.txtComissaoVar_Valor.DisplayText);

                var cmm = new Produto_Comissao();

                // Only an active entry with this Ide counts as an edit; anything else creates a
                // new entry with a new Guid.
                cmm = selComissao.Where(l => l.Ide.Equals(id) && l.Ativo).FirstOrDefault();
                if (cmm == null)
                {
                    // Boundary values use the same formula as calculaMargemComissao, and negative
                    // commission inputs are stored as 0.
                    cmm = new Produto_Comissao()
                    {
                        Ide = Guid.NewGuid(),
                        Produto__Codigo = obj.Codigo,
                        Produto__Ide = obj.Ide,
                        Margem_Inicial = margemIni,
                        Margem_Final = margemFin,
                        Valor_Inicial = (1 + (margemIni / 100)) * Custo,
                        Valor_Final = (1 + (margemFin / 100)) * Custo,
                        Comissao_Perc = Comissao_Perc > 0 ? Comissao_Perc : 0,
                        Comissao_Valor = Comissao_Valor > 0 ? Comissao_Valor : 0
                    };

                    // Validation runs before Add, so a rejected range never enters selComissao.
                    validAddComissaoVariavel(cmm, Custo);
                    selComissao.Add(cmm);
                }
                else
                {
                    // The previous margins are kept so the edit can be validated against the old
                    // range. The entity is already changed when validation runs, so if it throws,
                    // the previous values are put back.
                    decimal _margemIni = cmm.Margem_Inicial;
                    decimal _margemFin = cmm.Margem_Final;
                    var _valorIni = cmm.Valor_Inicial;
                    var _valorFin = cmm.Valor_Final;
                    var _comissaoPerc = cmm.Comissao_Perc;
                    var _comissaoValor = cmm.Comissao_Valor;
                    cmm.Margem_Inicial = margemIni;
                    cmm.Margem_Final = margemFin;
                    cmm.Valor_Inicial = (1 + (margemIni / 100)) * Custo;
                    cmm.Valor_Final = (1 + (margemFin / 100)) * Custo;
                    cmm.Comissao_Perc = Comissao_Perc > 0 ? Comissao_Perc : 0;
                    cmm.Comissao_Valor = Comissao_Valor > 0 ? Comissao_Valor : 0;
                    try
                    {
                        validEditComissaoVariavel(cmm, Custo, _margemIni, _margemFin);
                    }
                    catch
                    {
                        cmm.Margem_Inicial = _margemIni;
                        cmm.Margem_Final = _margemFin;
                        cmm.Valor_Inicial = _valorIni;
                        cmm.Valor_Final = _valorFin;
                        cmm.Comissao_Perc = _comissaoPerc;
                        cmm.Comissao_Valor = _comissaoValor;
                        // The rethrow keeps the original exception type, so an ExceptionFP still
                        // ends up in bStatus after the old values are restored.
                        throw;
                    }

                }

                // The input fields are cleared and the grid refilled from selComissao only after a
                // successful add or edit.
                limpaCamposComissaoVariavel();
                fillGridComissao();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

    }
}
