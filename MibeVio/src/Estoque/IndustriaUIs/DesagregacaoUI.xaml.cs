/*
 * Edits a single stock disaggregation record (a Producao saved with Tipo DESAGREGACAO): the user
 * picks a product marked Desagregado, its composition fills the lists of final products and
 * losses, three operations are chosen, and the record is saved, posted into stock movements,
 * printed or used to open those movements. selObject holds the state every handler reads and
 * writes, and several paths replace it outright. Entering a product code leads through
 * selecionaProdutoPorCodigo and carregaComposicao to fillForm. Any change to the item lists ends
 * in atualizaTelaAposAlterarInsumos, which rebinds the grids, the total and the costs. blnAlterado
 * records in-memory list changes not yet saved and blocks the cost buttons until a save clears it,
 * while handlers write their exceptions to the bStatus bar instead of raising them.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using MibeVio.Comercial;
using MibeVio.Configuracoes.OperacaoUIs;
using MibeVio.Estoque.EntradaUIs;
using Util.Extensions;
using Entity;
using Entity.Configs;
using Entity.Parameter;
using BLL;
using BLL.Configs;
using Util.Exceptions;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MibeVio.Estoque.IndustriaUIs
{
    public partial class DesagregacaoUI : ThemedWindow
    {
        /// <summary>
        /// Parent list view; BiFechar_ItemClick asks it to refresh its grid after this window
        /// closes.
        /// </summary>
        private DesagregacaoView formPai;
        /// <summary>
        /// Replaced in initializeWindow by DesagregacaoConfigBLL.get(); it supplies the default
        /// operation codes used by setOperacoes and the client and supplier codes passed when
        /// posting.
        /// </summary>
        private DesagregacaoConfig configTela = new DesagregacaoConfig();
        /// <summary>
        /// The record being edited. clearForm and the product-code LostFocus handler replace the
        /// whole instance, so no reference to it should be kept across calls.
        /// </summary>
        public Producao selObject;
        /// <summary>
        /// Composition of the selected product. Its QtdeEstimada is the quantity shown for an
        /// unsaved record, and an empty Produto__Codigo means the product has no composition.
        /// </summary>
        public ProdutoComposicao selComposicao;
        /// <summary>
        /// Product staged in the final-product entry row until addInsumo adds it to selObject;
        /// clearInsumo resets it to an empty Produto.
        /// </summary>
        private Produto selInsumo;
        /// <summary>
        /// Set to true when the item lists change in memory and set to false only by a successful
        /// saveForm; both cost-writing buttons refuse to run while it is true.
        /// </summary>
        private bool blnAlterado = false;
        /// <summary>
        /// Product staged in the loss entry row until addInsumoPerda adds it.
        /// </summary>
        private Produto selInsumoPerda;
        /// <summary>
        /// Starts as an empty Operacao so the fill methods can read Codigo and Nome before
        /// setOperacoes replaces it.
        /// </summary>
        private Operacao selOperacaoDesagregacao = new Operacao();
        private Operacao selOperacaoProdutoFinal = new Operacao();
        private Operacao selOperacaoPerda = new Operacao();
        /// <summary>
        /// One search parameter object is shared by every product search, so each search
        /// reconfigures it before opening the dialog.
        /// </summary>
        SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter(false, false, false, false);

        #region Construtores
        /// <summary>
        /// Builds an empty record for a new disaggregation. The date is set to today after
        /// initializeWindow because fillForm writes the date only when the record already has one.
        /// </summary>
        public DesagregacaoUI(DesagregacaoView pai)
        {
            selObject = new Producao();
            selComposicao = new ProdutoComposicao();
            formPai = pai;
            initializeWindow();

            txtDataDesagregacao.EditValue = DateTime.Now.Date;
            txtCodProduto.Focus();
        }

        /// <summary>
        /// Opens an existing record. selObject is assigned before initializeWindow because
        /// setOperacoes and fillForm both read it, and the composition is loaded for the record's
        /// product.
        /// </summary>
        public DesagregacaoUI(Producao o, DesagregacaoView pai)
        {
            selObject = o;
            selComposicao = ProdutoComposicaoBLL.getLightByProduto(o.Produto);
            selObject.Produto = selObject.Produto;
            formPai = pai;

            initializeWindow();
        }

        /// <summary>
        /// The license, serial and permission checks and the access log run before
        /// InitializeComponent. configTela must load before setOperacoes, which reads its default
        /// codes, and the controls must exist before fillForm writes to them.
        /// </summary>
        private void initializeWindow()
        {
            App.valCurrentUserActive(Keys.TIPO_SERIAL.LICENCA);
            KeysBLL.validSerial(Keys.TIPO.ALL);
            CommonBLL.valPermissao(Tela.Desagregacao, Tipo.SAIDA);
            LogBLL.save(Tipo.SAIDA, Tela.Desagregacao.logAcessou(), Tela.Desagregacao);
            InitializeComponent();
            configTela = DesagregacaoConfigBLL.get();
            setOperacoes();
            fillForm();

            // A class handler applies to every TextEdit instance, not only to those in this
            // window. On focus, all the text is selected, and BeginInvoke defers SelectAll until
            // after the focus change has been processed.
            EventManager.RegisterClassHandler(typeof(TextEdit), TextEdit.GotFocusEvent, new RoutedEventHandler((s, e) =>
            {
                TextEdit te = (TextEdit)s;
                te.Dispatcher.BeginInvoke(new SimpleDelegate(te.SelectAll));
            }));
        }

        private void setOperacoes()
        {
            // Each of the three operations is chosen in the same order: first the operation
            // already stored on the record's movement, then the configured default loaded through
            // OperacaoBLL, then an empty Operacao. For example, a new record has code 0 on every
            // movement, so a configured default of 5 loads operation 5.
            selOperacaoDesagregacao = (selObject.MovimentoDesagregado.Operacao.Codigo.isNotZero()) ?
                                            selObject.MovimentoDesagregado.Operacao :
                                            (configTela.OperacaoPadraoDesagregacao.isNotZero()) ? OperacaoBLL.get(configTela.OperacaoPadraoDesagregacao) : new Operacao();

            selOperacaoProdutoFinal = (selObject.MovimentoSubprodutos.Operacao.Codigo.isNotZero()) ?
                                            selObject.MovimentoSubprodutos.Operacao :
                                            (configTela.OperacaoPadraoProdutoFinal.isNotZero()) ? OperacaoBLL.get(configTela.OperacaoPadraoProdutoFinal) : new Operacao();

            selOperacaoPerda = (selObject.MovimentoPerda.Operacao.Codigo.isNotZero()) ?
                                            selObject.MovimentoPerda.Operacao :
                                            (configTela.OperacaoPadraoPerdas.isNotZero()) ? OperacaoBLL.get(configTela.OperacaoPadraoPerdas) : new Operacao();
        }
        #endregion Construtores

        #region Metodos
        /// <summary>
        /// Resets the record, the staged products and the header fields. The selected operations
        /// and selComposicao are kept for the next record. The final atualizaTelaAposAlterarInsumos
        /// call rebinds the grids and recomputes the total and the costs from the empty record,
        /// which blanks them.
        /// </summary>
        private void clearForm()
        {
            selObject = new Producao();
            selObject.Produto = new Produto();
            selInsumo = new Produto();
            selInsumoPerda = new Produto();
            fillProduto();
            fillInsumo();
            fillInsumoPerda();

            this.txtQtdeDesagregacao.EditValue = 0.toDecimal();
            this.txtOrdem.EditValue = string.Empty;
            this.txtDataDesagregacao.EditValue = DateTime.Now.Date;
            this.chkEfetivado.IsChecked = false;

            this.txtCodInsumo.EditValue = this.txtQtdeInsumo.EditValue = string.Empty;
            this.txtCodInsumoPerda.EditValue = this.txtQtdeInsumoPerda.EditValue = string.Empty;
            // Reports depend on a saved record, and the new record has none.
            this.grpRelatorios.IsVisible = false;

            // configTxtOperacoes then enables or disables the operation fields according to the
            // new record's Efetivado value.
            this.lblSeqDesagregacao.EditValue = this.lblSeqProdutoFinal.EditValue = this.lblSeqPerdas.EditValue = string.Empty;
            configTxtOperacoes();
            atualizaTelaAposAlterarInsumos();
        }

        private void efetivaForm()
        {
            try
            {
                // The previous flag is kept so that a failed save leaves blnAlterado as it was,
                // instead of marking an untouched record as altered.
                bool alteradoAntes = blnAlterado;
                // The flag is forced to true so the check after saveForm can tell success from
                // failure.
                blnAlterado = true;
                saveForm();
                // Posting always saves first, so the stock movements are built from the current
                // screen values. saveForm catches its own exceptions and only clears blnAlterado
                // when the save succeeds, so a failed save stops posting here.
                if (blnAlterado) { blnAlterado = alteradoAntes; return; }
                // The posting receives the three selected operations plus the client and supplier
                // loaded from the configured codes. Because selObject is passed by ref, the BLL
                // can hand back the posted record, and fillSequencias then shows its movement
                // sequences and locks the operation fields.
                ProducaoBLL.efetivarDesagregacao(ref selObject, selOperacaoDesagregacao, selOperacaoProdutoFinal, selOperacaoPerda, Cli_ForBLL.get(configTela.Cliente), Cli_ForBLL.get(configTela.Fornecedor));
                fillSequencias();
                this.grpRelatorios.IsVisible = true;
                this.chkEfetivado.IsChecked = true;
                this.bStatus.Content = "Desagregação efetivada com sucesso!";
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// isValidForPrint is expected to throw when the record cannot be printed; the report
        /// window opens without blocking this one.
        /// </summary>
        private void callImprimir()
        {
            try
            {
                ProducaoBLL.isValidForPrint(selObject);
                Industria_RelUI_Result wndRelatorio = new Industria_RelUI_Result(selObject);
                wndRelatorio.Show();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Copies the header fields from the screen into selObject; the item lists are already held
        /// in it. Tipo is always set to DESAGREGACAO. After the transaction, fillForm redraws the
        /// screen from the saved record. Exceptions are only shown, never rethrown, so efetivaForm
        /// learns the outcome from blnAlterado.
        /// </summary>
        private void saveForm()
        {
            try
            {
                this.selObject.Qtde = this.txtQtdeDesagregacao.getDecimalValue();
                this.selObject.Ordem = this.txtOrdem.DisplayText;
                this.selObject.DataProducao = txtDataDesagregacao.getDateTimeValue();
                this.selObject.Tipo = Producao.TIPO.DESAGREGACAO.toInt();
                ProducaoBLL.saveTransaction(selObject);
                this.blnAlterado = false;

                this.fillForm();
                this.bStatus.Content = "Gravado com sucesso!";
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillCustoTotal()
        {
            // Uses the quantity typed in the field rather than selObject.Qtde, so the cost follows
            // values that have not been saved yet.
            this.txtCusto.EditValue = ProducaoBLL.calcCustoTotalDesagregacao(selObject.Produto, this.txtQtdeDesagregacao.getDecimalValue());
        }

        /// <summary>
        /// The cost is read back from txtCusto, so a cost typed by hand (see TxtCusto_KeyUp) flows
        /// into the final products. Every active item receives the whole total in
        /// Desagregacao__Custo rather than a share of it, and the grids are rebound afterwards so
        /// the new values appear.
        /// </summary>
        private void fillCustoProdutosFinais()
        {
            decimal custoTotal = this.txtCusto.getDecimalValue();

            this.txtCustoProdutoFinal.EditValue = ProducaoBLL.calcCustoProdutosFinais(selObject, custoTotal);

            foreach (var item in selObject.ItensAtivos)
            {
                item.Desagregacao__Custo = custoTotal;
            }

            fillListInsumos();
        }

        private void fillForm()
        {
            // An unsaved record (empty Ide) shows the composition's estimated quantity, and a
            // saved one shows its stored Qtde. The quantity is written first because fillCustos,
            // reached through atualizaTelaAposAlterarInsumos, reads it back from this field.
            this.txtQtdeDesagregacao.EditValue = selObject.Ide.isEmpty() ? selComposicao.QtdeEstimada : selObject.Qtde;
            this.txtOrdem.EditValue = selObject.Ordem;
            fillOperacoes();
            fillProduto();
            atualizaTelaAposAlterarInsumos();
            // A record without a real date keeps the date already on screen, which is today's date
            // set by the constructor or by clearForm.
            if (selObject.DataProducao.Date.isNotDefaultDate()) this.txtDataDesagregacao.EditValue = selObject.DataProducao.Date;
            this.txtCusto.Mask = selObject.Produto.getMaskValor;
            
            this.txtOrdem.EditValue = selObject.Ordem;
            this.chkEfetivado.IsChecked = selObject.Efetivado;
            // Reports are offered only once the record has been saved.
            this.grpRelatorios.IsVisible = selObject.Ide.isNotEmpty();
            fillSequencias();
        }

        /// <summary>
        /// A movement's sequence is shown only when that movement exists (non-empty Ide); otherwise
        /// the field is blank. The method ends by locking or unlocking the operation fields.
        /// </summary>
        private void fillSequencias()
        {
            this.lblSeqDesagregacao.EditValue = (selObject.MovimentoDesagregado.Ide.isNotEmpty()) ? selObject.MovimentoDesagregado.Sequencia.ToString() : string.Empty;
            this.lblSeqProdutoFinal.EditValue = (selObject.MovimentoSubprodutos.Ide.isNotEmpty()) ? selObject.MovimentoSubprodutos.Sequencia.ToString() : string.Empty;
            this.lblSeqPerdas.EditValue = (selObject.MovimentoPerda.Ide.isNotEmpty()) ? selObject.MovimentoPerda.Sequencia.ToString() : string.Empty;
            configTxtOperacoes();
        }

        private void configTxtOperacoes()
        {
            // Operations can no longer change once the record is posted.
            this.txtOperacaoDesagregacao.IsEnabled = this.txtOperacaoProdutoFinal.IsEnabled = this.txtOperacaoPerdas.IsEnabled = !selObject.Efetivado;
        }

        private void fillCustos()
        {
            fillCustoTotal();
            fillCustoProdutosFinais();
        }

        /// <summary>
        /// verificaComposicaoExistente throws when there is no composition, leaving the product
        /// cleared. Otherwise the items are regenerated from the composition, replacing any items
        /// the record already had, and fillForm redraws the screen.
        /// </summary>
        private void carregaComposicao()
        {
            selComposicao = ProdutoComposicaoBLL.getLightByProduto(selObject.Produto);
            verificaComposicaoExistente();

            selObject.ProducaoProduto = ProducaoProduto.geraListaByListComposicaoInsumo(selComposicao);
            fillForm();
        }

        /// <summary>
        /// An empty code clears the whole form. A code with no product, or a product not marked
        /// Desagregado, also clears the form and then throws, and the caller shows the message in
        /// bStatus.
        /// </summary>
        private void selecionaProdutoPorCodigo()
        {
            if (txtCodProduto.DisplayText.isNotEmpty())
            {
                selObject.Produto = ProdutoBLL.getAllCodigoForMovimento(txtCodProduto.DisplayText);

                if (selObject.Produto.Codigo.isEmpty())
                {
                    clearForm();
                    throw new ExceptionFP("Selecione um produto para desagregação");
                }

                if (!selObject.Produto.Desagregado)
                {
                    clearForm();
                    throw new ExceptionFP("O produto selecionado não está marcado para desagregação");
                }

                carregaComposicao();
            }
            else
            {
                clearForm();
            }
        }

        /// <summary>
        /// Clears only the product and its composition; the header fields and the operations stay
        /// as they are.
        /// </summary>
        private void clearProduto()
        {
            selObject.Produto = new Produto();
            selComposicao = new ProdutoComposicao();
            fillProduto();
            atualizaTelaAposAlterarInsumos();
        }

        private void txtCodProduto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The Down key opens the product search, starting from the current code field.
                if (e.Key.Equals(Key.Down)) callSearchComposicao();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCodProduto_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Leaving the product field with the same code keeps the current record; a
                // different code starts a brand-new record.
                if (Equals(this.txtCodProduto.DisplayText, this.selObject.Produto.getCodigo_PadraoFilial)) return;
                this.selObject = new Producao();
                selecionaProdutoPorCodigo();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCodProduto_KeyDown(object sender, KeyEventArgs e)
        {
            // Unlike LostFocus, Return looks the code up without first creating a new Producao, so
            // the current record's Ide is kept while carregaComposicao replaces its items.
            if (e.Key.Equals(Key.Return))
            {
                try
                {
                    selecionaProdutoPorCodigo();
                }
                catch (Exception ex)
                {
                    this.bStatus.Content = ex.getExceptionMessage();
                }
            }
        }

        /// <summary>
        /// A product created in the registration dialog is accepted only if it is marked
        /// Desagregado; otherwise the product is reset and the error is shown.
        /// </summary>
        private void newProduto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ProdutoUI wnd = new ProdutoUI())
                {
                    if (wnd.ShowDialog().Value)
                    {
                        selObject.Produto = wnd.obj;

                        if (!selObject.Produto.Desagregado)
                        {
                            selObject.Produto = new Produto();
                            throw new ExceptionFP("O produto selecionado não está marcado para desagregação");
                        }

                        fillProduto();
                    }
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillProduto()
        {
            // The quantity mask follows the selected product's own mask.
            this.txtCodProduto.EditValue = this.selObject.Produto.getCodigo_PadraoFilial;
            this.lblProduto__Nome.Label = this.selObject.Produto.getNome;
            this.txtQtdeDesagregacao.Mask = this.selObject.Produto.getMaskQtde;
        }

        /// <summary>
        /// The search is limited to disaggregable products. selObject.Produto is replaced only when
        /// the dialog is confirmed, and callSearchComposicao relies on this.
        /// </summary>
        private void callSearchProduto(string start_filtro)
        {
            this.bStatus.Content = string.Empty;

            superBuscaProdutoParameter.configBuscaDesagregado();
            using (ProdutoSearchUI wnd = new ProdutoSearchUI(start_filtro, superBuscaProdutoParameter))
            {
                if (wnd.ShowDialog().Value)
                {
                    this.selObject.Produto = wnd.selectedObject;
                    this.fillProduto();
                }
            }
        }

        private void verificaComposicaoExistente()
        {
            // A composition without a product code counts as missing.
            if (selComposicao.Produto__Codigo.isEmpty())
            {
                this.clearProduto();
                throw new ExceptionFP("Não há composição para o produto selecionado. Vá até a tela de composições e efetue o cadastro");
            }
        }

        private void searchProduto_Click(object sender, RoutedEventArgs e)
        {
            callSearchComposicao();
        }
        
        /// <summary>
        /// Comparing references tells whether the dialog replaced the product. A cancelled dialog
        /// leaves the same instance, so the composition is not reloaded, and a product with an
        /// empty code is also skipped.
        /// </summary>
        private void callSearchComposicao()
        {
            this.bStatus.Content = string.Empty;
            try
            {
                Produto produtoAnterior = this.selObject.Produto;
                this.callSearchProduto(this.txtCodProduto.Text);

                if (!ReferenceEquals(this.selObject.Produto, produtoAnterior) && this.selObject.Produto.Codigo.isNotEmpty()) carregaComposicao();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void callSearchInsumo(string start_filtro)
        {
            this.bStatus.Content = string.Empty;

            // Final products use a search filter that differs from the one used for the product
            // being disaggregated.
            superBuscaProdutoParameter.configBuscaComInsumoSemFabricadoDesagregado();
            using (ProdutoSearchUI wnd = new ProdutoSearchUI(start_filtro, superBuscaProdutoParameter))
            {
                if (wnd.ShowDialog().Value)
                {
                    this.selInsumo = wnd.selectedObject;
                    this.fillInsumo();
                }
            }
        }

        private void selecionaInsumoPorCodigo()
        {
            if (txtCodInsumo.DisplayText.isNotEmpty())
            {
                this.selInsumo = ProdutoBLL.getAllCodigoForMovimento(txtCodInsumo.DisplayText);
                // Unlike the product lookup, which tests Codigo, this lookup tests Ide to decide
                // that nothing was found.
                if (selInsumo.Ide.isEmpty())
                {
                    clearInsumo();
                    throw new ExceptionFP("Selecione um produto para insumo");
                }
                this.fillInsumo();
            }
            else
            {
                clearInsumo();
            }
        }

        /// <summary>
        /// Whenever the staged product changes, both quantity fields take its mask and reset to
        /// zero.
        /// </summary>
        private void fillInsumo()
        {
            this.txtCodInsumo.EditValue = this.selInsumo.getCodigo_PadraoFilial;
            this.lblInsumo__Nome.Label = this.selInsumo.getNome;

            this.txtQtdeInsumo.Mask = this.txtQtdeCalculadaInsumo.Mask = selInsumo.getMaskQtde;
            this.txtQtdeInsumo.EditValue = this.txtQtdeCalculadaInsumo.EditValue = 0.toDecimal();
        }

        /// <summary>
        /// Each grid gets a new list sorted by Linha, so changes to selObject's lists appear only
        /// after this method runs again.
        /// </summary>
        private void fillListInsumos()
        {
            this.gridInsumos.ItemsSource = selObject.InsumoOnly
                                           .OrderBy(i => i.Linha).ToList();

            this.gridInsumosPerda.ItemsSource = selObject.PerdaOnly
                                                .OrderBy(i => i.Linha).ToList();
        }

        /// <summary>
        /// The order matters: lists, then total, then costs. fillCustoProdutosFinais rebinds the
        /// lists once more after writing the cost into every item.
        /// </summary>
        private void atualizaTelaAposAlterarInsumos()
        {
            fillListInsumos();
            fillTotalPercentual();
            fillCustos();
        }

        private void txtCodInsumo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down)) callSearchInsumo(this.txtCodInsumo.DisplayText);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCodInsumo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                selecionaInsumoPorCodigo();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCodInsumo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                try
                {
                    selecionaInsumoPorCodigo();
                }
                catch (Exception ex)
                {
                    this.bStatus.Content = ex.getExceptionMessage();
                }
            }
        }

        private void searchInsumo_Click(object sender, RoutedEventArgs e)
        {
            callSearchInsumo(this.txtCodInsumo.DisplayText);
        }

        private void searchInsumoPerda_Click(object sender, RoutedEventArgs e)
        {
            callSearchPerda(this.txtCodInsumoPerda.DisplayText);
        }

        /// <summary>
        /// Refuses to run while there are unsaved list changes. The BLL receives selObject by ref
        /// together with the screen cost and quantity, and the screen is refreshed afterwards.
        /// </summary>
        private void BtnGravarCustoProdutoFinal_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnAlterado) throw new Exception("Desagregação teve alterações, grave antes de prosseguir");

                ProducaoBLL.gravarCustoProdutoFinal(ref selObject, this.txtCusto.getDecimalValue(), this.txtQtdeDesagregacao.getDecimalValue());
                atualizaTelaAposAlterarInsumos();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void newInsumo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ProdutoUI wnd = new ProdutoUI())
                {
                    if (wnd.ShowDialog().Value)
                    {
                        selInsumo = wnd.obj;
                        fillInsumo();
                    }
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The BLL validates the staged product and quantities and adds the item. If it throws,
        /// blnAlterado and the staged entry stay unchanged. On success, the entry row is cleared
        /// and focus returns to it for the next item.
        /// </summary>
        private void addInsumo()
        {
            try
            {
                ProducaoBLL.addInsumo(selObject, selObject.Produto, selInsumo, txtQtdeDesagregacao.getDecimalValue(), txtQtdeInsumo.getDecimalValue());

                blnAlterado = true;
                atualizaTelaAposAlterarInsumos();
                clearInsumo();
                txtCodInsumo.Focus();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillTotalPercentual()
        {
            // Sums Qtde over all active items, final products and losses together, formatted with
            // two decimals; for example, items of 60 and 40 show 100.00.
            this.lblTotalPercentual.Label = selObject.ItensAtivos.Sum(i => i.Qtde).ToString("n2");
        }

        private void callRemoveInsumo()
        {
            try
            {
                // Any exception from this check stops the removal before the confirmation dialog
                // opens.
                ProducaoBLL.isEfetivado(selObject);

                using (Popup_Remove wnd = new Popup_Remove())
                {
                    if (wnd.ShowDialog().Value)
                    {
                        // The dialog returns a line number, and the item is removed by its Linha.
                        this.selObject.RemoveInsumo(wnd.Linha);
                        blnAlterado = true;
                        atualizaTelaAposAlterarInsumos();
                        txtCodInsumo.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The status bar is cleared here, but selecionaInsumoPorCodigo throws after calling this,
        /// so its error message still shows.
        /// </summary>
        private void clearInsumo()
        {
            selInsumo = new Produto();
            fillInsumo();
            this.bStatus.Content = string.Empty;
        }

        private void callSearchPerda(string start_filtro)
        {
            this.bStatus.Content = string.Empty;

            // Losses use the same search filter as final products.
            superBuscaProdutoParameter.configBuscaComInsumoSemFabricadoDesagregado();
            using (ProdutoSearchUI wnd = new ProdutoSearchUI(start_filtro, superBuscaProdutoParameter))
            {
                if (wnd.ShowDialog().Value)
                {
                    this.selInsumoPerda = wnd.selectedObject;
                    this.fillInsumoPerda();
                }
            }
        }

        /// <summary>
        /// Same lookup rules as selecionaInsumoPorCodigo, applied to the loss entry row.
        /// </summary>
        private void selecionaPerdaPorCodigo()
        {
            if (txtCodInsumoPerda.DisplayText.isNotEmpty())
            {
                this.selInsumoPerda = ProdutoBLL.getAllCodigoForMovimento(txtCodInsumoPerda.DisplayText);
                if (selInsumoPerda.Ide.isEmpty())
                {
                    clearInsumoPerda();
                    throw new ExceptionFP("Selecione um produto para insumo");
                }
                this.fillInsumoPerda();
            }
            else
            {
                clearInsumoPerda();
            }
        }

        private void fillInsumoPerda()
        {
            this.txtCodInsumoPerda.EditValue = this.selInsumoPerda.getCodigo_PadraoFilial;
            this.lblInsumoPerda__Nome.Label = this.selInsumoPerda.getNome;

            this.txtQtdeInsumoPerda.Mask = this.txtQtdeCalculadaPerda.Mask = selInsumoPerda.getMaskQtde;
            this.txtQtdeInsumoPerda.EditValue = this.txtQtdeCalculadaPerda.EditValue = 0.toDecimal();
        }

        private void txtCodPerda_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down)) callSearchPerda(this.txtCodInsumoPerda.DisplayText);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCodPerda_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                selecionaPerdaPorCodigo();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCodInsumoPerda_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                try
                {
                    selecionaPerdaPorCodigo();
                }
                catch (Exception ex)
                {
                    this.bStatus.Content = ex.getExceptionMessage();
                }
            }
        }

        private void addInsumoPerda()
        {
            try
            {
                ProducaoBLL.addInsumoPerda(selObject, selObject.Produto, selInsumoPerda, txtQtdeDesagregacao.getDecimalValue(), txtQtdeInsumoPerda.getDecimalValue());

                blnAlterado = true;
                atualizaTelaAposAlterarInsumos();
                clearInsumoPerda();
                txtCodInsumoPerda.Focus();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void callRemoveInsumoPerda()
        {
            try
            {
                // Posted records cannot lose items; this check reads Efetivado directly.
                if (selObject.Efetivado) throw new ExceptionFP("A fabricação não pode ser alterada pois já foi efetivada");

                using (Popup_Remove wnd = new Popup_Remove())
                {
                    if (wnd.ShowDialog().Value)
                    {
                        this.selObject.RemovePerda(wnd.Linha);
                        blnAlterado = true;
                        atualizaTelaAposAlterarInsumos();
                        txtCodInsumoPerda.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void clearInsumoPerda()
        {
            selInsumoPerda = new Produto();
            fillInsumoPerda();
            this.bStatus.Content = string.Empty;
        }

        /*Desagregacao Perda*/
        private void TxtQtdeCalculadaPerda_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                setPercPerda();
                if (e.Key.Equals(Key.Return)) addInsumoPerda();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void TxtQtdeInsumoPerda_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                setCalculatedQtdePerda();
                if (e.Key.Equals(Key.Return)) addInsumoPerda();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Derives the first loss field from the calculated quantity, relative to the disaggregated
        /// quantity; setCalculatedQtdePerda computes in the opposite direction.
        /// </summary>
        private void setPercPerda()
        {
            this.txtQtdeInsumoPerda.EditValue = this.txtQtdeDesagregacao.getDecimalValue().getPercentual_Do_Valor(this.txtQtdeCalculadaPerda.getDecimalValue());
        }

        private void setCalculatedQtdePerda()
        {
            // The staged product's Qtde_Decimal is passed together with MidpointRounding.ToEven,
            // so a tie goes to the even neighbour; for example, 0.125 at two places becomes 0.12.
            this.txtQtdeCalculadaPerda.EditValue = this.txtQtdeDesagregacao.getDecimalValue().calcValorDesconto(this.txtQtdeInsumoPerda.getDecimalValue(), selInsumoPerda.Qtde_Decimal, MidpointRounding.ToEven);
        }

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Each shortcut acts only while its ribbon item is visible, so hiding an item also
                // disables its key.
                if (e.Key.Equals(Key.F3) && this.biSalvar.IsVisible)
                {
                    this.saveForm();
                }
                else if (e.Key.Equals(Key.F4) && this.grpRelatorios.IsVisible)
                {
                    this.callImprimir();
                }
                else if (e.Key.Equals(Key.F5) && this.biNovo.IsVisible)
                {
                    clearForm();
                }
                else if (e.Key.Equals(Key.F8) && this.biEfetivar.IsVisible)
                {
                    this.efetivaForm();
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void openTelaSaidas(Movimento o)
        {
            try
            {
                // An empty Ide means MovimentoBLL found no movement for this record.
                if (o.Ide.isEmpty()) throw new ExceptionFP("Não foi possível identificar o movimento relacionado");

                SaidaUI wnd = new SaidaUI(o);
                wnd.Show();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Final products are opened in the entry screen, while the disaggregated and loss
        /// movements are opened in the output screen.
        /// </summary>
        private void openTelaEntradas(Movimento o)
        {
            try
            {
                if (o.Ide.isEmpty()) throw new ExceptionFP("Não foi possível identificar o movimento relacionado");

                EntradaUI wnd = new EntradaUI(o);
                wnd.Show();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion Metodos

        #region Eventos
        private void BiNovo_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.clearForm();
        }

        private void biEfetivar_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.efetivaForm();
        }

        private void BiImprimir_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callImprimir();
        }

        private void BiSalvar_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.saveForm();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            addInsumo();
        }

        private void btnOKInsumoPerda_Click(object sender, RoutedEventArgs e)
        {
            addInsumoPerda();
        }

        private void btnRemoveInsumo_Click(object sender, RoutedEventArgs e)
        {
            callRemoveInsumo();
        }

        private void btnRemoveInsumoPerda_Click(object sender, RoutedEventArgs e)
        {
            callRemoveInsumoPerda();
        }

        /// <summary>
        /// Requires a saved record, as BtnGravarCustoProdutoFinal_Click does, and writes the screen
        /// cost and quantity through the BLL.
        /// </summary>
        private void btnGravarCusto_Click(object sender, RoutedEventArgs e)
        {
            this.bStatus.Content = string.Empty;
            try
            {
                if (blnAlterado) throw new Exception("Desagregação teve alterações, grave antes de prosseguir");
                ProducaoBLL.gravarCustoDesagregacao(ref selObject, this.txtCusto.getDecimalValue(), this.txtQtdeDesagregacao.getDecimalValue());
                this.bStatus.Content = "Atualizado preço de custo com sucesso!";
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void BiFechar_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The parent grid is refreshed after closing; closing with Escape
            // (DXRibbonWindow_KeyDown) skips this refresh.
            this.Close();
            formPai.updateGrid();
        }

        private void BtnSearchSeqDesagregacao_Click(object sender, RoutedEventArgs e)
        {
            this.openTelaSaidas(MovimentoBLL.get(this.selObject.MovimentoDesagregado.Ide));
        }

        private void BtnSearchSeqProdutoFinal_Click(object sender, RoutedEventArgs e)
        {
            this.openTelaEntradas(MovimentoBLL.get(this.selObject.MovimentoSubprodutos.Ide));
        }

        private void BtnSearchSeqPerdas_Click(object sender, RoutedEventArgs e)
        {
            this.openTelaSaidas(MovimentoBLL.get(this.selObject.MovimentoPerda.Ide));
        }

        private void biConfigurar_ItemClick(object sender, ItemClickEventArgs e)
        {
            // configTela is loaded only in initializeWindow, so settings changed in this dialog
            // are not reapplied to this window.
            try
            {
                DesagregacaoUI_Config wnd = new DesagregacaoUI_Config();
                wnd.ShowDialog();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion Eventos

        #region Operacoes
        /// <summary>
        /// Shows the three selected operations in their fields.
        /// </summary>
        private void fillOperacoes()
        {
            fillOperacaoDesagregacao();
            fillOperacaoProdutoFinal();
            fillOperacaoPerdas();
        }

        private void fillOperacaoDesagregacao()
        {
            // A code of zero is shown as a blank field.
            this.txtOperacaoDesagregacao.EditValue = (selOperacaoDesagregacao.Codigo.isNotZero()) ? selOperacaoDesagregacao.Codigo.ToString() : string.Empty;
            this.lblOperacaoDesagregacao__Nome.Label = selOperacaoDesagregacao.Nome;
        }

        private void fillOperacaoProdutoFinal()
        {
            this.txtOperacaoProdutoFinal.EditValue = (selOperacaoProdutoFinal.Codigo.isNotZero()) ? selOperacaoProdutoFinal.Codigo.ToString() : string.Empty;
            this.lblOperacaoProdutoFinal__Nome.Label = selOperacaoProdutoFinal.Nome;
        }

        private void fillOperacaoPerdas()
        {
            this.txtOperacaoPerdas.EditValue = (selOperacaoPerda.Codigo.isNotZero()) ? selOperacaoPerda.Codigo.ToString() : string.Empty;
            this.lblOperacaoPerdas__Nome.Label = selOperacaoPerda.Nome;
        }

        private void callSearchOperacaoDesagregacao(string start_filtro)
        {
            // The disaggregation and loss searches list output operations, while the final-product
            // search lists entry operations.
            using (OperacaoSearchUI wnd = new OperacaoSearchUI(start_filtro, Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription()))
            {
                if (wnd.ShowDialog().Value)
                {
                    this.selOperacaoDesagregacao = wnd.selectedObject;
                    this.fillOperacaoDesagregacao();
                }
            }
        }

        private void callSearchOperacaoProdutoFinal(string start_filtro)
        {
            using (OperacaoSearchUI wnd = new OperacaoSearchUI(start_filtro, Operacao.ENTRADA_SAIDA.ENTRADA.toStringDescription()))
            {
                if (wnd.ShowDialog().Value)
                {
                    this.selOperacaoProdutoFinal = wnd.selectedObject;
                    this.fillOperacaoProdutoFinal();
                }
            }
        }

        private void callSearchOperacaoPerda(string start_filtro)
        {
            using (OperacaoSearchUI wnd = new OperacaoSearchUI(start_filtro, Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription()))
            {
                if (wnd.ShowDialog().Value)
                {
                    this.selOperacaoPerda = wnd.selectedObject;
                    this.fillOperacaoPerdas();
                }
            }
        }

        private void TxtOperacaoDesagregacao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                int codigo;
                // An empty or non-numeric code, such as "12a", fails TryParse and leaves an empty
                // Operacao. A numeric code is looked up only among output operations.
                this.selOperacaoDesagregacao = (txtOperacaoDesagregacao.DisplayText.isNotEmpty() && int.TryParse(txtOperacaoDesagregacao.DisplayText, out codigo)) ? OperacaoBLL.get(codigo, Operacao.ENTRADA_SAIDA.SAIDA) : new Operacao();
                fillOperacaoDesagregacao();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void TxtOperacaoProdutoFinal_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                int codigo;
                // Final-product operations are looked up among entry operations.
                this.selOperacaoProdutoFinal = (txtOperacaoProdutoFinal.DisplayText.isNotEmpty() && int.TryParse(txtOperacaoProdutoFinal.DisplayText, out codigo)) ? OperacaoBLL.get(codigo, Operacao.ENTRADA_SAIDA.ENTRADA) : new Operacao();
                fillOperacaoProdutoFinal();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void TxtOperacaoPerdas_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                int codigo;
                this.selOperacaoPerda = (txtOperacaoPerdas.DisplayText.isNotEmpty() && int.TryParse(txtOperacaoPerdas.DisplayText, out codigo)) ? OperacaoBLL.get(codigo, Operacao.ENTRADA_SAIDA.SAIDA) : new Operacao();
                fillOperacaoPerdas();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void TxtOperacaoDesagregacao_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down)) callSearchOperacaoDesagregacao(this.txtOperacaoDesagregacao.DisplayText);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void TxtOperacaoProdutoFinal_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down)) callSearchOperacaoProdutoFinal(this.txtOperacaoProdutoFinal.DisplayText);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void TxtOperacaoPerdas_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down)) callSearchOperacaoPerda(this.txtOperacaoPerdas.Text);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void SearchOperacaoDesagregacao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchOperacaoDesagregacao(this.txtOperacaoDesagregacao.DisplayText);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void SearchOperacaoProdutoFinal_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchOperacaoProdutoFinal(this.txtOperacaoProdutoFinal.DisplayText);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void SearchOperacaoPerdas_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchOperacaoPerda(this.txtOperacaoPerdas.DisplayText);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion Operacoes

        /*Desagregaçao Produto Final*/
        private void setPercProdutoFinal()
        {
            // Mirror of setPercPerda for the final-product entry row.
            this.txtQtdeInsumo.EditValue = this.txtQtdeDesagregacao.getDecimalValue().getPercentual_Do_Valor(this.txtQtdeCalculadaInsumo.getDecimalValue());
        }

        private void setCalculatedQtdeProdutoFinal()
        {
            // Mirror of setCalculatedQtdePerda, using the staged final product's Qtde_Decimal.
            this.txtQtdeCalculadaInsumo.EditValue = this.txtQtdeDesagregacao.getDecimalValue().calcValorDesconto(this.txtQtdeInsumo.getDecimalValue(), selInsumo.Qtde_Decimal, MidpointRounding.ToEven);
        }

        private void TxtCusto_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // A cost typed by hand flows to the final products without recomputing the total
                // from the product.
                fillCustoProdutosFinais();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void TxtQtdeDesagregacao_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // The new quantity goes into the record first so
                // updateDesagregacaoQtdeNosProdutosFinais and the cost recalculation both use it.
                selObject.Qtde = this.txtQtdeDesagregacao.getDecimalValue();
                selObject.updateDesagregacaoQtdeNosProdutosFinais();
                fillCustos();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void TxtQtdeInsumo_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                setCalculatedQtdeProdutoFinal();
                if (e.Key.Equals(Key.Return)) addInsumo();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void TxtQtdeCalculadaInsumo_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                setPercProdutoFinal();
                if (e.Key.Equals(Key.Return)) addInsumo();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void DXRibbonWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Closes without refreshing the parent grid.
            if (e.Key.Equals(Key.Escape))
            {
                this.Close();
            }
        }

        /// <summary>
        /// Shared by both grids. Rows that are not ProducaoProduto are ignored. An unparseable
        /// value leaves TryParse at 0 and is rejected like any value of 0 or less; for example,
        /// "abc" becomes 0, throws, and the row edit is cancelled. For the getQtdeProdutoFinal
        /// column, the typed quantity is stored in Qtde after conversion with
        /// getPercentual_Do_Valor against the record quantity.
        /// </summary>
        private void validateCell(TableView tableView, GridCellValidationEventArgs e)
        {
            try
            {
                if (e.Row == null || !(e.Row is Entity.ProducaoProduto)) return;

                decimal qtde;
                Decimal.TryParse((e.Value == null) ? string.Empty : e.Value.ToString(), out qtde);
                if (qtde <= 0) throw new Exception("Valor deve ser maior que 0 (zero)");

                Entity.ProducaoProduto o = (Entity.ProducaoProduto)e.Row;
                if (e.Column.FieldName.Equals("getQtdeProdutoFinal")) o.Qtde = this.selObject.Qtde.getPercentual_Do_Valor(qtde);
                tableView.CommitEditing();
            }
            catch (Exception ex)
            {
                tableView.CancelRowEdit();
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void TableView1_ValidateCell(object sender, GridCellValidationEventArgs e)
        {
            validateCell(tableView1, e);
        }

        private void TableViewInsumoPerda_ValidateCell(object sender, GridCellValidationEventArgs e)
        {
            validateCell(tableViewInsumoPerda, e);
        }

        /// <summary>
        /// Grid edits change item quantities, so the total is recalculated.
        /// </summary>
        private void TableView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            fillTotalPercentual();
        }

        private void TableViewInsumoPerda_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            fillTotalPercentual();
        }

        private void txtQtdeDesagregacao_Validate(object sender, ValidationEventArgs e)
        {
            // Only negative values are rejected here, so zero passes.
            if (e.Value.toDecimal(",", ".").isLessThanZero()) e.IsValid = false;
        }
        #region Delegates
        /// <summary>
        /// Wraps SelectAll in a concrete delegate type, which Dispatcher.BeginInvoke requires.
        /// </summary>
        private delegate void SimpleDelegate();
        #endregion Delegates
    }
}
