/*
 * Runs the window for one production order. The user picks a manufactured product whose
 * composition allows stock write-off and enters a quantity. From the composition the window
 * derives the estimated output and the input list. The user can then adjust inputs and losses, and
 * the window shows the total and unit input cost. The order moves from pre-fabrication to
 * post-fabrication to finished: saveForm copies the controls into selObject, persists it and
 * refills the form, and redefineForm enables only the controls allowed in the resulting state.
 * selObject, selProduto and selComposicao are shared by nearly every method, so they must be set
 * before fillForm or any recalculation runs.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using BLL;
using MibeVio.Comercial;
using Entity;
using Entity.Configs;
using Entity.Enumerators;
using Entity.Parameter;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Printing;

namespace MibeVio.Estoque.IndustriaUIs
{
    /// <summary>
    /// Interaction logic for Ordem_ProducaoUI.xaml
    /// </summary>
    public partial class Ordem_ProducaoUI : ThemedWindow
    {
        #region Atributos

        /// <summary>
        /// List window that opened this one; BiFechar_ItemClick calls its updateGrid after closing.
        /// </summary>
        private Ordem_Producao_View formPai;
        /// <summary>
        /// True when the window was opened on an existing order. It stops selecionaPorCodigo from
        /// replacing the order's input list with one generated from the composition.
        /// BiNovo_ItemClick sets it back to false.
        /// </summary>
        private bool editaFabricacao = false;
        /// <summary>
        /// The order being edited. Its ProducaoProduto list holds both input lines and loss lines.
        /// clearForm replaces it, and saveForm writes into it before persisting.
        /// </summary>
        public Producao selObject = new Producao();
        /// <summary>
        /// Composition of selProduto. Its QtdeEstimada is the output per unit to produce, which
        /// fillForm and atualizaTotal multiply by the quantity field.
        /// </summary>
        public ProdutoComposicao selComposicao = new ProdutoComposicao();
        /// <summary>
        /// Product to manufacture. It is kept as an empty Produto rather than null, because
        /// redefineForm and fillProduto read its fields directly.
        /// </summary>
        private Produto selProduto;
        /// <summary>
        /// Product currently in the input entry fields, until addInsumo adds it or updates its
        /// line.
        /// </summary>
        private Produto selInsumo;
        /// <summary>
        /// Product currently in the loss entry fields, until addInsumoPerda adds it or updates its
        /// line.
        /// </summary>
        private Produto selInsumoPerda;
        /// <summary>
        /// When true, the next LostFocus of the product code field is ignored once and the flag is
        /// reset.
        /// </summary>
        private bool _handler = false;
        /// <summary>
        /// Shared search settings. Each search first reconfigures them, for manufactured products
        /// or for inputs, before opening ProdutoSearchUI.
        /// </summary>
        private SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter();
        #endregion Atributos

        #region Construtor

        /// <summary>
        /// Opens a blank order. clearForm leaves it in the pre-fabrication state with an empty
        /// product.
        /// </summary>
        public Ordem_ProducaoUI(Ordem_Producao_View pai)
        {
            initializeWindow();
            clearForm();
            formPai = pai;
        }

        /// <summary>
        /// Opens an existing order. The composition and selProduto are loaded before fillForm
        /// because fillForm reads both for masks, the estimated output and the input recalculation.
        /// </summary>
        public Ordem_ProducaoUI(Producao o, Ordem_Producao_View pai)
        {

            editaFabricacao = true;
            selObject = o;
            selComposicao = ProdutoComposicaoBLL.getLightByProduto(o.Produto);
            initializeWindow();
            selProduto = selObject.Produto;
            // With edicao true, the saved produced quantity is kept and input quantities are not
            // recomputed from the composition.
            fillForm(true);
            redefineForm((Producao.STATUS)o.StatusProducao);
            formPai = pai;
            // Runs after redefineForm, which in pre-fabrication would enable the code field when
            // the product has no Ide. This keeps the order's product locked.
            txtCodProduto.IsEnabled = false;
        }

        #endregion Construtor

        #region Inicialização

        /// <summary>
        /// Both constructors call this before touching any control, because InitializeComponent
        /// creates the controls. It also runs the user, license and permission checks and logs the
        /// screen access.
        /// </summary>
        private void initializeWindow()
        {
            App.valCurrentUserActive();
            InitializeComponent();

            BLL.KeysBLL.validSerial(Keys.TIPO.LICENSE);
            CommonBLL.valPermissao(Tela.OrdemProducao, Tipo.Venda);
            LogBLL.save(Tipo.Venda, Tela.OrdemProducao.logAcessou(), Tela.OrdemProducao);

        }

        /// <summary>
        /// Puts the window back to a blank pre-fabrication order. Controls, selected objects and
        /// both grids are reset.
        /// </summary>
        private void clearForm()
        {

            txtCodProduto.Text = string.Empty;
            txtCodProduto.IsEnabled = true;
            lblProduto__Nome.Label = string.Empty;

            // A new order starts dated today. fillForm replaces this date only when the order has
            // a stored date.
            txtDTProducao.EditValue = DateTime.Now.Date;
            txtDTValidade.Text = string.Empty;

            txtQtdeProduto.IsEnabled = true;
            // Starts at 1 so the quantity is positive; recalculaTotalInsumos throws when it is
            // zero or less.
            txtQtdeProduto.Text = "1";
            txtEstProd.Text = string.Empty;
            txtProducao.Text = string.Empty;

            txtOrdem.Text = string.Empty;

            chkEfetivado.IsChecked = false;
            txtSequencia.Label = string.Empty;

            //insumos
            txtCodInsumo.Text = string.Empty;
            txtCodInsumo.IsEnabled = true;
            txtQtdeInsumo.Text = string.Empty;

            //perdas
            txtCodInsumoPerda.Text = string.Empty;
            txtCodInsumoPerda.IsEnabled = true;
            txtQtdeInsumoPerda.Text = string.Empty;

            txtCustoInsumos.Label = string.Empty;
            txtCustoUnitProd.EditValue = string.Empty;
            txtStatus.Label = string.Empty;

            grpRelatorios.IsVisible = false;
            // Stays hidden until atualizaValorCusto computes a positive unit cost.
            btnGravarCusto.Visibility = Visibility.Hidden;

            // Fresh empty objects rather than null, so the later reads of selProduto.Ide and
            // selObject fields have an instance to read.
            selObject = new Producao();
            selProduto = new Produto();

            // Clearing DataContext empties both grids until fillListInsumos binds them again.
            gridInsumos.DataContext = null;
            gridInsumos.RefreshData();

            gridInsumosPerda.DataContext = null;
            gridInsumosPerda.RefreshData();

            // Because selProduto is now empty, this leaves the product code field enabled.
            redefineForm(Producao.STATUS.PRE_FABRICACAO);
            txtCodProduto.Focus();

        }

        /// <summary>
        /// Effectivation first saves the order as finished and only then calls the BLL
        /// effectivation. If the save throws, no effectivation happens. Any error from either step
        /// ends up in the status bar.
        /// </summary>
        private void efetivaForm()
        {
            try
            {
                bStatus.Content = "Aguarde salvando...";
                App.DoEvents();

                saveForm(Producao.STATUS.FINALIZADO);
                Movimento movimento = efetivarProducao();
                txtSequencia.Label = movimento.Sequencia.ToString();
                chkEfetivado.IsChecked = true;

                // saveForm has just stored FINALIZADO, so this leaves only the reports group
                // available.
                redefineForm((Producao.STATUS)selObject.StatusProducao);
                bStatus.Content = "Gravado com sucesso!";

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Printing needs an order with a product code. The report window receives selObject and is
        /// shown without blocking this one.
        /// </summary>
        private void callImprimir()
        {
            try
            {
                if (selObject == null || selObject.Produto.Codigo.isEmpty())
                    throw new ExceptionFP("Selecione uma fabricacao para impressao");

                Industria_RelUI_Result rel = new Industria_RelUI_Result(selObject);
                rel.Show();

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Copies the form into selObject under the given status, persists it with
        /// ProducaoBLL.saveTransaction, and refills the form. Exceptions are rethrown, so each
        /// caller decides how to report them.
        /// </summary>
        private void saveForm(Producao.STATUS status)
        {
            try
            {
                bStatus.Content = "Aguarde salvando...";
                App.DoEvents();

                // StatusProducao and Status both receive the same integer from the requested
                // state.
                selObject.StatusProducao = status.toInt();
                selObject.DataProducao = txtDTProducao.getDateTimeValue();
                selObject.DataValidade = txtDTValidade.getDateTimeValue();
                selObject.Qtde = txtQtdeProduto.getDecimalValue();
                // QtdeEstimada is stored as the value shown in txtEstProd, which fillForm already
                // multiplied by the quantity. Example: recipe yield 2, quantity 3 shows 6 in
                // txtEstProd, and 6 is saved here.
                selObject.QtdeEstimada = txtEstProd.getDecimalValue();
                selObject.QtdeProduzida = txtProducao.getDecimalValue();
                selObject.Ordem = txtOrdem.DisplayText;
                selObject.Produto = selProduto as Produto;
                selObject.Status = status.toInt();
                // Every order saved from this window is typed as VENDA.
                selObject.Tipo = Producao.TIPO.VENDA.toInt();

                ProducaoBLL.saveTransaction(selObject);
                // Refilled with edicao true, so the produced quantity shown is the saved one and
                // not reset to the estimate.
                fillForm(true);
                bStatus.Content = "Gravado com sucesso!";

            }
            catch (ExceptionFP ex)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Fills every field from selProduto, selComposicao and selObject. With edicao true the
        /// stored produced quantity is kept. With false, the produced quantity is set to the
        /// estimate and input quantities are rebuilt from the composition.
        /// </summary>
        private void fillForm(bool edicao)
        {
            fillProduto();

            txtProducao.Mask = selProduto.getMaskQtde;
            txtEstProd.Mask = selComposicao.Produto.getMaskQtde;

            // Estimated output = composition output × quantity to produce. Example: output 2.5 per
            // unit and quantity 4 give 10.
            txtEstProd.EditValue = (selComposicao.QtdeEstimada * txtQtdeProduto.getDecimalValue());

            if (edicao)
                txtProducao.EditValue = selObject.QtdeProduzida;
            else
                txtProducao.EditValue = txtEstProd.getDecimalValue();

            // Recalculates and rebinds both grids, which also refreshes the cost labels.
            fillListInsumos(edicao);

            // Dates are overwritten only when stored, so a new order keeps today's date set by
            // clearForm.
            if (selObject.DataProducao.Date.isNotDefaultDate())
                txtDTProducao.EditValue = selObject.DataProducao.Date;

            if (selObject.DataValidade.Date.isNotDefaultDate())
                txtDTValidade.EditValue = selObject.DataValidade.Date;
            else
                txtDTValidade.EditValue = string.Empty;

            // txtOrdem is filled from selObject.Ordem whether or not it is empty.
            txtOrdem.EditValue = selObject.Ordem;

            txtStatus.Label = selObject.getStatus;
            // An effectivated order shows its movement sequence and disables both state navigation
            // buttons.
            if (selObject.Efetivado)
            {
                txtSequencia.Label = selObject.Sequencia;
                chkEfetivado.IsChecked = true;

                biVoltar.IsEnabled = false;
                biAvancar.IsEnabled = false;
            }
            else
            {
                txtSequencia.Label = string.Empty;
                chkEfetivado.IsChecked = false;
            }


        }

        /// <summary>
        /// Método que redefine o form na mudança de tela
        /// </summary>
        /// <param name="status">status da produção</param>
        private void redefineForm(Producao.STATUS status)
        {
            // Everything is disabled or hidden first, so each case below turns on only the
            // controls its state allows. A status matched by no case leaves all of them off.
            txtCodProduto.IsEnabled = txtQtdeProduto.IsEnabled = txtProducao.IsEnabled = false;
            biEfetivar.IsVisible = grpRelatorios.IsVisible = biVoltar.IsEnabled = biAvancar.IsEnabled = biSalvar.IsVisible = false;

            // The losses tab exists only after fabrication. In pre-fabrication there is nothing to
            // lose yet.
            tabItemPerdas.Visibility = Visibility.Hidden;

            switch (status)
            {
                case Producao.STATUS.PRE_FABRICACAO:
                    // The product code stays editable only while the selected product has an empty
                    // Ide.
                    txtCodProduto.IsEnabled = selProduto.Ide.isEmpty();
                    txtQtdeProduto.IsEnabled = true;
                    biAvancar.IsEnabled = biSalvar.IsVisible = true;
                    bStatus.Content = "Ordem de Pré Fabricação";

                    break;

                // After fabrication the produced quantity becomes editable, losses can be entered,
                // and the order can be saved, sent back, effectivated or printed.
                case Producao.STATUS.POS_FABRICACAO:
                    txtProducao.IsEnabled = true;
                    biEfetivar.IsVisible = grpRelatorios.IsVisible = biVoltar.IsEnabled = biSalvar.IsVisible = true;
                    tabItemPerdas.Visibility = Visibility.Visible;
                    bStatus.Content = "Pós Fabricação";
                    break;

                // A finished order is read-only here, except for reports and viewing losses.
                case Producao.STATUS.FINALIZADO:
                    grpRelatorios.IsVisible = true;
                    tabItemPerdas.Visibility = Visibility.Visible;
                    bStatus.Content = "Ordem de produção concluída";
                    break;
            }
        }

        /// <summary>
        /// Throws when the quantity to produce is zero or less. Unless called for losses or for an
        /// edit, each input line found in the composition gets its quantity rebuilt as per-unit
        /// quantity × quantity to produce; with remove, lines not in the composition are marked
        /// excluded. Costs are then refreshed.
        /// </summary>
        private void recalculaTotalInsumos(bool alteraProducao, bool remove = false, bool perda = false, bool edicao = false)
        {
            Decimal qtdeProduzir = txtQtdeProduto.getDecimalValue();
            // The produced quantity is read before the cost update and written back at the end, so
            // the value the user sees is kept.
            Decimal qtdeProduzido = txtProducao.getDecimalValue();

            if (qtdeProduzir <= 0)
                throw new Exception("A quantidade a produzir tem que ser maior que 0");

            // The composition is fetched again through the BLL instead of reusing selComposicao.
            ProdutoComposicao prodComposicao = ProdutoComposicaoBLL.getLightByProduto(selProduto);
            List<ProducaoProduto> itensParaRemover = new List<ProducaoProduto>();

            // Loss refreshes and edits skip this step, so manually entered input quantities are
            // not overwritten by the composition. Example: composition 0.5 kg per unit and 4 units
            // to produce give 2 kg.
            if (!perda && !edicao)
            {
                foreach (ProducaoProduto item in selObject.InsumoOnly)
                {
                    bool produtoEncontrado = false;

                    foreach (ProdutoInsumo insumo in prodComposicao.Insumos)
                    {
                        if (item.ProducaoProduto__Codigo.Equals(insumo.ProdutoInsumo__Codigo))
                        {
                            produtoEncontrado = true;
                            item.Qtde = insumo.Qtde * qtdeProduzir;
                            break;
                        }

                    }

                    if (remove && !produtoEncontrado)
                        itensParaRemover.Add(item);
                }
            }

            // The list is filled only when remove is true, so this message appears only in that
            // mode.
            if (itensParaRemover.Count > 0)
                MessageBox.Show("Os insumos que não fazem parte da composição foram removidos!");

            if (remove)
            {
                foreach (ProducaoProduto item in itensParaRemover)
                {
                    // Lines are marked with the excluded status instead of being taken out of the
                    // list.
                    item.Status = (Registro.Status.EXCLUIDO).toInt();
                }
            }
            atualizaValorCusto();

            if (alteraProducao) txtProducao.EditValue = qtdeProduzido.ToString();
        }

        /// <summary>
        /// Total cost is the sum of Custo1 × Qtde over selObject.ItensAtivos. Unit cost divides
        /// that total by the produced quantity. Example: 3.00 × 2 plus 1.50 × 4 is 12.00, and 6
        /// produced gives 2.00 per unit.
        /// </summary>
        private void atualizaValorCusto()
        {
            Decimal total = selObject.ItensAtivos.Sum(e => e.Produto.Custo1 * e.Qtde);

            txtCustoInsumos.Label = total.ToString("n2");

            // Skipped when nothing is produced, which avoids dividing by zero. The unit cost field
            // then keeps its previous value.
            if (txtProducao.getDecimalValue().isGreaterThanZero())
            {

                Decimal custoUnit = total / txtProducao.getDecimalValue();
                txtCustoUnitProd.EditValue = custoUnit.ToString(selObject.Produto.getMaskValor);

                // The button appears only for a positive unit cost. Only clearForm hides it again.
                if (custoUnit > 0)
                    btnGravarCusto.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Delegates to ProducaoBLL.old_efetivar. The returned Movimento supplies the sequence that
        /// efetivaForm displays.
        /// </summary>
        private Movimento efetivarProducao()
        {
            return ProducaoBLL.old_efetivar(selObject);
        }

        #endregion Inicialização

        #region Selecionar Composição

        /// <summary>
        /// Resets the product and composition to empty objects and redraws the product fields and
        /// grids.
        /// </summary>
        private void clearProduto()
        {
            selProduto = new Produto();
            selComposicao = new ProdutoComposicao();
            fillProduto();
            fillListInsumos(false);
        }

        /// <summary>
        /// Looks up the code typed in one of three fields. Codigo_Fabricado targets the product to
        /// manufacture. Codigo_Insumo targets the input field, or the loss field when perda is
        /// true. In each case a code that finds nothing clears that field and throws, and an empty
        /// field just clears it.
        /// </summary>
        private void selecionaPorCodigo(TipoBuscaProduto tipoProduto, bool perda = false)
        {
            bStatus.Content = string.Empty;

            if (tipoProduto.Equals(TipoBuscaProduto.Codigo_Fabricado))
            {
                if (txtCodProduto.DisplayText.isNotEmpty())
                {
                    // A lookup that finds nothing returns a product with an empty Codigo, and that
                    // is what the next check tests.
                    selProduto = ProdutoBLL.getAllCodigoForMovimento(txtCodProduto.DisplayText) as Produto;

                    if (selProduto.Codigo.isEmpty())
                    {
                        clearProduto();
                        throw new Exception("Selecione um produto para fabricação");
                    }

                    // Only products marked as manufactured can be produced. Anything else is
                    // cleared and rejected.
                    if (!selProduto.Fabricado)
                    {
                        clearProduto();
                        throw new Exception("O produto selecionado não está marcado para fabricação");
                    }

                    ProdutoComposicao prodComposicao = ProdutoComposicaoBLL.getLightByProduto(selProduto);

                    selComposicao = prodComposicao;
                    // Throws unless the composition exists and allows stock write-off, so the list
                    // rebuild below runs only for a valid composition.
                    verificaComposicaoExistente();

                    // Only a new order gets its input list regenerated from the composition. It is
                    // then refilled with edicao false, so the produced quantity resets to the
                    // estimate.
                    if (!editaFabricacao && prodComposicao.Produto__Codigo.isNotEmpty())
                    {
                        selComposicao = prodComposicao;
                        selObject.ProducaoProduto = ProducaoProduto.geraListaByListComposicaoInsumo(selComposicao);
                        fillForm(false);
                        // Re-applies the code lock after fillForm.
                        txtCodProduto.IsEnabled = selProduto.Ide.isEmpty();
                    }

                }
                else
                    clearProduto();
            }
            else if (tipoProduto.Equals(TipoBuscaProduto.Codigo_Insumo) && !perda)
            {
                if (txtCodInsumo.DisplayText.isNotEmpty())
                {

                    // Input lookups read the field's Text, while the loss lookup below reads
                    // DisplayText.
                    selInsumo = ProdutoBLL.get(txtCodInsumo.Text);

                    if (string.IsNullOrEmpty(selInsumo.Codigo))
                    {
                        clearInsumo();
                        throw new Exception("Selecione um produto para insumo");
                    }

                    fillInsumo();
                }
                else
                    clearInsumo();
            }
            else if (perda)
            {
                if (txtCodInsumoPerda.DisplayText.isNotEmpty())
                {
                    selInsumoPerda = ProdutoBLL.get(txtCodInsumoPerda.DisplayText);

                    if (selInsumoPerda.Codigo.isEmpty())
                    {
                        clearInsumoPerda();
                        throw new Exception("Selecione um produto para insumo");
                    }

                    fillInsumoPerda();
                }
                else
                    clearInsumoPerda();

            }
        }

        /// <summary>
        /// The Down arrow opens the manufactured-product search instead of moving the caret.
        /// </summary>
        private void txtCodProduto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down))
                    callSearchComposicao();

            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Leaving the field looks up the typed code, unless _handler asks for this one event to be
        /// skipped.
        /// </summary>
        private void txtCodProduto_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_handler)
                {
                    _handler = false;
                    return;
                }

                selecionaPorCodigo(TipoBuscaProduto.Codigo_Fabricado);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Enter triggers the same lookup as leaving the field.
        /// </summary>
        private void txtCodProduto_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Enter))
                try
                {
                    selecionaPorCodigo(TipoBuscaProduto.Codigo_Fabricado);

                }
                catch (Exception ex)
                {
                    bStatus.Content = ex.getExceptionMessage();
                }

        }

        /// <summary>
        /// Lets the user register a product on the spot. The accepted product must be marked as
        /// manufactured. Only the product fields are filled here; the composition and inputs are
        /// not reloaded.
        /// </summary>
        private void newProduto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ProdutoUI usrUI = new ProdutoUI())
                {
                    if ((bool)usrUI.ShowDialog())
                    {
                        selProduto = usrUI.obj;
                        if (!selProduto.Fabricado)
                        {
                            selProduto = new Produto();
                            throw new Exception("O produto selecionado não está marcado para fabricação");
                        }
                        fillProduto();
                    }
                }

            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Writes selProduto into the product fields and sets the quantity mask from it. The stored
        /// order quantity is restored only when the order's product has an Ide.
        /// </summary>
        private void fillProduto()
        {
            txtCodProduto.Text = selProduto.Codigo.ToString();
            lblProduto__Nome.Label = selProduto.Nome;
            txtQtdeProduto.Mask = selProduto.getMaskQtde;

            if (selObject.Produto.Ide.isNotEmpty())
                txtQtdeProduto.EditValue = selObject.Qtde;
        }

        /// <summary>
        /// Opens the product search prefilled with start_filtro. The selected product is assigned
        /// to the product, input or loss slot chosen by tipoBusca and perda, and that slot's fields
        /// are refilled.
        /// </summary>
        private void callSearchProduto(string start_filtro, TipoBuscaProduto tipoBusca, bool perda = false)
        {
            bStatus.Content = string.Empty;

            using (ProdutoSearchUI prodUI =
                new ProdutoSearchUI(start_filtro, superBuscaProdutoParameter, Produto_Search_Config.WINDOWS_PROD_SEARCH.PRODUCAO, false))
            {
                var dialogOK = prodUI.ShowDialog();

                if (tipoBusca == TipoBuscaProduto.Codigo_Fabricado)
                {

                    selProduto = prodUI.selectedObject;
                    fillProduto();

                }
                else if (tipoBusca == TipoBuscaProduto.Codigo_Insumo && !perda)
                {
                    selInsumo = prodUI.selectedObject;
                    fillInsumo();
                }
                else if (perda)
                {
                    selInsumoPerda = prodUI.selectedObject;
                    fillInsumoPerda();
                }
            }
        }

        /// <summary>
        /// Enforces two rules on selComposicao. A composition must exist, and it must allow stock
        /// write-off by production order. On failure the product is cleared before the error is
        /// thrown.
        /// </summary>
        private void verificaComposicaoExistente()
        {
            if (selComposicao.Produto__Codigo.isEmpty())
            {
                selProduto = new Produto();
                fillProduto();

                throw new Exception("Não há composição para o produto selecionado. Vá até a tela de composições e efetue o cadastro.");
            }

            if (selComposicao.BaixarEstoque.Equals(false))
            {
                selProduto = new Produto();
                fillProduto();

                throw new Exception("A composição deste produto não prevê baixa de estoque via ordem de produção. Vá até a tela de composições e altere o cadastro.");
            }
        }

        private void searchProduto_Click(object sender, RoutedEventArgs e)
        {
            callSearchComposicao();
        }

        /// <summary>
        /// After the search dialog closes, the code now in the field goes through
        /// selecionaPorCodigo. A searched product therefore passes the same checks as a typed one.
        /// </summary>
        private void callSearchComposicao()
        {
            try
            {
                superBuscaProdutoParameter.configBuscaFabricado();

                callSearchProduto(txtCodProduto.Text, TipoBuscaProduto.Codigo_Fabricado);
                selecionaPorCodigo(TipoBuscaProduto.Codigo_Fabricado);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion Selecionar Composição

        #region Selecionar Insumo

        /// <summary>
        /// The quantity resets to 0 on every fill, so callEditInsumo sets the real quantity after
        /// calling this.
        /// </summary>
        private void fillInsumo()
        {
            txtCodInsumo.EditValue = selInsumo.Codigo;
            lblInsumo__Nome.Label = selInsumo.Nome;
            txtQtdeInsumo.Mask = selInsumo.getMaskQtde;
            txtQtdeInsumo.EditValue = "0";
        }

        private void fillInsumoPerda()
        {
            txtCodInsumoPerda.EditValue = selInsumoPerda.Codigo;
            lblInsumoPerda__Nome.Label = selInsumoPerda.Nome;
            txtQtdeInsumoPerda.Mask = selInsumoPerda.getMaskQtde;
            txtQtdeInsumoPerda.EditValue = "0";
        }

        /// <summary>
        /// Recalculation runs only when the composition has a product. The list is then reordered
        /// by Linha so grid rows follow line numbers, and the input grid is bound to InsumoOnly.
        /// The loss grid is refreshed as well.
        /// </summary>
        private void fillListInsumos(bool edicao = false, bool remove = false)
        {
            if (selComposicao.Produto.Codigo.isNotEmpty())
                recalculaTotalInsumos(true, remove: remove, edicao: edicao);

            selObject.ProducaoProduto = selObject.ProducaoProduto.OrderBy(i => i.Linha).ToList();

            gridInsumos.DataContext = selObject.InsumoOnly;
            gridInsumos.RefreshData();

            fillListInsumosPerda();
        }

        private void fillListInsumosPerda(bool remove = false)
        {

            // The positional true is the perda argument. This recalculation therefore leaves input
            // quantities as they are and only refreshes costs.
            if (selComposicao.Produto.Codigo.isNotEmpty())
                recalculaTotalInsumos(true, remove: remove, true);

            selObject.ProducaoProduto = selObject.ProducaoProduto.OrderBy(i => i.Linha).ToList();

            gridInsumosPerda.DataContext = selObject.PerdaOnly;
            gridInsumosPerda.RefreshData();
        }

        /// <summary>
        /// The Down arrow opens the product search for the input field.
        /// </summary>
        private void txtCodInsumo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down))
                {
                    superBuscaProdutoParameter.configBuscaComInsumoSemFabricadoDesagregado();
                    callSearchProduto(txtCodInsumo.DisplayText, TipoBuscaProduto.Codigo_Insumo);

                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The Down arrow opens the product search for the loss field, with perda set so the result
        /// lands in the loss slot.
        /// </summary>
        private void txtCodPerda_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down))
                {
                    superBuscaProdutoParameter.configBuscaComInsumoSemFabricadoDesagregado();
                    callSearchProduto(txtCodInsumoPerda.DisplayText, TipoBuscaProduto.Codigo_Insumo, true);
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Leaving the input code field looks up the typed code.
        /// </summary>
        private void txtCodInsumo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                selecionaPorCodigo(TipoBuscaProduto.Codigo_Insumo);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Leaving the loss code field looks up the typed code as a loss.
        /// </summary>
        private void txtCodPerda_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                selecionaPorCodigo(TipoBuscaProduto.Codigo_Insumo, true);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCodInsumo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Enter))
                try
                {
                    selecionaPorCodigo(TipoBuscaProduto.Codigo_Insumo);

                }
                catch (Exception ex)
                {
                    bStatus.Content = ex.getExceptionMessage();
                }

        }

        private void txtCodInsumoPerda_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Enter))
                try
                {
                    selecionaPorCodigo(TipoBuscaProduto.Codigo_Insumo, true);

                }
                catch (Exception ex)
                {
                    bStatus.Content = ex.getExceptionMessage();
                }

        }

        /// <summary>
        /// Rules for adding an input. It is required, it cannot be the product being made, and a
        /// manufactured input needs a composition with stock write-off. For a manufactured input
        /// the quantity is not checked here. Any other input needs a quantity above zero.
        /// </summary>
        private void validaAddInsumo()
        {
            if (selInsumo == null)
            {
                txtCodInsumo.Focus();
                throw new ExceptionFP("O insumo é obrigatório");
            }

            if (selInsumo.Codigo.isEmpty())
            {
                txtCodInsumo.Focus();
                throw new ExceptionFP("O insumo é obrigatório");
            }

            if (selProduto.Codigo.Equals(selInsumo.Codigo))
                throw new ExceptionFP("Não é possível lançar o produto a fabricar como insumo dele mesmo");

            //SOMENTE produto não fabricado ou fabricado com opção marcada em composição
            if (selInsumo.Fabricado)
            {
                ProdutoComposicao pcInsumoComplementar = ProdutoComposicaoBLL.getLightByProduto(selInsumo);
                if (pcInsumoComplementar.BaixarEstoque.Equals(false))
                    throw new ExceptionFP("Só é possível incluir produtos fabricados que possuem baixa por ordem de produção");
            }
            else
            {
                if (txtQtdeInsumo.getDecimalValue() <= 0)
                {
                    txtQtdeInsumo.Focus();
                    throw new ExceptionFP("A quantidade é obrigatória");
                }
            }
        }

        /// <summary>
        /// A loss must name a product already present among the order's inputs, must differ from
        /// the product being made, and needs a quantity above zero.
        /// </summary>
        private void validaAddInsumoPerda()
        {
            if (selInsumoPerda == null)
            {
                txtCodInsumoPerda.Focus();
                throw new ExceptionFP("O insumo é obrigatório");
            }

            if (selInsumoPerda.Codigo.isEmpty())
            {
                txtCodInsumoPerda.Focus();
                throw new ExceptionFP("O insumo é obrigatório");
            }

            if (selProduto.Codigo.Equals(selInsumoPerda.Codigo))
                throw new ExceptionFP("Não é possível lançar o produto a fabricar como perda dele mesmo");

            if (!selObject.InsumoOnly.Any(i => i.ProducaoProduto__Codigo.Equals(selInsumoPerda.Codigo)))
            {
                txtCodInsumoPerda.Focus();
                throw new ExceptionFP("O insumo informado não faz parte da fabricação");
            }

            if (txtQtdeInsumoPerda.getDecimalValue() <= 0)
            {
                txtQtdeInsumoPerda.Focus();
                throw new ExceptionFP("A quantidade é obrigatória");
            }
        }

        private void searchInsumo_Click(object sender, RoutedEventArgs e)
        {
            superBuscaProdutoParameter.configBuscaComInsumoSemFabricadoDesagregado();
            callSearchProduto(txtCodInsumo.DisplayText, TipoBuscaProduto.Codigo_Insumo);
        }

        private void searchInsumoPerda_Click(object sender, RoutedEventArgs e)
        {
            superBuscaProdutoParameter.configBuscaComInsumoSemFabricadoDesagregado();
            callSearchProduto(txtCodInsumoPerda.DisplayText, TipoBuscaProduto.Codigo_Insumo, true);
        }

        private void newInsumo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ProdutoUI usrUI = new ProdutoUI())
                {
                    if ((bool)usrUI.ShowDialog())
                    {
                        selInsumo = usrUI.obj;

                        fillInsumo();
                    }
                }

            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Requires exactly one selected row in the input grid. No selection and multiple selection
        /// both throw.
        /// </summary>
        private void validSelectedRow()
        {
            if (!(gridInsumos.GetSelectedRowHandles().Length == 1))
                throw new Exception("Selecione um registro.");
        }

        /// <summary>
        /// Loads the selected input into the entry fields with its current quantity. The user can
        /// then change it and confirm through addInsumo, which updates that line. First throws when
        /// no line matches, and the error goes to the status bar.
        /// </summary>
        private void callEditInsumo()
        {
            bStatus.Content = string.Empty;
            try
            {
                validSelectedRow();

                string codigo = gridInsumos.getStringValueFromSelectedItem("Produto.getCodigo");
                selInsumo = ProdutoBLL.get(codigo);

                fillInsumo();
                txtQtdeInsumo.EditValue = selObject.InsumoOnly.Where(e => e.ProducaoProduto__Codigo.Equals(selInsumo.Codigo)).First().Qtde;
                txtQtdeInsumo.Focus();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Loss counterpart of callEditInsumo. The code is read from the
        /// Produto.getCodigo_PadraoFilial column of the loss grid.
        /// </summary>
        private void callEditInsumoPerda()
        {
            bStatus.Content = string.Empty;
            try
            {
                validSelectedRow();

                string codigo = gridInsumosPerda.getStringValueFromSelectedItem("Produto.getCodigo_PadraoFilial");
                selInsumoPerda = ProdutoBLL.get(codigo);

                fillInsumoPerda();
                txtQtdeInsumoPerda.EditValue = selObject.PerdaOnly.Where(e => e.ProducaoProduto__Codigo == selInsumoPerda.Codigo).First().Qtde;
                txtQtdeInsumoPerda.Focus();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// An input already on the order has its quantity replaced, not added to. Otherwise a new
        /// INSUMO line is appended with the next input line number. Example: entering 2 and then 3
        /// for the same code leaves 3.
        /// </summary>
        private void addInsumo()
        {

            try
            {
                Boolean atualizar = false;

                validaAddInsumo();

                if (selObject.InsumoOnly.Exists(i => i.Produto.Codigo.Equals(selInsumo.Codigo)))
                {
                    atualizar = true;
                    selObject.InsumoOnly.Where(i => i.Produto.Codigo.Equals(selInsumo.Codigo)).FirstOrDefault().Qtde = txtQtdeInsumo.getDecimalValue();

                }
                else
                {

                    ProducaoProduto pp = new ProducaoProduto();
                    pp.Produto = selInsumo;
                    pp.Qtde = txtQtdeInsumo.getDecimalValue();
                    pp.Tipo = ProducaoProduto.TIPO.INSUMO.toStringDescription();
                    pp.Linha = selObject.getNextLinhaInsumo();

                    selObject.AddInsumo(pp);
                }

                // Refilled with edicao true, so the quantity just typed is not recomputed from the
                // composition.
                fillListInsumos(true);
                // Clearing also blanks the status bar after a successful add.
                clearInsumo();

                txtCodInsumo.Focus();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Same flow for losses. An existing loss line gets its quantity replaced, otherwise a new
        /// PERDA line is added with the next loss line number.
        /// </summary>
        private void addInsumoPerda()
        {

            try
            {
                validaAddInsumoPerda();

                if (selObject.PerdaOnly.Exists(i => i.Produto.Codigo.Equals(selInsumoPerda.Codigo)))
                    selObject.PerdaOnly.Where(i => i.Produto.Codigo.Equals(selInsumoPerda.Codigo)).FirstOrDefault().Qtde = txtQtdeInsumoPerda.getDecimalValue();
                else
                {

                    ProducaoProduto pp = new ProducaoProduto();
                    pp.Produto = selInsumoPerda;
                    pp.Qtde = txtQtdeInsumoPerda.getDecimalValue();
                    pp.Tipo = ProducaoProduto.TIPO.PERDA.toStringDescription();
                    pp.Linha = selObject.getNextLinhaPerda();
                    selObject.AddInsumo(pp);
                }

                fillListInsumosPerda();
                clearInsumoPerda();

                txtCodInsumoPerda.Focus();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Asks for a line number and removes that input only when the number does not exceed the
        /// count of input lines. The grids are then refilled without marking lines excluded.
        /// </summary>
        private void callRemoveInsumo()
        {
            try
            {
                using (MibeVio.Comercial.Popup_Remove w = new MibeVio.Comercial.Popup_Remove())
                {

                    if (w.ShowDialog().Value)
                    {
                        int linha = w.Linha;
                        if (linha <= selObject.InsumoOnly.Count)
                        {
                            selObject.RemoveInsumo(linha);
                        }

                        fillListInsumos(remove: false);
                        txtCodInsumo.Focus();
                    }
                }

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The line number from the popup goes straight to RemovePerda, and the loss grid is
        /// refreshed.
        /// </summary>
        private void callRemoveInsumoPerda()
        {
            try
            {
                using (MibeVio.Comercial.Popup_Remove w = new MibeVio.Comercial.Popup_Remove())
                {

                    if (w.ShowDialog().Value)
                    {
                        selObject.RemovePerda(w.Linha);

                        fillListInsumosPerda();
                        txtCodInsumoPerda.Focus();
                    }
                }

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Blanks the input entry by filling it from an empty product.
        /// </summary>
        private void clearInsumo()
        {
            selInsumo = new Produto();
            fillInsumo();
            bStatus.Content = string.Empty;
        }

        /// <summary>
        /// Blanks the loss entry by filling it from an empty product.
        /// </summary>
        private void clearInsumoPerda()
        {
            selInsumoPerda = new Produto();
            fillInsumoPerda();
            bStatus.Content = string.Empty;
        }

        #endregion Selecionar Insumo

        #region Eventos
        /// <summary>
        /// Keyboard shortcuts: F3 save, F4 print, F5 new order, F8 effectivate, Esc close. Each
        /// action runs only when its ribbon item is visible, so the shortcuts follow the state set
        /// by redefineForm. For F3, a visible losses tab means post-fabrication.
        /// </summary>
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.F3))
                    if (biSalvar.IsVisible)
                        saveForm(tabItemPerdas.IsVisible ? Producao.STATUS.POS_FABRICACAO : Producao.STATUS.PRE_FABRICACAO);

                if (e.Key.Equals(Key.F4) && grpRelatorios.IsVisible)
                    callImprimir();
                else if (e.Key.Equals(Key.F5) && biNovo.IsVisible)
                    clearForm();
                else if (e.Key.Equals(Key.F8) && biEfetivar.IsVisible)
                    efetivaForm();
                else if (e.Key.Equals(Key.Escape))
                    Close();

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Enter in the input quantity confirms the input.
        /// </summary>
        private void txtQtdeInsumo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Enter))
                addInsumo();
        }

        /// <summary>
        /// Enter in the loss quantity confirms the loss.
        /// </summary>
        private void txtQtdeInsumoPerda_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Enter))
                addInsumoPerda();
        }

        /// <summary>
        /// Recomputes the estimate as quantity × composition output and resets the produced
        /// quantity to it. Inputs are then rebuilt with remove, so lines outside the composition
        /// are marked excluded. Example: quantity 3 with output 2 gives 6 estimated and 6 produced.
        /// A zero quantity shows the error from recalculaTotalInsumos.
        /// </summary>
        private void atualizaTotal()
        {
            try
            {
                txtEstProd.EditValue = (txtQtdeProduto.getDecimalValue() * selComposicao.QtdeEstimada);
                txtProducao.EditValue = txtEstProd.getDecimalValue();
                fillListInsumos(remove: true);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        /// <summary>
        /// Enter recomputes the unit cost from the produced quantity just typed.
        /// </summary>
        private void txtProducao_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Enter))
                atualizaValorCusto();
        }

        /// <summary>
        /// Leaving the produced field recomputes the unit cost as well.
        /// </summary>
        private void txtProducao_LostFocus(object sender, RoutedEventArgs e) => atualizaValorCusto();

        private void TableView1_MouseDoubleClick(object sender, MouseButtonEventArgs e) => callEditInsumo();

        private void TableViewInsumoPerda_MouseDoubleClick(object sender, MouseButtonEventArgs e) => callEditInsumoPerda();

        /// <summary>
        /// Saves the order back as pre-fabrication, then rebuilds the controls from the stored
        /// status.
        /// </summary>
        private void BiVoltar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                saveForm(Producao.STATUS.PRE_FABRICACAO);
                redefineForm((Producao.STATUS)selObject.StatusProducao);
            }

            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Starts a new order and leaves edit mode, so picking a product rebuilds the input list
        /// again.
        /// </summary>
        private void BiNovo_ItemClick(object sender, ItemClickEventArgs e)
        {
            editaFabricacao = false;
            clearForm();
        }

        private void biEfetivar_ItemClick(object sender, ItemClickEventArgs e) => efetivaForm();

        /// <summary>
        /// Saves the order as post-fabrication, then rebuilds the controls from the stored status.
        /// </summary>
        private void biAvancar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                saveForm(Producao.STATUS.POS_FABRICACAO);
                redefineForm((Producao.STATUS)selObject.StatusProducao);
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void BiImprimir_ItemClick(object sender, ItemClickEventArgs e) => callImprimir();

        /// <summary>
        /// Saves without changing state. A visible losses tab means the order is in
        /// post-fabrication.
        /// </summary>
        private void BiSalvar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                saveForm(tabItemPerdas.IsVisible ? Producao.STATUS.POS_FABRICACAO : Producao.STATUS.PRE_FABRICACAO);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e) => addInsumo();

        private void btnOKInsumoPerda_Click(object sender, RoutedEventArgs e) => addInsumoPerda();

        private void btnRemoveInsumo_Click(object sender, RoutedEventArgs e) => callRemoveInsumo();

        private void btnRemoveInsumoPerda_Click(object sender, RoutedEventArgs e) => callRemoveInsumoPerda();

        /// <summary>
        /// Reloads the product by the code in the field and writes the displayed unit cost as its
        /// standard cost through ProdutoPrecoBLL.
        /// </summary>
        private void btnGravarCusto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = "Aguarde atualizando preço de custo...";
                App.DoEvents();

                Produto _prod = ProdutoBLL.getOnlyProduto(txtCodProduto.Text);

                ProdutoPrecoBLL.atualizaCustoPadrao(_prod, txtCustoUnitProd.getDecimalValue());

                bStatus.Content = "Atualizado preço de custo com sucesso!";

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Closes first and then asks the parent list to reload, so it shows any saved changes.
        /// </summary>
        private void BiFechar_ItemClick(object sender, ItemClickEventArgs e)
        {
            Close();
            formPai.updateGrid();
        }

        #endregion

        #region MyRegion

        /// <summary>
        /// Every key release in the quantity field recomputes the estimate, the produced quantity
        /// and the input list.
        /// </summary>
        private void txtQtdeProduto_KeyUp(object sender, KeyEventArgs e) => atualizaTotal();

        #endregion

        private delegate void SimpleDelegate();

    }
}
