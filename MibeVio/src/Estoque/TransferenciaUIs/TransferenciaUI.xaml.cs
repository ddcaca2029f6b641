/*
 * Edits one stock transfer between branches and drives its lifecycle: header fields, an item list,
 * a receiving count on the hidden tabs 2 and 3, and the ribbon actions that save, make effective,
 * undo, confirm, print, generate an outgoing movement or schedule labels through TransferenciaBLL
 * and related BLLs. The transfer lives in selObj and the product being typed lives in selProduto,
 * which the item tab and the count tab share. fillForm copies selObj into the controls and then
 * decides which tabs, buttons and editors are available. fillObject copies the editable header
 * back into selObj before each BLL call that persists or changes state. Product entry runs from a
 * typed or searched code through fillItem (mask, price, quantity) to addItem, which validates and
 * calls TransferenciaBLL.addItem before the grid is refreshed. Most handlers catch their own
 * exceptions and show the message in bStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using MibeVio.Estoque.ProdutoUIs;
using Entity;
using MibeVio.Comercial;
using MibeVio.Comercial.SaidaUIs;
using MibeVio.Configuracoes;
using Util;
using Util.Exceptions;
using Util.Extensions;
using BLL;
using BLL.Configs;
using MibeVio.Estoque.Relatorios.TranferenciaUIs;
using Entity.Configs;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Tela = Entity.Tela;

namespace MibeVio.Estoque.TransferenciaUIs
{
    public partial class TransferenciaUI : ThemedWindow
    {
        /// <summary>
        /// The product loaded into the entry fields, shared by the item tab and the count tab;
        /// clearBusca and clearBuscaConf reset it to a blank Produto after each add.
        /// </summary>
        private Produto selProduto = new Produto();
        /// <summary>
        /// The transfer shown in the form; clearForm replaces it with a new one, the second
        /// constructor supplies an existing one, and callEfetivar replaces it with the instance
        /// returned by TransferenciaBLL.efetivar.
        /// </summary>
        private Transferencia selObj = new Transferencia();
        /// <summary>
        /// Re-read from cbxTabela on every fillItem call and used to price the current product.
        /// </summary>
        private TabelaPreco tabelaPreco = new TabelaPreco(); 
        /// <summary>
        /// Default instance until initializeWindow loads it after clearForm; saveForm writes it
        /// back, so a QtdeManual change made through chkQtdManual is stored on the next save.
        /// </summary>
        private Transferencia_Config configTela = new Transferencia_Config();
        /// <summary>
        /// Only DesabilitarGeracaoEtiquetaRelacionado is read from it, when label printing is
        /// scheduled.
        /// </summary>
        private Entrada_Config configTelaEntrada = new Entrada_Config();
        /// <summary>
        /// Last movement linked to the transfer, loaded by fillMovimentoNF; an empty Ide means no
        /// movement, which blocks callVisualizarSequencia.
        /// </summary>
        private Movimento selMovimento = new Movimento();
        /// <summary>
        /// While true, the next LostFocus on either product code box skips its lookup once and
        /// resets the flag to false.
        /// </summary>
        private bool _handler = false;
        /// <summary>
        /// Filled from selProduto by fillItemConf; maskQtde becomes the mask of the count quantity
        /// box.
        /// </summary>
        private string maskValor;
        private string maskQtde;
        /// <summary>
        /// One search parameter instance is reused across every product search;
        /// configBuscaInlcuirInsumo is called on it before each search dialog opens.
        /// </summary>
        private Entity.Parameter.SuperBuscaProdutoParameter superBuscaProdutoParameter = new Entity.Parameter.SuperBuscaProdutoParameter(false, false, false, false);

        /// <summary>
        /// Opens the window on a new, unsaved transfer built by clearForm inside initializeWindow.
        /// </summary>
        public TransferenciaUI()
        {
            initializeWindow();
        }

        /// <summary>
        /// initializeWindow first builds a blank transfer through clearForm; the given transfer
        /// then replaces it and fillForm runs again so the controls, tabs and buttons reflect it.
        /// </summary>
        public TransferenciaUI(Transferencia obj)
        {
            initializeWindow();
            selObj = obj;
            fillForm();
        }

        private void initializeWindow()
        {
            // The active-user check and InitializeComponent run before anything touches the
            // controls that clearForm fills.
            App.valCurrentUserActive();
            InitializeComponent();
            CommonBLL.valPermissao(Tela.Transferencia);
            // The access log entry is written only after the permission call above returns.
            LogBLL.save(Tipo.Acessou, Tela.Transferencia.logAcessou(), Tela.Transferencia);
            // Filled before clearForm, whose fillForm selects the situation and filters by Value.
            cbSituacao.Items.AddRange(Util.Enum<Transferencia.SITUACAO>.toItemCombobox.ToArray());
            // clearForm runs before the two configs are loaded, so its fillItem and fillForm still
            // see the default-constructed configTela; the config-driven settings below are applied
            // afterwards.
            clearForm();
            configTela = Transferencia_ConfigBLL.get();
            configTelaEntrada = Entrada_ConfigBLL.get();
            // Same default that clearForm gives a new transfer's Confirmacao_Recebimento.
            chkConfirmacao_Recebimento.IsChecked = Login.get.BridgeOn;
            cbxTabela.ItemsSource = TabelaPrecoBLL.listAll(configTela.Mostrar_Tabela_Custo, false, true);
            chkQtdManual.EditValue = configTela.QtdeManual;
            // Without prices the price group and both price columns are hidden; with prices the
            // blank product is tied to the table currently selected in cbxTabela.
            if (!configTela.Transferencia_Com_Preco)
            {
                llgPrecos.Visibility = Visibility.Collapsed;
                colPrecoUnit.Visible = false;
                colPrecoTotal.Visible = false;
            }
            else
                selProduto.SelectedTabela_Preco = (TabelaPreco)cbxTabela.SelectedItem;
            // The counted-quantity column appears only for users with the permission to see
            // products during the count.
            colQtdeConf.Visible = CommonBLL.valPermissaoBool(Tela.Conferencia_Transf_Visualizar_Produtos, Tipo.Existe);
            cbxTabela.RefreshData();
            #region SelectAllOnFocus
            // RegisterClassHandler attaches to the TextEdit type, so the select-all-on-focus
            // behaviour covers every TextEdit in the application and not only this window's
            // editors.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit),
                                DevExpress.Xpf.Editors.TextEdit.GotFocusEvent,
                                new RoutedEventHandler((s, e) =>
                                    {
                                        DevExpress.Xpf.Editors.TextEdit textbox = (DevExpress.Xpf.Editors.TextEdit)s;
                                        // SelectAll is queued on the dispatcher rather than called
                                        // directly, so it runs after the focus change finishes and
                                        // the whole text ends up selected.
                                        textbox.Dispatcher.BeginInvoke(new SimpleDelegate(textbox.SelectAll));
                                    }));
            #endregion SelectAllOnFocus
        }

        /// <summary>
        /// Parameterless delegate used only to hand TextEdit.SelectAll to Dispatcher.BeginInvoke.
        /// </summary>
        private delegate void SimpleDelegate();
        
        private void fillFilialOrigem()
        {
            txtFilial_Origem.EditValue = selObj.Origem.Codigo.ToString();
            lblFilial_Origem_Nome.Label = selObj.Origem.Nome;
        }

        /// <summary>
        /// Copies selObj into the header, sets which editors are enabled from the transfer's state
        /// and the logged-in branch, then refreshes both grids, the ribbon buttons and the linked
        /// movement data.
        /// </summary>
        private void fillForm()
        {
            fillFilialOrigem();
            fillFilial_Destino();
            txtDescricao.EditValue = selObj.Descricao;
            // A cancelled transfer sees only the CANCELADA option; any other transfer sees every
            // option except CANCELADA, so cancelling cannot be picked from this combo.
            cbSituacao.FilterCriteria = (selObj.Situacao.Equals(Transferencia.SITUACAO.CANCELADA.toInt())) ? DevExpress.Data.Filtering.CriteriaOperator.Parse(string.Format("Value='{0}'", Transferencia.SITUACAO.CANCELADA.toInt())) : DevExpress.Data.Filtering.CriteriaOperator.Parse(string.Format("Not(Value='{0}')", Transferencia.SITUACAO.CANCELADA.toInt()));
            // The selection is made after the filter is applied so the value is looked up among
            // the filtered items.
            cbSituacao.selectIndexFromStringValue(selObj.Situacao.ToString());
            chkRecebido.IsChecked = selObj.Recebido;
            chkConfirmacao_Recebimento.IsChecked = selObj.Confirmacao_Recebimento;
            lblData.Label = selObj.Data.toStringOrEmpty();
            lblData_Efetivacao.Label = selObj.Efetivado_Data.toStringOrEmpty();
            lblData_Confirmacao.Label = selObj.Recebido_Data.toStringOrEmpty();
            lblData_Desefetivacao.Label = selObj.DesefetivadoData.toStringOrEmpty();
            lblSequencia.Label = selObj.Sequencia;
            
            // After the transfer is made effective, destination, description and the
            // receipt-confirmation flag are locked.
            txtFilial_Destino.IsEnabled = !selObj.Efetivado;
            txtDescricao.IsEnabled = !selObj.Efetivado;
            chkConfirmacao_Recebimento.IsEnabled = !selObj.Efetivado;
            // The situation stays editable unless the transfer is FINALIZADA or CANCELADA.
            cbSituacao.IsEnabled = !selObj.Situacao.Equals(Transferencia.SITUACAO.FINALIZADA.toInt()) && !selObj.Situacao.Equals(Transferencia.SITUACAO.CANCELADA.toInt());
            // At the destination branch the situation is always locked; once a count is in
            // progress, finished or cancelled, the count tabs 2 and 3 are shown and tab 2 is
            // selected.
            if (Login.get.Filial.Codigo.Equals(selObj.Destino.Codigo))
            {
                cbSituacao.IsEnabled = false;
                if (selObj.Situacao.Equals(Transferencia.SITUACAO.CONFIRMACAO_EM_ANDAMENTO.toInt()) || selObj.Situacao.Equals(Transferencia.SITUACAO.FINALIZADA.toInt()) || selObj.Situacao.Equals(Transferencia.SITUACAO.CANCELADA.toInt()))
                {
                    TabControl.ShowTabItem(2, true);
                    TabControl.ShowTabItem(3, true);
                    TabControl.SelectedIndex = 2;
                }
            }
            // The grids and buttons are refreshed after the header so their visibility rules read
            // the selObj that was just shown.
            fillGridProduto();
            fillGridProdutoConf();
            configButtons();
            fillMovimentoNF();
            TabControl.SelectTabItem(0);
        }

        /// <summary>
        /// Clears the movement fields for an unsaved transfer (empty Ide) or when no movement is
        /// linked; otherwise it shows the movement sequence and, when an NFe exists, "serie -
        /// number", for example series 1 and number 123 give "1 - 123".
        /// </summary>
        private void fillMovimentoNF()
        {
            if (!selObj.Ide.Equals(Guid.Empty))
            {
                selMovimento = MovimentoBLL.getLastByTransferencia__Ide(selObj.Ide);
                if (!selMovimento.Ide.Equals(Guid.Empty))
                {
                    txtSeq.EditValue = selMovimento.Sequencia;
                    lblNumNF.Label = selMovimento.NFe.Ide.isNotEmpty() ? string.Format("{0} - {1}", selMovimento.NFe.Serie, selMovimento.NFe.Numero_Nota) : string.Empty;
                }
                else
                    limpaDadosMovimento();
            }
            else
                limpaDadosMovimento();
        }

        private void limpaDadosMovimento()
        {
            lblNumNF.Label = string.Empty;
            txtSeq.EditValue = string.Empty;
        }

        /// <summary>
        /// Every action button is hidden first and then re-shown by rule, so buttons from a
        /// previously shown transfer never stay visible; the rules apply only to saved transfers
        /// (sequence above zero) or, in bridge mode, to transfers that already have an Ide.
        /// </summary>
        private void configButtons()
        {
            biEtiquetas.IsVisible = biDesefetivar.IsVisible = biGerarSaida.IsVisible = bbilConferencia.IsVisible = bbilConfirmar.IsVisible = bbilEfetivar.IsVisible = false;
            if (selObj.Sequencia.isGreaterThanZero() || (Login.get.ModoBridge && !selObj.Ide.isEmpty()))
            {
                // Confirm receipt appears only at the destination branch, when confirmation is
                // required, the transfer is not yet received and it has not been undone.
                if (selObj.Confirmacao_Recebimento && Login.get.Filial.Codigo.Equals(selObj.Destino.Codigo) && !selObj.Recebido && !selObj.Desefetivado)
                    bbilConfirmar.IsVisible = true;
                // Making the transfer effective is offered only at the origin branch and only
                // until it is effective.
                if (!selObj.Efetivado && Login.get.Filial.Codigo.Equals(selObj.Origem.Codigo))
                    bbilEfetivar.IsVisible = true;
                // This test compares the branch code with Filial_Origem rather than with
                // Origem.Codigo.
                if(Login.get.Filial.Codigo.Equals(selObj.Filial_Origem))
                    biGerarSaida.IsVisible = true;
                // Starting a count is offered at the destination while the transfer is not
                // received, no count is already in progress and it has not been undone.
                if (Login.get.Filial.Codigo.Equals(selObj.Destino.Codigo) && !selObj.Recebido && !selObj.Situacao.Equals(Transferencia.SITUACAO.CONFIRMACAO_EM_ANDAMENTO.toInt()) && !selObj.Desefetivado)
                    bbilConferencia.IsVisible = true;
                if (selObj.Efetivado)
                    biDesefetivar.IsVisible = true;
                biEtiquetas.IsVisible = true;
            }
            // Runs whatever the outcome of the block above: an undone transfer keeps its situation
            // locked and cannot be undone again.
            if (selObj.Desefetivado.Equals(true))
            {
                cbSituacao.IsEnabled = false;
                biDesefetivar.IsVisible = false;
            }
        }

        /// <summary>
        /// Copies only description, confirmation flag and situation; the destination is written
        /// into selObj by the destination handlers, and items are changed directly through BLL
        /// calls.
        /// </summary>
        private void fillObject()
        {
            selObj.Descricao = txtDescricao.DisplayText;
            // Casting IsChecked to bool needs a non-null value; an indeterminate checkbox throws
            // InvalidOperationException, which each caller's catch shows in bStatus.
            selObj.Confirmacao_Recebimento = (bool)chkConfirmacao_Recebimento.IsChecked;
            selObj.Situacao = cbSituacao.getIntValue();
        }

        private void saveForm()
        {
            try
            {
                // DoEvents lets the "please wait" text render before the blocking save starts.
                bStatus.Content = "Aguarde salvando...";
                App.DoEvents();
                fillObject();
                // The form config is saved together with the transfer, so the quantity-mode choice
                // persists with every save.
                TransferenciaBLL.saveTransaction(selObj);
                Transferencia_ConfigBLL.save(configTela);
                // fillForm reloads the controls from selObj after the save, so the sequence and
                // dates assigned during saveTransaction appear in the form.
                fillForm();
                bStatus.Content = "Gravado com sucesso!";
                // getSeqOrIde is used in the log text so that a transfer without a sequence is
                // still identified.
                string descricao = "Cadastrou a transferência " + selObj.getSeqOrIde + " da filial " + selObj.Filial_Origem.ToString() + " para " + selObj.Filial_Destino.ToString();
                LogBLL.save(Tipo.Existe, descricao, Tela.Transferencia, Login.get.User);
                bStatus.Content = "Transferência salva.";
                configButtons();
            }
            catch (Exception ex)
            {
                // Any failure, including a failed save, ends here and only the status text reports
                // it; callers such as callImprimir carry on.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtSearchProduto_Click(object sender, RoutedEventArgs e)
        {
            callSearchProduto();
        }

        /// <summary>
        /// Up arrow with a code opens the grade picker for that code; Down arrow opens the product
        /// search.
        /// </summary>
        private void txtCodProduto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Up) && txtCodProduto.getStringValue().Trim().isNotEmpty())
                    callGradeProduto(txtCodProduto.getStringValue());
                else if (e.Key.Equals(Key.Down))
                    callSearchProduto();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Leaving the code box looks the product up, or loads a blank product when the box is
        /// empty; a grade product without a chosen grade makes fillItem throw, and that message
        /// goes to the status bar.
        /// </summary>
        private void txtCodProduto_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                if (_handler)
                {
                    _handler = false;
                    return;
                }
                // getAllCodigoForMovimento is passed DisplayText here, while the emptiness test
                // reads getStringValue.
                selProduto = txtCodProduto.getStringValue().Trim().isNotEmpty() ? ProdutoBLL.getAllCodigoForMovimento(txtCodProduto.DisplayText) : new Produto();
                fillItem();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Opens the search prefilled with the typed text and replaces selProduto with the dialog's
        /// selectedObject once the dialog closes.
        /// </summary>
        private void callSearchProduto()
        {
            try
            {
                superBuscaProdutoParameter.configBuscaInlcuirInsumo();
                using (ProdutoSearchUI search = new ProdutoSearchUI(txtCodProduto.getStringValue(), superBuscaProdutoParameter))
                {
                    search.Owner = this;
                    search.ShowDialog();
                    selProduto = search.selectedObject;
                    fillItem();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void callGradeProduto(string codigo)
        {
            try
            {
                // The product is reloaded only when the typed code differs from the one already in
                // selProduto.
                if (!selProduto.Codigo.Equals(codigo))
                    selProduto = ProdutoBLL.get(codigo);
                using (ProdutosUI_SearchGrade uiGrade = new ProdutosUI_SearchGrade(selProduto))
                {
                    uiGrade.Owner = this;
                    bool? dialog = uiGrade.ShowDialog();
                    selProduto = uiGrade.selProduto;
                    // The code box then shows the chosen grade's own code instead of the base
                    // product code.
                    txtCodProduto.EditValue = selProduto.SelectedGrade.Codigo.ToString();
                    fillItem();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// On Return a leading "*" is stripped before lookup and means that the quantity is typed
        /// next; for example "*123" loads product 123 and moves focus to the quantity, while "123"
        /// with QtdeManual off adds one unit at once and clears the entry.
        /// </summary>
        private void txtCodProduto_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Return))
                {
                    string codProduto = txtCodProduto.getStringValue();
                    if (codProduto.isNotEmpty() && codProduto.Substring(0, 1).Equals("*"))
                        codProduto = codProduto.Substring(1);
                    selProduto = txtCodProduto.getStringValue().Trim().isNotEmpty() ? ProdutoBLL.getAllCodigoForMovimento(codProduto) : new Produto();
                    // validQtde is read from the box before fillItem overwrites the code,
                    // otherwise the "*" would already be gone.
                    bool validQtde = false;
                    if (codProduto.isNotEmpty())
                        validQtde = txtCodProduto.DisplayText.Substring(0, 1).Equals("*");
                    fillItem();
                    if (validQtde || configTela.QtdeManual)
                        txtQtde.focusAndSelectAll();
                    else
                    {
                        // addItem catches its own exceptions and shows the exception overlay, so
                        // clearBusca still runs when the add fails.
                        addItem();
                        clearBusca();
                    }
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Loads the current product into the entry fields: price table, quantity mask and default,
        /// code, name, unit price and total, then focuses the quantity box.
        /// </summary>
        private void fillItem()
        {
            tabelaPreco = (TabelaPreco)cbxTabela.SelectedItem;
            selProduto.SelectedTabela_Preco = (TabelaPreco)cbxTabela.SelectedItem;
            // A grade product without a chosen grade leaves its base code in the box and throws,
            // telling the user to press Up to pick a grade.
            if (selProduto.isGrade() && selProduto.SelectedGrade.Codigo.isEmpty())
            {
                txtCodProduto.EditValue = selProduto.Codigo;
                throw new ExceptionFP("Produto de grade. Pressione seta para cima para escolher a grade.");
            }
            txtQtde.Mask = selProduto.getMaskQtde;
            // A quantity of zero becomes 1; a quantity that was already typed is kept.
            txtQtde.EditValue = txtQtde.getDecimalValue().isZero() ? 1M : txtQtde.EditValue;

            // Shows the branch-default code rather than the text that was typed.
            txtCodProduto.EditValue = selProduto.getCodigo_PadraoFilial;
            lblProduto_Nome.Label = selProduto.getNome;

            txtValor_Unit.Mask = selProduto.getMaskValor;
            // The price comes from the selected table and is formatted with the product's value
            // mask.
            txtValor_Unit.EditValue = selProduto.getPrecoTabela(tabelaPreco).ToString(selProduto.getMaskValor);

            // In automatic quantity mode the quantity is always reset to 1, overriding the value
            // kept above.
            if (!configTela.QtdeManual)
                txtQtde.EditValue = "1";
            fillTotal();
            txtQtde.focusAndSelectAll();
        }

        /// <summary>
        /// Recomputes the total only when a quantity is present and the transfer carries prices;
        /// for example unit 2.50 times quantity 4 gives 10.00 after getRound.
        /// </summary>
        private void fillTotal()
        {
            if (txtQtde.DisplayText.isNotEmpty() && configTela.Transferencia_Com_Preco)
                txtValor_Total.EditValue = (txtValor_Unit.getDecimalValue() * txtQtde.getDecimalValue()).getRound();
        }

        private void validSelectedRow()
        {
            // Deletion needs exactly one selected row; zero rows or several rows both raise
            // "Selecione um registro."
            if (tableViewProdutos.Grid.GetSelectedRowHandles().Length != 1)
                throw new ExceptionFP("Selecione um registro.");
        }

        /// <summary>
        /// Validates the entry, then hands product, config, quantity and unit price to
        /// TransferenciaBLL.addItem, which changes selObj's items before the grid is rebound.
        /// </summary>
        private void addItem()
        {
            try
            {
                validProduto_Campos();
                TransferenciaBLL.addItem(selObj, selProduto, configTela, txtQtde.getDecimalValue(), txtValor_Unit.getDecimalValue());
                fillGridProduto();
                bStatus.Content = string.Empty;
            }
            catch (Exception)
            {
                // Every failure here, validation messages included, opens the exception overlay
                // instead of writing the message to bStatus.
                showExceptionGrid();
            }
        }

        private void btnAdicinonar_Produto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                addItem();
                clearBusca();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// fillItem on a blank product resets masks, price and quantity; the quantity, count
        /// quantity and total are then emptied so the next entry starts blank, and focus returns to
        /// the code box.
        /// </summary>
        private void clearBusca()
        {
            this.selProduto = new Produto();
            fillItem();
            txtQtde.EditValue = string.Empty;
            txtQtdeConf.EditValue = string.Empty;
            txtValor_Total.EditValue = string.Empty;
            txtCodProduto.Focus();
            txtCodProduto.SelectAll();
        }

        /// <summary>
        /// Checks run in order: service products, missing code, quantity not above zero, an already
        /// effective or received transfer, and finally stock.
        /// </summary>
        private void validProduto_Campos()
        {
            if (selProduto.isServico())
                throw new ExceptionFP("Não é possível adicionar serviço em transferências.");

            if (txtCodProduto.DisplayText.isEmpty())
                throw new ExceptionFP("Informe o produto.");

            if (txtQtde.DisplayText.isEmpty() || txtQtde.getDecimalValue().isLessThanEqualToZero())
                throw new ExceptionFP("Informe a quantidade.");

            // Effectiveness is read through the BLL by Ide while the received flag comes from the
            // object in memory.
            if (TransferenciaBLL.isEfetivado(selObj.Ide) || selObj.Recebido)
                throw new ExceptionFP("Transferência já efetivada, não é possível alterar itens.");

            // The stock check runs only when the config disallows products without stock; for
            // example stock 5 and quantity 7 gives -2 and is rejected, while quantity 5 gives 0
            // and passes.
            if(!configTela.Produto_Sem_Estoque)
            {
                decimal qtdeEstoque = Estoque_AtualBLL.getEstoque__Qtde(Login.get.Filial.Codigo, selProduto);
                if ((qtdeEstoque - App.getDecimalTextBox(txtQtde.DisplayText)).isLessThanZero())
                    throw new ExceptionFP("Produto não possui estoque suficiente");
            }
        }

        /// <summary>
        /// Items of Tipo "C" are never listed; at the destination branch the grid is bound only
        /// when the transfer is FINALIZADA or the user may see products during the count, otherwise
        /// its ItemsSource is left unchanged.
        /// </summary>
        private void fillGridProduto()
        {
            if (!Login.get.Filial.Codigo.Equals(selObj.Destino.Codigo) || selObj.Situacao.Equals(Transferencia.SITUACAO.FINALIZADA.toInt()) || CommonBLL.valPermissaoBool(Tela.Conferencia_Transf_Visualizar_Produtos, Tipo.Existe))
                gridTransferencia_Produto.ItemsSource = selObj.Transferencia_Produtos.Where(i => !i.Tipo.Equals("C"));
            gridTransferencia_Produto.RefreshData();
        }

        private void clearForm()
        {
            // A new transfer starts with an empty Ide, a copy of the logged-in branch as origin,
            // the current time and the bridge setting as its confirmation default.
            selObj = new Transferencia() { Ide = Guid.Empty, Origem = Login.get.copyFilial, Data = DateTime.Now, Confirmacao_Recebimento = Login.get.BridgeOn };
            selProduto = new Produto();
            // Zero quantities make fillItem below set its default quantity of 1.
            txtQtde.EditValue = 0M;
            txtQtdeConf.EditValue = 0M;
            fillItem();
            // The count tabs are hidden before fillForm, which shows them again only for a
            // transfer at the destination that already has a count.
            TabControl.HideTabItem(2, true);
            TabControl.HideTabItem(3, true);
            fillForm();
            if (TabControl.SelectedIndex.isNotZero())
            {
                TabControl.SelectedIndex = 0;
                // DoEvents processes the tab switch before focus moves to the destination box.
                App.DoEvents();
            }
            txtFilial_Destino.Focus();
            bStatus.Content = string.Empty;
        }

        /// <summary>
        /// Opens the linked outgoing movement without a modal dialog, only for a saved transfer
        /// with a movement and only from the origin branch; the movement is reloaded through
        /// MovimentoBLL.get rather than taken from selMovimento.
        /// </summary>
        private void callVisualizarSequencia()
        {
            bStatus.Content = string.Empty;
            try
            {
                if (selObj.Ide.isEmpty())
                    throw new ExceptionFP("Selecione uma transferência.");
                if (selMovimento.Ide.isEmpty())
                    throw new ExceptionFP("Não há movimento vinculado à transferência.");
                if (!Login.get.Filial.Codigo.Equals(selObj.Filial_Origem))
                    throw new ExceptionFP("Só é permitido visualizar a saída logado na filial de origem da transferência.");
                SaidaUI sui = new SaidaUI(MovimentoBLL.get(selMovimento.Ide));
                sui.Show();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biSalvar_ItemClick(object sender, ItemClickEventArgs e)
        {
            saveForm();
        }

        private void gridTransferencia_Produto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Delete))
                delProdutoGrid();
        }

        /// <summary>
        /// Removes the selected item through TransferenciaBLL and rebinds the grid.
        /// </summary>
        private void delProdutoGrid()
        {
            try
            {
                validSelectedRow();
                TransferenciaBLL.delTransferenciaProduto(selObj, (Transferencia_Produto)gridTransferencia_Produto.SelectedItem);
                fillGridProduto();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biConfigurar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // configTela is not re-read here after the dialog closes.
                Transferencia_ConfigUI transferencia_Config = new Transferencia_ConfigUI();
                transferencia_Config.ShowDialog();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biEfetivar_ItemClick(object sender, ItemClickEventArgs e)
        {
            callEfetivar();
        }

        /// <summary>
        /// When receipt confirmation is required and the user lacks the permission, a supervisor
        /// password dialog must validate; the authorizing user is logged, and a cancelled dialog
        /// aborts with "Transferência não efetivada."
        /// </summary>
        private void callEfetivar()
        {
            try
            {
                if (selObj.Confirmacao_Recebimento && !CommonBLL.valPermissao(Tela.Efetivar_Transferencia, Tipo.Existe, Login.get.User))
                {
                    Venda_RapidaUI_ExigeSenhaUser senhauser = new Venda_RapidaUI_ExigeSenhaUser(Tela.Efetivar_Transferencia) { Owner = this };
                    senhauser.ShowDialog();
                    if (senhauser.blnValidado)
                        LogBLL.save(Tipo.Existe, string.Format("Autorizou a transferência {0} da filial {1} para {2}", selObj.getSeqOrIde, selObj.Filial_Origem.ToString(), selObj.Filial_Destino.ToString()), Tela.Efetivar_Transferencia, senhauser.userLiberou);
                    else
                        throw new ExceptionFP("Transferência não efetivada.");
                }
                fillObject();
                // efetivar returns the updated transfer, which replaces selObj before fillForm
                // shows it.
                selObj = TransferenciaBLL.efetivar(selObj);
                fillForm();
                LogBLL.save(Tipo.Existe, string.Format("Efetivou a transferência {0} da filial {1} para {2}", selObj.getSeqOrIde, selObj.Filial_Origem.ToString(), selObj.Filial_Destino.ToString()), Tela.Efetivar_Transferencia, Login.get.User);
                bStatus.Content = "Transferência efetivada.";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biDesefetivar_ItemClick(object sender, ItemClickEventArgs e)
        {
            callDesefetivar();
        }

        /// <summary>
        /// Undoes the effective state through a transaction and refreshes the form from selObj;
        /// this path has no permission prompt.
        /// </summary>
        private void callDesefetivar()
        {
            try
            {
                fillObject();
                TransferenciaBLL.desefetivarTransferenciaTransaction(selObj);
                fillForm();
                bStatus.Content = "Transferência desefetivada!";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Same supervisor-password gate as callEfetivar, but checked against the receive
        /// permission; the BLL result is not reassigned, so fillForm reads the selObj instance that
        /// was passed in.
        /// </summary>
        private void callConfirmar()
        {
            try
            {
                if (selObj.Confirmacao_Recebimento && !CommonBLL.valPermissao(Tela.Receber_Transferencia, Tipo.Existe, Login.get.User))
                {
                    Venda_RapidaUI_ExigeSenhaUser senhauser = new Venda_RapidaUI_ExigeSenhaUser(Tela.Receber_Transferencia) { Owner = this };
                    senhauser.ShowDialog();
                    if (senhauser.blnValidado)
                        LogBLL.save(Tipo.Existe, string.Format("Autorizou a transferência {0} da filial {1} para {2}", selObj.getSeqOrIde, selObj.Filial_Origem.ToString(), selObj.Filial_Destino.ToString()), Tela.Efetivar_Transferencia, senhauser.userLiberou);
                    else
                        throw new ExceptionFP("Transferência não confirmada.");
                }
                TransferenciaBLL.confirmarTransaction(selObj);
                fillForm();
                LogBLL.save(Tipo.Existe, string.Format("Confirmou a transferência {0} da filial {1} para {2}", selObj.getSeqOrIde, selObj.Filial_Origem.ToString(), selObj.Filial_Destino.ToString()), Tela.Receber_Transferencia, Login.get.User);
                bStatus.Content = "Transferência confirmada.";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Generating an outgoing movement needs a saved transfer, the origin branch, a priced
        /// transfer and no non-cancelled item with a total of zero or less.
        /// </summary>
        private void validGerarSaida()
        {
            if (selObj.Ide.isEmpty())
                throw new ExceptionFP("Salve a transferência.");
            if (!Login.get.Filial.Codigo.Equals(selObj.Filial_Origem))
                throw new ExceptionFP("Só é permitido gerar saídas logado na filial de origem da transferência.");
            if (!configTela.Transferencia_Com_Preco)
                throw new ExceptionFP("Só é permitido gerar saídas para transferências com preço.");
            if (selObj.TransferenciaProdutoOnlyNaoCancelado.Any(i => i.Valor_Total.isLessThanEqualToZero()))
                throw new ExceptionFP("Não é possível gerar saídas de produtos com valor zerado");
        }

        /// <summary>
        /// The movement is generated only when the selection dialog returns true; it is then opened
        /// modally and fillMovimentoNF runs afterwards to show its sequence and NF number.
        /// </summary>
        private void callGerarSaida()
        {
            try
            {
                validGerarSaida();
                using (Transferencia_DadosParaSaidaUI uiSelecao = new Transferencia_DadosParaSaidaUI())
                {
                    uiSelecao.ShowDialog();
                    if (uiSelecao.DialogResult.HasValue && uiSelecao.DialogResult.Value)
                    {
                        Movimento mov = TransferenciaBLL.gerarSaida(selObj, uiSelecao.selOperacao, uiSelecao.selCli_For);
                        SaidaUI p = new SaidaUI(mov);
                        p.ShowDialog();
                        fillMovimentoNF();
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions go on to the caller; biGerarSaida_ItemClick shows them in bStatus.
                throw;
            }
        }

        /// <summary>
        /// Only local state changes: the situation becomes CONFIRMACAO_EM_ANDAMENTO and the count
        /// tabs open; nothing is stored until the transfer is saved.
        /// </summary>
        private void callConferir()
        {
            try
            {
                selObj.Situacao = Transferencia.SITUACAO.CONFIRMACAO_EM_ANDAMENTO.toInt();
                bbilConferencia.IsVisible = false;
                cbSituacao.selectIndexFromStringValue(selObj.Situacao.ToString());
                TabControl.ShowTabItem(2, true);
                TabControl.ShowTabItem(3, true);
                TabControl.SelectedIndex = 2;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        
        private void biFechar_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// F10 is read from SystemKey because WPF reports F10 as Key.System; the other shortcuts
        /// are F3 save, F5 new, F8 make effective, F9 confirm, F10 start count and F11 print.
        /// </summary>
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F3))
                saveForm();
            else if (e.Key.Equals(Key.F5))
                clearForm();
            else if (e.Key.Equals(Key.F8))
                callEfetivar();
            else if (e.Key.Equals(Key.F9))
                callConfirmar();
            else if (e.SystemKey.Equals(Key.F10))
                callConferir();
            else if (e.Key.Equals(Key.F11))
                callImprimir();
        }

        private void txtFilial_Destino_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchFilial(txtFilial_Destino.DisplayText);
        }

        private void txtFilial_Destino_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The destination branch is loaded from the typed number and stored straight into
                // selObj, with no call to fillObject.
                selObj.Destino = FilialBLL.get(txtFilial_Destino.getIntValue());
                fillFilial_Destino();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtFilial_Destino_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callSearchFilial(txtFilial_Destino.DisplayText);
        }

        private void txtSearchFilial_Destino_Click(object sender, RoutedEventArgs e)
        {
            callSearchFilial(txtFilial_Destino.DisplayText);
        }

        /// <summary>
        /// The typed text becomes the search's starting filter, and whatever branch the dialog
        /// holds in filialSelected becomes the destination.
        /// </summary>
        private void callSearchFilial(string start_filtro)
        {
            using (FilialUI_Search search = new FilialUI_Search(start_filtro))
            {
                search.Owner = this;
                search.ShowDialog();
                selObj.Destino = search.filialSelected;
                fillFilial_Destino();
            }
        }

        private void fillFilial_Destino()
        {
            // A branch code of zero is shown as an empty box rather than "0".
            txtFilial_Destino.EditValue = selObj.Destino.Codigo.isZero() ? string.Empty : selObj.Destino.Codigo.ToString();
            lblFilial_Destino_Nome.Label = selObj.Destino.Nome;
        }

        /// <summary>
        /// The total is recomputed on every key release, and Return adds the item and clears the
        /// entry.
        /// </summary>
        private void txtValor_Unit_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                fillTotal();
                if (e.Key.Equals(Key.Return))
                {
                    addItem();
                    clearBusca();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtValor_Unit_LostFocus(object sender, RoutedEventArgs e)
        {
            fillTotal();
        }

        private void txtQtde_LostFocus(object sender, RoutedEventArgs e)
        {
            fillTotal();
        }

        private void biConfirmar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                callConfirmar();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biConferencia_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                callConferir();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        
        /// <summary>
        /// fillItem runs inside the try block, so its grade exception is shown on the status bar.
        /// </summary>
        private void cbxTabela_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                fillItem();
                // Return in the price table box adds the current item with the price just
                // refreshed.
                if (e.Key.Equals(Key.Return))
                {
                    addItem();
                    clearBusca();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The item tab (index 1) focuses the product code; every other tab focuses the destination
        /// branch.
        /// </summary>
        private void DXTabControl_SelectionChanged(object sender, TabControlSelectionChangedEventArgs e)
        {
            if (e.NewSelectedIndex.Equals(1))
                txtCodProduto.Focus();
            else
                txtFilial_Destino.Focus();
        }
        
        private void biNovo_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.clearForm();
        }
        
        /// <summary>
        /// KeyDown fires before the key changes the text, so this fillTotal uses the previous
        /// quantity; txtQtde_KeyUp recomputes after the change.
        /// </summary>
        private void txtQtde_KeyDown(object sender, KeyEventArgs e)
        {
            fillTotal();
            try
            {
                if (e.Key.Equals(Key.Return))
                {
                    addItem();
                    clearBusca();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtQtde_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                fillTotal();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biImprimir_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                callImprimir();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Without print permission a supervisor password is asked for and a refusal returns
        /// silently; the form is saved before printing, and since saveForm catches its own errors
        /// the report still opens after a failed save, provided isValidForPrint does not throw.
        /// </summary>
        private void callImprimir()
        {
            try
            {
                #region Permissao
                if (!CommonBLL.valPermissao(Tela.Imprimir_Transferencia, Tipo.Existe, Login.get.User))
                    if (!callLiberarPassword(Tela.Imprimir_Transferencia, Tipo.Existe))
                        return;
                #endregion Permissao
                if (selObj.Ide.isEmpty())
                    throw new ExceptionFP("Nenhuma transferência selecionada para impressão.");
                saveForm();
                TransferenciaBLL.isValidForPrint(selObj);
                RelTransferenciaUIResult visualizarRelatorio = new RelTransferenciaUIResult(selObj, configTela.Transferencia_Com_Preco);
                visualizarRelatorio.Show();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biGerarSaida_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                callGerarSaida();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchSeq_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callVisualizarSequencia();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biTicket_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Changing the price table refills the item so that its unit price and total follow the
        /// new table.
        /// </summary>
        private void cbTabela_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                fillItem();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Returns true only when the password dialog validates; a dialog that throws leaves the
        /// result false and puts the message in bStatus.
        /// </summary>
        public bool callLiberarPassword(Tela telaPermissao, Tipo type = Tipo.Existe, bool validaPermissaoNegativa = false)
        {
            bool bln_return = false;
            try
            {
                Venda_RapidaUI_ExigeSenhaUser exigeSenha = new Venda_RapidaUI_ExigeSenhaUser(telaPermissao, type, validaPermissaoNegativa) { Owner = this };
                exigeSenha.ShowDialog();
                bln_return = exigeSenha.blnValidado;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            return bln_return;
        }

        /// <summary>
        /// Up arrow loads the typed code exactly and opens the grade picker, or raises an error
        /// when no product has that code; Down arrow opens the search.
        /// </summary>
        private void txtCodProdutoConf_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down))
                    callSearchProdutoConf();
                else if (e.Key.Equals(Key.Up))
                {
                    selProduto = ProdutoBLL.get(txtCodProdutoConf.DisplayText);
                    if (selProduto.Codigo.isNotEmpty())
                        callGradeProdutoConf(txtCodProdutoConf.DisplayText);
                    else throw new Exception("Não foi possível encontrar um produto com esse código digitado");
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCodProdutoConf_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_handler)
                {
                    _handler = false;
                    return;
                }
                // Unlike the item tab, emptiness is tested on DisplayText without trimming.
                selProduto = txtCodProdutoConf.DisplayText.isNotEmpty() ? ProdutoBLL.getAllCodigoForMovimento(txtCodProdutoConf.DisplayText) : new Produto();
                fillItemConf();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCodProdutoConf_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                getItemToAddConf();
        }

        private void txtSearchProdutoConf_Click(object sender, RoutedEventArgs e)
        {
            callSearchProdutoConf();
        }

        private void txtQtdeConf_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                getItemToAddConf();
        }

        private void gridTransferencia_ProdutoConf_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Delete))
                delProdutoGridConf();
        }

        private void btnAdicinonar_ProdutoConf_Click(object sender, RoutedEventArgs e)
        {
            getItemToAddConf();
        }

        /// <summary>
        /// Same search flow as the item tab, but the result feeds fillItemConf, which has no price
        /// or total.
        /// </summary>
        private void callSearchProdutoConf()
        {
            try
            {
                superBuscaProdutoParameter.configBuscaInlcuirInsumo();
                using (ProdutoSearchUI search = new ProdutoSearchUI(txtCodProdutoConf.DisplayText, superBuscaProdutoParameter))
                {
                    search.Owner = this;
                    search.ShowDialog();
                    selProduto = search.selectedObject;
                    if (selProduto.Ide.isEmpty())
                        txtCodProduto.focusAndSelectAll();
                    fillItemConf();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Relies on selProduto already being loaded by the caller; afterwards the chosen grade's
        /// code is shown in the count code box.
        /// </summary>
        private void callGradeProdutoConf(string codigo)
        {
            try
            {
                using (ProdutosUI_SearchGrade uiGrade = new ProdutosUI_SearchGrade(selProduto))
                {
                    uiGrade.Owner = this;
                    bool? dialog = uiGrade.ShowDialog();
                    selProduto = uiGrade.selProduto;
                    txtCodProdutoConf.EditValue = selProduto.SelectedGrade.Codigo.ToString();
                    fillItemConf();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        
        /// <summary>
        /// Loads the product for counting without any price; validaQtde is read before the code box
        /// is overwritten, and a leading "*" or manual quantity mode sends focus to the count
        /// quantity.
        /// </summary>
        private void fillItemConf()
        {
            bool validaQtde = txtCodProdutoConf.DisplayText.isNotEmpty() ? ((txtCodProdutoConf.DisplayText.First().ToString().Equals("*")) || configTela.QtdeManual) : false;
            if (selProduto.isGrade() && selProduto.SelectedGrade.Codigo.isEmpty())
            {
                txtCodProdutoConf.EditValue = selProduto.Codigo;
                throw new ExceptionFP("Produto de grade. Pressione seta para cima para escolher a grade.");
            }

            maskValor = selProduto.getMaskValor;
            maskQtde = selProduto.getMaskQtde;

            // A count quantity of zero becomes 1; a quantity already typed is kept.
            txtQtdeConf.EditValue = txtQtdeConf.getDecimalValue().isZero() ? 1 : txtQtdeConf.EditValue;
            txtQtdeConf.Mask = maskQtde;
            
            txtCodProdutoConf.EditValue = selProduto.getCodigo_PadraoFilial;
            lblProduto_NomeConf.Label = selProduto.getNome;

            if (validaQtde)
                txtQtdeConf.focusAndSelectAll();
        }

        private void addItemConf()
        {
            // Passes the typed count quantity for selProduto to
            // TransferenciaBLL.addOrIncrementaItemConferencia, then rebinds the count grid.
            TransferenciaBLL.addOrIncrementaItemConferencia(selObj, selProduto, txtQtdeConf.getDecimalValue());
            fillGridProdutoConf();
            bStatus.Content = string.Empty;
        }

        /// <summary>
        /// Return in the code or quantity box, or the add button, strips a leading "*", looks up,
        /// fills, adds and clears; for example "*789" with 3 in the quantity box counts 3 units of
        /// 789, and with the box empty it counts 1.
        /// </summary>
        private void getItemToAddConf()
        {
            try
            {
                if (txtCodProdutoConf.DisplayText.isNotEmpty())
                {
                    string codigo = txtCodProdutoConf.DisplayText;
                    if (codigo.First().ToString().Equals("*"))
                        codigo = codigo.Substring(1);
                    selProduto = txtCodProdutoConf.DisplayText.isNotEmpty() ? ProdutoBLL.getAllCodigoForMovimento(codigo) : new Produto();
                    fillItemConf();
                    addItemConf();
                    clearBuscaConf();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// In a blind count (destination branch, Situacao other than 4, no permission to see
        /// products) only rows already counted above zero appear; otherwise every row except Tipo
        /// "C" is listed.
        /// </summary>
        private void fillGridProdutoConf()
        {
            if (Login.get.Filial.Codigo == selObj.Destino.Codigo && !selObj.Situacao.Equals(4) && !CommonBLL.valPermissaoBool(Tela.Conferencia_Transf_Visualizar_Produtos, Tipo.Existe))
                gridTransferencia_ProdutoConf.ItemsSource = selObj.Transferencia_Produtos.Where(i => !i.Tipo.Equals("C") && i.Qtde_Conferencia.isGreaterThanZero());
            else
                gridTransferencia_ProdutoConf.ItemsSource = selObj.Transferencia_Produtos.Where(i => !i.Tipo.Equals("C"));
            gridTransferencia_ProdutoConf.RefreshData();
        }

        private void clearBuscaConf()
        {
            // Only the count fields are cleared; the item-tab fields are left as they are.
            this.selProduto = new Produto();
            lblProduto_NomeConf.Label = string.Empty;
            txtQtdeConf.EditValue = string.Empty;
            txtCodProdutoConf.EditValue = string.Empty;
            txtCodProdutoConf.focusAndSelectAll();
        }

        private void delProdutoGridConf()
        {
            try
            {
                validSelectedRowConf();
                // The Ide is read as the display text of the first selected row's "Ide" column and
                // parsed as a Guid; text that is not a Guid throws FormatException, which is shown
                // in bStatus.
                string ide = gridTransferencia_ProdutoConf.GetCellDisplayText(int.Parse(tableViewProdutosConf.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableViewProdutosConf.Grid.Columns["Ide"]).ToString();
                // The row is removed from selObj in memory, not through a BLL call.
                selObj.delTransferencia_Produto_Conferencia(Guid.Parse(ide));
                fillGridProdutoConf();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void validSelectedRowConf()
        {
            if (tableViewProdutosConf.Grid.GetSelectedRowHandles().Length != 1)
                throw new ExceptionFP("Selecione um registro.");
        }

        /// <summary>
        /// A double click loads the row's product and counted quantity into the count fields so the
        /// user can enter a new value.
        /// </summary>
        private void tableViewProdutosConf_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            editProdutoConferencia(gridTransferencia_ProdutoConf.getStringValueFromSelectedItem("Produto.Codigo"));
        }

        private void editProdutoConferencia(string codigoProduto)
        {
            Produto prod = ProdutoBLL.get(codigoProduto);
            if (prod.Ide.isNotEmpty())
            {
                txtCodProdutoConf.EditValue = prod.Codigo;
                lblProduto_NomeConf.Label = prod.Nome;
                txtQtdeConf.EditValue = gridTransferencia_ProdutoConf.getDecimalValueFromSelectedItem("getStrQtdeConferencia");
                txtQtdeConf.Mask = prod.getMaskQtde;
                txtQtdeConf.focusAndSelectAll();
            }
        }

        /// <summary>
        /// The inner catch reports errors and the outer finally hides the splash screen whether the
        /// import succeeds or fails.
        /// </summary>
        private void btnImportar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                try
                {
                    int notFound = 0;
                    validConferencia();
                    App.setSplashScreen("Aguarde, carregando arquivo de contagem...");
                    // The collector file yields products carrying QtdeColetada plus the codes that
                    // were not found; each found product is passed to the same BLL call as a
                    // manual count entry.
                    List<Produto> listaProd = MovimentoBLL.readArquivoColetor(selMovimento, txtArquivo.DisplayText, out List<string> produtosNotFound);
                    notFound = produtosNotFound?.Count ?? 0;
                    foreach (Produto itemProduto in listaProd)
                    {
                        TransferenciaBLL.addOrIncrementaItemConferencia(selObj, itemProduto, itemProduto.QtdeColetada);
                    }
                    // The form is saved when the linked movement has sequence zero.
                    if (selMovimento.Sequencia.isZero())
                        saveForm();
                    App.setSplashScreen("Aguarde, atualizando itens na contagem...", false);
                    fillGridProdutoConf();
                    clearBuscaConf();
                    txtArquivo.EditValue = string.Empty;
                    txtCodProdutoConf.Focus();
                    // The not-found error is raised only after the grid is refreshed, so found
                    // items stay counted; for example 3 missing codes give "3 produtos não
                    // encontrados."
                    if (notFound.isGreaterThanZero())
                        throw new ExceptionFP(string.Format("{0} produtos não encontrados.", produtosNotFound.Count));
                }
                catch (Exception ex)
                {
                    bStatus.Content = ex.getExceptionMessage();
                }
            }
            finally
            {
                App.hideSplashScreen();
            }
        }

        private void btnLocalizarArquivoColetor_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            // The first filter, text and CSV count files, is selected by default; the second
            // allows any file.
            openFileDialog1.Filter = "Arquivo de Contagem (*.txt,*.csv)|*.txt; *.csv|Todos Arquivos (*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            if (openFileDialog1.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
                txtArquivo.EditValue = openFileDialog1.FileName;
        }

        private void validConferencia()
        {
            // A count cannot change once the linked movement is effective.
            if (selMovimento.Efetivado)
                throw new ExceptionFP("Operação já efetivada não é permitido alterar");
        }

        private void chkQtdManual_EditValueChanged(object sender, RoutedEventArgs e)
        {
            // Changes only the in-memory config; saveForm stores it. The cast needs a non-null
            // EditValue.
            configTela.QtdeManual = (bool)chkQtdManual.EditValue;
        }

        /// <summary>
        /// Shows the error overlay and disables the entry controls until it is dismissed; focus
        /// goes to the OK button so its Escape handler can close the overlay.
        /// </summary>
        private void showExceptionGrid()
        {
            gridException.Visibility = Visibility.Visible;
            lblDeleteLinha1.Visibility = lblDeleteLinha2.Visibility = Visibility.Hidden;
            txtQtde.IsEnabled = txtQtdeConf.IsEnabled = txtCodProduto.IsEnabled = btnAdicinonar_Produto.IsEnabled = false;
            btnGridExceptionOk.Focus();
        }

        private void fechar_GridExcpetion()
        {
            // Closing the overlay clears both quantity boxes and enables the entry controls again.
            txtQtde.EditValue = txtQtdeConf.EditValue = string.Empty;
            txtQtde.IsEnabled = txtQtdeConf.IsEnabled = txtCodProduto.IsEnabled = btnAdicinonar_Produto.IsEnabled = true;
            gridException.Visibility = Visibility.Collapsed;
            lblDeleteLinha1.Visibility = lblDeleteLinha2.Visibility = Visibility.Visible;
        }

        private void gridExceptionOk_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
                fechar_GridExcpetion();
        }

        private void btnGridExceptionOk_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton.Equals(MouseButtonState.Pressed))
                fechar_GridExcpetion();
        }

        private void BiEtiquetas_ItemClick(object sender, ItemClickEventArgs e)
        {
            bStatus.Content = string.Empty;
            // Labels are scheduled only after the user answers Yes.
            if (MessageBox.Show("Deseja gerar as etiquetas para essa transferência?", "Geração de etiquetas", MessageBoxButton.YesNo).Equals(MessageBoxResult.Yes))
                callAgendarImpressaoEtiquetas();
        }

        private void callAgendarImpressaoEtiquetas()
        {
            try
            {
                // Schedules label printing for the transfer, passing the flag from the inbound
                // config that controls generation of related labels.
                EtiquetaBLL.createAgendamentoImpressao(selObj, configTelaEntrada.DesabilitarGeracaoEtiquetaRelacionado);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
    }
}
