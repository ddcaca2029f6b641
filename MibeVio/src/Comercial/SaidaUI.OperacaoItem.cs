/*
 * Handles field-by-field editing on an outgoing movement window: picking the operation, the
 * salesperson and the item being added, with its quantity, unit price and discount. Each lookup
 * field resolves its value in one of two ways. On LostFocus it calls a BLL method; otherwise a
 * modal search window opens from a button or the Down arrow. The result is stored on selObject or
 * selProduto, and a fill method copies it back into the controls and sets blnAlterado. Choosing an
 * operation runs fillOS, which shows or clears the service-order tab. Item edits pass through
 * fillItem and then fillItemCalculate, which share the _handler flag and the totals shown on
 * screen.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.XtraPrinting;
using Entity;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial {
    public partial class SaidaUI : DevExpress.Xpf.Core.ThemedWindow {

        #region Editar/Adicionar Cliente

        /// <summary>
        /// Delegates to callEditCliente.
        /// </summary>
        private void editCliente_Click(object sender, RoutedEventArgs e) {
            callEditCliente();
        }

        #endregion

        #region Operacao
        /// <summary>
        /// Copies selObject.Operacao into the code box and name label and marks the form as
        /// changed. A code of 0 is shown as an empty box instead of "0". When a real operation is
        /// set and product rows already exist, they are refilled. fillOS runs in every case, so the
        /// service-order section always follows the current operation.
        /// </summary>
        private void fillOperacao() {
            txtOperacao.Text = selObject.Operacao.Codigo.ToString();
            lblOperacao__Nome.Label = selObject.Operacao.Nome;

            blnAlterado = true;

            if (selObject.Operacao.Codigo == 0)
                txtOperacao.Text = string.Empty;
            else if (selObject.Produtos.Count > 0)
                fillListProdutos();

            fillOS();
        }

        /// <summary>
        /// Shows the OS details tab when selObject is a service order and loads every OS field from
        /// Movimento_OS. Otherwise it collapses the tab and blanks the same fields, so values from
        /// a previous operation do not linger.
        /// </summary>
        private void fillOS() {

            if (selObject.isOrdemServico()) {

                taiProdutos.IsTabStop = true;
                taiDetalhesOS.Visibility = Visibility.Visible;
                lblCodigoOS.Label = selObject.Movimento_OS.Codigo_OS;
                // The type and situation combos are matched by Ide against the tiposOS and
                // situacaoOS lists, not by object reference.
                cbxTipoOS.SelectedItem = tiposOS.Find(i => i.Ide.Equals(selObject.Movimento_OS.OS_Tipo.Ide));
                cbxSituacaoOS.SelectedItem = situacaoOS.Find(i => i.Ide.Equals(selObject.Movimento_OS.OS_Situacao.Ide));
                cbxPrioridade.selectIndexFromStringValue(selObject.Movimento_OS.Prioridade.ToString());
                txtResponsavel.EditValue = selObject.Movimento_OS.Responsavel;
                txtCadastroOS.EditValue = selObject.Movimento_OS.Cadastro_Data.toDateTimeOrNull();
                txtPrevisao.EditValue = selObject.Movimento_OS.Data_Prevista_Conclusao.toDateTimeOrNull();
                txtConclusao.EditValue = selObject.Movimento_OS.Data_Conclusao.toDateTimeOrNull();
                txtProblemaRelatado.EditValue = selObject.Movimento_OS.Problema_Relatado;
                txtProblemaEncontrado.EditValue = selObject.Movimento_OS.Problema_Encontrado;
                // The pickup date is written only when it is not the default date; an unset date
                // leaves the editor's current value in place.
                if (!selObject.Movimento_OS.Data_Retirada.isDefaultDate())
                    txtDataRetirada.EditValue = selObject.Movimento_OS.Data_Retirada;
                txtRetiradoPor.EditValue = selObject.Movimento_OS.Retirado_Por;

                fillClienteOS();
                fillCampoPersonalizadoOS();
            }
            else {
                taiProdutos.IsTabStop = false;
                taiDetalhesOS.Visibility = Visibility.Collapsed;
                lblCodigoOS.Label = string.Empty;
                cbxTipoOS.SelectedItem = null;
                cbxSituacaoOS.SelectedItem = null;
                cbxPrioridade.SelectedItem = null;
                txtResponsavel.EditValue = string.Empty;
                txtCadastroOS.EditValue = string.Empty;
                txtPrevisao.EditValue = string.Empty;
                txtConclusao.EditValue = string.Empty;
                txtProblemaRelatado.EditValue = string.Empty;
                txtProblemaEncontrado.EditValue = string.Empty;
                txtDataRetirada.EditValue = string.Empty;
                txtRetiradoPor.EditValue = string.Empty;
                fillClienteOS();
            }

            // Equipment, border and enabled state are refreshed in both branches.
            fillEqpto();

            fillBorderOS();

            // After the movement is Efetivado, the OS data, problem and equipment groups become
            // read-only.
            layDadosOS.IsEnabled = layProblemasOS.IsEnabled = layEquipamentosOS.IsEnabled = !selObject.Efetivado;

            // This also runs for non-OS movements, so selObject.Movimento_OS must be non-null
            // whatever the operation type.
            if (selObject.Movimento_OS.Fechada)
                txtConclusao.IsEnabled = false;
        }

        /// <summary>
        /// Opens the operation search dialog with the typed text and the 'S' filter. It then
        /// assigns the dialog's selectedObject and refreshes through fillOperacao.
        /// </summary>
        private void callSearchOperacao(string start_filtro) {
            using (MibeVio.Configuracoes.OperacaoUIs.OperacaoSearchUI window = new MibeVio.Configuracoes.OperacaoUIs.OperacaoSearchUI(start_filtro, 'S'.ToString())) {
                var retorno = window.ShowDialog();

                selObject.Operacao = window.selectedObject;

                fillOperacao();
            }
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e) {
            callSearchOperacao(txtOperacao.Text);
        }

        /// <summary>
        /// The Down arrow in the operation box opens the same search as the button.
        /// </summary>
        private void txtOperacao_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Down)
                callSearchOperacao(txtOperacao.Text);
        }

        /// <summary>
        /// A non-zero code that differs from the current operation is checked with
        /// FuncionarioBLL.validOperacao for the logged-in user, then loaded as a SAIDA operation.
        /// Re-entering the current code does nothing, and a zero value clears the operation. Any
        /// failure resets selObject.Operacao to a new Operacao: ExceptionFP messages go to the
        /// status bar and other exceptions to a message box.
        /// </summary>
        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e) {
            try {
                if (txtOperacao.getIntValue().isNotZero()) {
                    if (!txtOperacao.getIntValue().Equals(selObject.Operacao__Codigo)) {
                        BLL.FuncionarioBLL.validOperacao(Login.get.User, txtOperacao.getIntValue());
                        selObject.Operacao = BLL.OperacaoBLL.get(txtOperacao.getIntValue(), Operacao.ENTRADA_SAIDA.SAIDA);
                        fillOperacao();
                    }
                }
                else {
                    selObject.Operacao = new Operacao();
                    fillOperacao();
                }
            }
            catch (ExceptionFP ex) {
                selObject.Operacao = new Operacao();
                fillOperacao();
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                selObject.Operacao = new Operacao();
                fillOperacao();
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        #endregion

        #region Vendedor

        /// <summary>
        /// METODO PARA VERIFICAR O FUNCIONARIO
        /// CASO ESTEJA COM CODIGO, INFORMA O CODIGO 
        /// DO FUNCIONARIO SELECIONADO.
        /// </summary>
        private void verificaVendedor() {
            // Empty or non-numeric text clears the salesperson. A numeric code is loaded, checked
            // by validAlterarFuncionario against the client, and then assigned. An inactive
            // salesperson is cleared and reported through ExceptionFP, whose handler refills the
            // field and shows the message in the status bar.
            try {
                if (!string.IsNullOrEmpty(txtVendedor.Text)) {
                    int valor;
                    if (int.TryParse(txtVendedor.Text, out valor)) {
                        var vendedor = BLL.FuncionarioBLL.get(int.Parse(txtVendedor.Text));
                        BLL.Cli_ForBLL.validAlterarFuncionario(selObject.Cli_For, vendedor);
                        selObject.Vendedor = vendedor;
                        if (selObject.Vendedor.Inativo) {
                            selObject.Vendedor = new Funcionario();
                            fillVendedor();
                            throw new ExceptionFP("Vendedor informado está inativo");
                        }
                    }
                    else {
                        selObject.Vendedor = new Funcionario();
                    }
                }
                else {
                    selObject.Vendedor = new Funcionario();
                }

                fillVendedor();
                // Runs only on the success path, after the field shows the final salesperson.
                atualizaVendedorNosProdsSeNecessario();
            }
            catch (ExceptionFP ex) {
                fillVendedor();
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Mirrors selObject.Vendedor into the box and label in the same way as fillOperacao: code
        /// 0 shows as blank, and the form is marked changed.
        /// </summary>
        private void fillVendedor() {
            txtVendedor.Text = selObject.Vendedor.Codigo.ToString();
            lblVendedor__Nome.Label = selObject.Vendedor.Nome;

            blnAlterado = true;

            if (selObject.Vendedor.Codigo == 0)
                txtVendedor.Text = string.Empty;
        }

        /// <summary>
        /// CHAMADA DA TELA DE BUSCA DE FUNCIONARIO
        /// </summary>
        private void callSearchFuncionario(string start_filtro) {
            // Searching is refused when the client has a mandatory salesperson
            // (Vendedor_Obrigatorio code not 0), unless the user holds the
            // Altera_Vendedor_Obrigatorio_Cliente permission. The ExceptionFP propagates to the
            // event handlers, which put it in the status bar.
            try {
                if (!BLL.CommonBLL.valPermissao(Tela.Altera_Vendedor_Obrigatorio_Cliente, BLL.Tipo.Usuario, Login.get.User) && !selObject.Cli_For.Vendedor_Obrigatorio.Codigo.Equals(0))
                    throw new ExceptionFP("Não é possível alterar vendedor para clientes com vendedor obrigatório. Verifique sua permissão");

                using (MibeVio.Configuracoes.FuncionarioUIs.FuncionarioUI_Search window = new MibeVio.Configuracoes.FuncionarioUIs.FuncionarioUI_Search(start_filtro)) {
                    var retorno = window.ShowDialog();
                    selObject.Vendedor = window.selectedObject;
                    fillVendedor();
                }
            }
            catch (Exception) {
                throw;
            }
        }

        private void txtVendedor_PreviewKeyDown(object sender, KeyEventArgs e) {
            try {
                if (e.Key == Key.Down)
                    callSearchFuncionario(txtVendedor.Text);
            }
            catch (ExceptionFP ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtVendedor_LostFocus(object sender, RoutedEventArgs e) {
            verificaVendedor();
        }

        private void searchVendedor_Click(object sender, RoutedEventArgs e) {
            try {
                callSearchFuncionario(txtVendedor.Text);
            }
            catch (ExceptionFP ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }



        #endregion

        #region Codigo Produto

        /// <summary>
        /// METODO PARA CHAMADA DE BUSCA DE PRODUTO
        /// </summary>
        private void callSearchProduto(string start_filtro) {
            // Opens product search in SAIDA mode with superBuscaProdutoParameter. It writes the
            // branch-default code into txtCodigo and loads the item. Any exception, including
            // fillItem's ExceptionFP for a missing price table or grade, goes to the status bar.
            try {
                using (MibeVio.Estoque.ProdutoSearchUI window_ProdutoSearch = new MibeVio.Estoque.ProdutoSearchUI(start_filtro, superBuscaProdutoParameter, Entity.Configs.Produto_Search_Config.WINDOWS_PROD_SEARCH.SAIDA)) {
                    window_ProdutoSearch.ShowDialog();
                    selProduto = window_ProdutoSearch.selectedObject;
                    txtCodigo.Text = selProduto.getCodigo_PadraoFilial.ToString();
                    fillItem();
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Down opens product search. Up looks up the typed code and, if a product is found, opens
        /// the grade picker. fillItem rejects a grade product until SelectedGrade has a code.
        /// </summary>
        private void txtCodigo_PreviewKeyDown(object sender, KeyEventArgs e) {
            try {
                if (e.Key == Key.Down)
                    callSearchProduto(txtCodigo.Text);
                else if (e.Key == Key.Up) {
                    selProduto = BLL.ProdutoBLL.get(txtCodigo.Text);
                    if (!string.IsNullOrEmpty(selProduto.Codigo))
                        callGradeProduto(txtCodigo.Text);
                    else
                        throw new ExceptionFP("Não foi possível encontrar um produto com esse código digitado");
                }
            }
            catch (ExceptionFP ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Shows the grade picker for selProduto and takes back the product with its chosen
        /// SelectedGrade. The grade's code is put in the box before the item is filled.
        /// </summary>
        private void callGradeProduto(string codigo) {
            try {
                //select a grade
                using (MibeVio.Estoque.ProdutoUIs.ProdutosUI_SearchGrade tela = new MibeVio.Estoque.ProdutoUIs.ProdutosUI_SearchGrade(selProduto)) {
                    var retorno = tela.ShowDialog();
                    selProduto = tela.selProduto;
                    txtCodigo.Text = selProduto.SelectedGrade.Codigo.ToString();
                    fillItem();
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The status bar is cleared first so a message from an earlier attempt does not stay
        /// visible.
        /// </summary>
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;

            //BLOCK REPEAT EVENT
            try {
                // fillItem sets _handler just before moving focus to txtQtde. That focus move
                // raises this event, which would otherwise reload the product and reset quantity,
                // price and discount. The flag is consumed here, so only that one event is
                // skipped.
                if (_handler) {
                    _handler = false;
                    return;
                }

                // A non-blank code is resolved with getAllCodigoForMovimento. A blank box replaces
                // selProduto with a new Produto before fillItem runs.
                if (txtCodigo.getStringValue().Trim().isNotEmpty()) {
                    selProduto = BLL.ProdutoBLL.getAllCodigoForMovimento(txtCodigo.Text);

                    fillItem();
                }
                else {
                    selProduto = new Produto();

                    fillItem();
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }

        }
        #endregion

        #region LOGICA DE FATOR DE CONVERSÃO E VENDA POR DIMENSÃO
        /// <summary>
        /// Opens at most one of two dialogs. A product with a positive Fator opens the conversion
        /// dialog; otherwise a product sold by dimension opens the dimension dialog. Each flag
        /// stays set while its dialog is open, so a re-entrant call does not open a second one.
        /// </summary>
        private void callFatorConversaoOrVendaPorDimensaoUI() {
            try {
                if (!flagFatorConversao && selProduto.Fator > 0) {
                    flagFatorConversao = true;
                    var telaFatorConversao = new MibeVio.Comercial.SaidaUIs.FatorConversaoUI(selProduto, txtQtde.getDecimalValue());
                    telaFatorConversao.Owner = this;
                    var retorno = telaFatorConversao.ShowDialog().Value;

                    // On OK the typed quantity is replaced by the converted quantity; on cancel it
                    // stays as typed.
                    if (retorno)
                        txtQtde.EditValue = telaFatorConversao.qtdeConvertida;

                    flagFatorConversao = false;
                }
                else if (!flagVendaPorDimensao && selProduto.isVendaPorDimensao()) {
                    flagVendaPorDimensao = true;
                    var telaVendaPorDimensao = new MibeVio.Comercial.SaidaUIs.SaidaUIInformarDimensoes(selProduto, txtQtde.getDecimalValue()) { Owner = this };
                    var resultado = telaVendaPorDimensao.ShowDialog().Value;

                    // On OK the dialog's quantity replaces the typed one, and width, height and
                    // depth are kept in fields for later use.
                    if (resultado) {
                        txtQtde.EditValue = telaVendaPorDimensao.QtdeCalculada;
                        dimensaoLargura = telaVendaPorDimensao.dimensaoLargura;
                        dimensaoAltura = telaVendaPorDimensao.dimensaoAltura;
                        dimensaoProfundidade = telaVendaPorDimensao.dimensaoProfundidade;
                    }
                    flagVendaPorDimensao = false;
                }
            }
            catch (Exception ex) {
                // Both flags are cleared on failure; otherwise later calls could never open either
                // dialog again.
                flagFatorConversao = false;
                flagVendaPorDimensao = false;
                ex.getExceptionMessage();
            }
        }
        #endregion

        #region SearchCodigo
        private void searchCodigo_Click(object sender, RoutedEventArgs e) {
            callSearchProduto(txtCodigo.Text);
        }

        /// <summary>
        /// Does its work only when selProduto has a code. A price table must be selected, and a
        /// grade product must have a chosen grade, or an ExceptionFP is thrown before any control
        /// changes. Quantity starts at 1 and the unit price comes from getPrecoTabela for the
        /// selected table, so total and final start equal to the unit price. For example, a price
        /// of 12.50 shows 12.50 in all three boxes.
        /// </summary>
        private void fillItem() {
            if (!string.IsNullOrEmpty(selProduto.Codigo)){
                if (cbxTabela.SelectedItem == null)
                    throw new ExceptionFP("Selecione uma tabela de preço");

                if (selProduto.isGrade()) {
                    if (string.IsNullOrEmpty(selProduto.SelectedGrade.Codigo))
                        throw new ExceptionFP("Produto de grade pressione seta para cima para escolher a grade");
                }

                txtCodigo.EditValue = selProduto.getCodigo_PadraoFilial;
                lblProduto__Nome.Label = selProduto.getNome;

                TabelaPreco tab = (TabelaPreco)cbxTabela.SelectedItem;

                txtQtde.Text = "1";
                decimal preco = selProduto.getPrecoTabela(tab);
                string maskValor = selProduto.getMaskValor;
                string maskQtde = selProduto.getMaskQtde;
                txtValor_Unit.Text = preco.ToString(maskValor);
                txtValor_Total.Text = txtValor_Unit.DisplayText;
                txtValor_Total.Text = txtValor_Total.DisplayText;
                txtValor_Final.Text = txtValor_Unit.DisplayText;
                txtEstoqueAtual.EditValue = dcmEstoqueAtual.ToString(selProduto.getMaskQtde);

                // When the client has a discount or surcharge percentage, the client's discount
                // percent is loaded and turned into a value. For example, 10% on 12.50 gives 1.25,
                // and calculaDescontoValor then recalculates the final value.
                if (selObject.Cli_For.Desc_Percentual.isGreaterThanZero() || selObject.Cli_For.AcrescimoPercentual.isGreaterThanZero()) {
                    txtDesc_Perc.EditValue = selObject.Cli_For.Desc_Percentual;
                    calculaDescontoValor();
                }
                else {
                    double valor = 0;
                    txtDesc_Valor.EditValue = valor;
                    txtDesc_Perc.EditValue = valor;
                }

                txtCodigo.SelectAll();

                // Stock is queried for the logged-in branch and shown with the product's quantity
                // mask.
                dcmEstoqueAtual = BLL.Estoque_AtualBLL.getEstoque__Qtde(Entity.Login.get.Filial.Codigo, selProduto);
                txtEstoqueAtual.EditValue = dcmEstoqueAtual.ToString(selProduto.getMaskQtde);

                txtQtde.Mask = maskQtde;
                txtValor_Unit.Mask = maskValor;

                // Manufactured products load their composition. The change-composition button
                // appears only when the composition does not lower stock and allows changes.
                if (selProduto.Fabricado) {
                    selComposicao = BLL.ProdutoComposicaoBLL.getByProdutoToLight(selProduto.Codigo);

                    if (!selComposicao.BaixarEstoque && selComposicao.AlterarComposicao)
                        btnAlteraComposicao.Visibility = Visibility.Visible;
                    else
                        btnAlteraComposicao.Visibility = Visibility.Collapsed;
                }
                else {
                    selComposicao = new ProdutoComposicao();
                    btnAlteraComposicao.Visibility = Visibility.Collapsed;
                }
                btnAlteraImposto.Visibility = selProduto.PermiteAlterarImposto == true ? Visibility.Visible : Visibility.Collapsed;

                // Resets the complement text so a complement typed for the previous item is not
                // carried onto this one.
                strComplemento = string.Empty;
                if (selProduto.Complemento)
                    btnComplemento.Visibility = Visibility.Visible;
                else
                    btnComplemento.Visibility = Visibility.Collapsed;

                // Set just before focusing txtQtde so that the resulting txtCodigo LostFocus
                // returns early.
                _handler = true;
                txtQtde.Focus();
                txtQtde.SelectAll();
            }
            else {
                // With no product, every value box is reset to zero with a whole-number mask and
                // the code and name are cleared.
                txtQtde.Mask = "f0";
                txtQtde.Text = "0";
                txtValor_Unit.Text = "0";
                txtValor_Total.Text = "0";
                txtDesc_Valor.Text = "0";
                txtDesc_Perc.Text = "0";
                txtValor_Final.Text = "0";
                txtEstoqueAtual.EditValue = "0";

                lblProduto__Nome.Label = string.Empty;
                txtCodigo.Text = string.Empty;
                lblCodigo.Label = "Código";
            }

            // Applies in both branches: the unit price is editable only when the screen
            // configuration allows price changes.
            if (configTela.ProdAlteraPreco)
                txtValor_Unit.IsEnabled = true;
            else
                txtValor_Unit.IsEnabled = false;
        }

        #endregion

        #region Quantidade/Preço/Deconto

        /// <summary>
        /// Reads quantity, unit price and discount from the displayed text and computes total =
        /// quantity × unit price. The surcharge comes from calcDescontoOuAcrescimoAddItem with the
        /// client's AcrescimoPercentual and is stored in acrescimoProduto. Final = total − discount
        /// value + surcharge. For example, 3 × 10.00 with a 2.00 discount and no surcharge gives a
        /// total of 30.00 and a final of 28.00.
        /// </summary>
        private void fillItemCalculate(bool recalcDesconto = false) {

            decimal _quantidade = txtQtde.getDecimalValue();
            decimal _preco_unitario = App.getDecimalTextBox(txtValor_Unit.DisplayText);
            decimal _desc_percentual = App.getDecimalTextBox(txtDesc_Perc.DisplayText);
            decimal _desc_valor = App.getDecimalTextBox(txtDesc_Valor.DisplayText);
            decimal _acrescimo_Percentual = selObject.Cli_For.AcrescimoPercentual;
            var _valor_total = _quantidade * _preco_unitario;
            var _valor_total_init = _valor_total;
            acrescimoProduto = BLL.Movimento_ProdutoBLL.calcDescontoOuAcrescimoAddItem(0, _quantidade, _preco_unitario, _acrescimo_Percentual, false);
            var final = 0m;
            // With recalcDesconto the discount value is first rebuilt from the percentage on the
            // unrounded total and written back to its box. Without it, the discount value already
            // in the box is used as is.
            if (recalcDesconto) {
                _desc_valor = (_valor_total_init * _desc_percentual / 100).getRound();
                txtDesc_Valor.EditValue = _desc_valor;
                final = _valor_total - _desc_valor + acrescimoProduto;
            }
            else {
                final = _valor_total - _desc_valor + acrescimoProduto;
            }


            // Both totals are rounded to two decimals, midpoint away from zero, so 2.345 becomes
            // 2.35 before "n" formatting.
            txtValor_Total.Text = Math.Round(_valor_total, 2, MidpointRounding.AwayFromZero).ToString("n");
            txtValor_Final.Text = Math.Round(final, 2, MidpointRounding.AwayFromZero).ToString("n");
        }

        private void txtQtde_LostFocus(object sender, RoutedEventArgs e) {
            try {
                // Clears _handler so that a later LostFocus on the code box is not skipped if the
                // flag was left set.
                _handler = false;
                fillItemCalculate(false);
            }
            catch (ExceptionFP ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtPreco_Unit_LostFocus(object sender, RoutedEventArgs e) {
            try {
                fillItemCalculate(false);
            }
            catch (ExceptionFP ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtDesc_Perc_LostFocus(object sender, RoutedEventArgs e) {
            try {
                calculaDescontoValor();
            }
            catch (ExceptionFP ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Converts the discount percentage into a value from the total currently displayed, then
        /// recomputes the final value. For example, a total of 200.00 at 7.5% gives 15.00 after
        /// getRound. A percentage of 0 or less leaves the existing discount value untouched.
        /// </summary>
        private void calculaDescontoValor() {

            decimal _valor_total = App.getDecimalTextBox(txtValor_Total.DisplayText);
            decimal _desc_perc = App.getDecimalTextBox(txtDesc_Perc.DisplayText);

            if (_desc_perc > 0) {
                decimal _desc_valor = _desc_perc / 100;
                decimal valor_total = (_valor_total * _desc_valor).getRound();
                txtDesc_Valor.EditValue = valor_total;
            }
            fillItemCalculate();
        }

        /// <summary>
        /// Converts a typed discount value back into a percentage of the displayed total; for
        /// example, 15.00 on 200.00 gives 7.5. Both values must be positive, which also avoids
        /// dividing by a zero total. The percentage is not rounded here.
        /// </summary>
        private void txtDesc_Valor_LostFocus(object sender, RoutedEventArgs e) {
            try {
                decimal _valor_total = App.getDecimalTextBox(txtValor_Total.DisplayText);
                decimal _desc_valor = App.getDecimalTextBox(txtDesc_Valor.DisplayText);

                if (_desc_valor.isGreaterThanZero() && _valor_total.isGreaterThanZero()) {
                    decimal valor_total = _desc_valor / _valor_total;
                    decimal desc_perc = valor_total * 100;
                    txtDesc_Perc.EditValue = desc_perc;
                }
                fillItemCalculate();
            }
            catch (ExceptionFP ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// MÉTODOS PARA SELECIONAR VALORES TEXT-BOX
        /// </summary>
        private void txtQtde_GotMouseCapture(object sender, MouseEventArgs e) {
            // Selecting the whole content when the mouse captures the box lets a click replace the
            // value instead of inserting at the click point. The three handlers below do the same
            // for their boxes.
            txtQtde.SelectAll();
        }

        private void txtPreco_Unit_GotMouseCapture(object sender, MouseEventArgs e) {
            txtValor_Unit.SelectAll();
        }

        private void txtDesc_Perc_GotMouseCapture(object sender, MouseEventArgs e) {
            txtDesc_Perc.SelectAll();
        }

        private void txtDesc_Valor_GotMouseCapture(object sender, MouseEventArgs e) {
            txtDesc_Valor.SelectAll();
        }


        #endregion
    }
}
