/*
 * Event handlers and helpers of the exit (sale) window that act on the movement held in selObject.
 * Each one checks state, then either calls a BLL method or opens a dialog that changes or replaces
 * selObject, and finally redraws the product grid through fillListProdutos and reports on the
 * bStatus bar. Every handler catches its own errors: messages usually go to bStatus, and some
 * handlers send non-ExceptionFP errors to a message box. The release handlers move
 * Liberar_Movimento between the station and server states. The import, tax and stock actions
 * require that selObject already has an operation, a client and a seller.
 */
using DevExpress.Xpf.Core;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using Entity;
using System.Windows.Controls;
using Util;
using Util.CustomClasses;
using System.Windows.Input;
using BLL;
using System.Windows.Media.Animation;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml.Linq;
using MibeVio.Comercial.SaidaUIs;
using System.Xaml;
using System.Xml.Xsl;
using MibeVio.Configuracoes.FilialUIs;
using MibeVio.Configuracoes.OperacaoUIs;
using Util.Exceptions;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using System.Xaml.Schema;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using MibeVio.Estoque;
using System.Security.AccessControl;
using DevExpress.Utils;
using Util.Extensions;

namespace MibeVio.Comercial
{
    public partial class SaidaUI : ThemedWindow
    {


        /// <summary>
        /// Adds the product being edited to selObject through MovimentoBLL.addItemForSaida and then
        /// lets the user set its taxes in SaidaUILancarImposto. By the time the dialog opens, the
        /// item is already in selObject. So a cancelled dialog, or any exception thrown on the way,
        /// puts back the deep clone taken at the start, and the movement is left as it was before
        /// the call.
        /// </summary>
        private void callAlteraImpostos()
        {
            // The clone has to be taken before addItemForSaida runs, because that call works on
            // selObject and the rollback needs a copy of the state before it.
            Movimento objBack = Util.CustomClasses.Converter.deepClone(selObject);

            try
            {
                // Cleared first so that an error left over from an earlier action does not stay on
                // screen after this one succeeds.
                bStatus.Content = string.Empty;
                Produto copiaProduto = this.selProduto;
                // Runs before the item is added. If it throws, the catch below still restores
                // objBack and shows the message.
                checkFaturamentoPendente(selObject, copiaProduto);
                //MODELO DE ENVIO ALTERNATIVO
                Movimento_Produto objProdMovimentoMovimento = MovimentoBLL.addItemForSaida(selObject, copiaProduto, selObject.Vendedor, this.txtQtde.getDecimalValue()
                                                                                                 , (TabelaPreco)cbxTabela.SelectedItem
                                                                                                 , configTela.ComportNovoItem, this.txtDesc_Valor.getDecimalValue(),
                                                                                                 configTela.ProdSemEstoque, false, false, this.txtValor_Unit.getDecimalValue(),
                                                                                                 Movimento_Produto.TIPO.USUARIO,
                                                                                                 selComposicao.Ide.Equals(Guid.Empty) ? null : selComposicao, this.strComplemento,
                                                                                                 selObject.Operacao.TotalSomaComissao, 0, this.tipoProduto, true, false,
                                                                                                 true, true, FixarFrete, selMovimentoTransportadora, 0,
                                                                                                 0, 0, 0);

                // The dialog receives both the new item and the movement it belongs to.
                SaidaUILancarImposto frm = new SaidaUILancarImposto(objProdMovimentoMovimento, selObject);
                if (frm.ShowDialog().Value)
                {
                    // Only on confirmation are the totals recalculated, the grid redrawn and the
                    // product inputs cleared. Focus then returns to the code field for the next
                    // item, and blnAlterado is set to record that items changed in this window.
                    selObject.calcTotais();
                    fillListProdutos();
                    clearProduto();
                    txtCodigo.Focus();
                    blnAlterado = true;
                }
                else
                    selObject = objBack;
            }
            catch (Exception ex)
            {
                // Any failure, including one inside addItemForSaida, puts back the copy taken
                // before the item was added.
                selObject = objBack;
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// A double-click on a product row opens the inputs lookup through callConsultaInsumos.
        /// </summary>
        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            callConsultaInsumos();
        }

        /// <summary>
        /// With no products, only a status message is shown. Otherwise the expenses dialog works on
        /// the movement, and its selObj replaces selObject once the dialog closes, whatever the
        /// dialog result. The grid is then redrawn from that object.
        /// </summary>
        private void btInformarDespesas_Click(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (selObject.Produtos.Count > 0)
                {
                    SaidaUI_DespesasAcessorias frm = new SaidaUI_DespesasAcessorias(this.selObject);
                    frm.ShowDialog();
                    this.selObject = frm.selObj;
                    fillListProdutos();
                }
                else
                    bStatus.Content = "Sem produtos adicionados.";
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biIde_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Copies the text shown on the biIde item to the clipboard.
            System.Windows.Clipboard.SetText(this.biIde.Content.ToString());
        }

        /// <summary>
        /// Opens the product editor for the first selected grid row. The product is loaded again by
        /// its Codigo through ProdutoBLL.get, rather than taken from the row's own Produto object.
        /// </summary>
        private void biAbrirProduto_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // validSelectedRow is called before the row handle is read. The first entry of
                // GetSelectedRowHandles is converted through its string form into the int row
                // handle passed to GetRow.
                validSelectedRow();
                object item = tableView1.Grid.GetRow(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()));
                Movimento_Produto obj = item as Movimento_Produto;
                ProdutoUI frm = new Estoque.ProdutoUI(BLL.ProdutoBLL.get(obj.Produto.Codigo));
                frm.Show();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biAbrirCliente_ItemClick(object sender, ItemClickEventArgs e)
        {
            callEditCliente();
        }

        private void grbSequencia_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            callSearchSeq();
        }

        /// <summary>
        /// Boletos are only looked for once the movement has been saved, which means a non-empty
        /// Ide. An empty HTML string from genHTMLBoletos shows the same not-found message as an
        /// unsaved movement. Only a non-empty report opens the boleto window.
        /// </summary>
        private void biImprimirBoletos_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (selObject.Ide != Guid.Empty)
                {
                    string Report = string.Empty;
                    Report = Financeiro_ContaBLL.genHTMLBoletos(selObject);
                    if (!Report.Equals(string.Empty))
                    {
                        SaidaUI_Boletos frm = new SaidaUI_Boletos(this.selObject, Report);
                        frm.Show();
                    }
                    else
                        bStatus.Content = "Boletos não encontrados";
                }
                else
                    bStatus.Content = "Boletos não encontrados";

            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.Message;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Lets the user pick an exit operation of the stock-movement type and converts the quote
        /// in selObject into a sale with it. Nothing happens when the search is cancelled or
        /// returns an operation whose Codigo is zero.
        /// </summary>
        private void callTransformaOrcamentoVenda()
        {
            try
            {
                using (var frm = new OperacaoSearchUI(string.Empty, Entity.Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription(), Entity.Operacao.TIPO.MOVIMENTO_ESTOQUE.toStringDescription(), true))
                {
                    bool? result = frm.ShowDialog();
                    if (result != null && result.Value && frm.selectedObject.Codigo.isNotZero())
                    {
                        // No new movement is returned here. The date label and the operation
                        // fields are read back from selObject after the conversion.
                        BLL.MovimentoBLL.changeOrcamentoToVenda(this.selObject, frm.selectedObject);
                        this.lblData.Label = this.selObject.Data.ToShortDateString();
                        fillOperacao();
                    }
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Converts a reservation into a sale. The operation search is limited to the same
        /// entry/exit direction as the current operation. changeReservaToVenda also receives the
        /// configured return and write-off operations, and it returns another Movimento. That
        /// movement's date, sequence and operation are copied to the header controls, and it then
        /// replaces selObject.
        /// </summary>
        private void callTransformaReservaVenda()
        {
            try
            {
                using (var frm = new OperacaoSearchUI(string.Empty, selObject.Operacao.Entrada_Saida, Entity.Operacao.TIPO.MOVIMENTO_ESTOQUE.toStringDescription(), false))
                {
                    bool? result = frm.ShowDialog();
                    if (result.Value)
                    {
                        // The splash is shown only around the conversion itself. The finally block
                        // closes it on success or failure, and checks IsActive first because on a
                        // cancelled search it was never opened.
                        DXSplashScreen.Show<SplashScreen_View>(startupLocation: System.Windows.WindowStartupLocation.CenterScreen);
                        Movimento objOutro = MovimentoReservaBLL.changeReservaToVenda(this.selObject, frm.selectedObject, this.configTela.OperacaoRetornoReserva, this.configTela.OperacaoBaixaReserva);
                        this.lblData.Label = objOutro.Data.ToShortDateString();
                        this.lblSequencia.Label = objOutro.Sequencia.ToString();
                        txtOperacao.EditValue = objOutro.Operacao__Codigo;
                        lblOperacao__Nome.Label = objOutro.Operacao.Nome;

                        // Assigned before the fill calls below, so those refreshes run with the
                        // converted movement as selObject.
                        this.selObject = objOutro;
                        fillOperacao();
                        fillListProdutos();
                        fillIconEfetivado();
                    }
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }

        private void biTransformarOrcamentoVenda_ItemClick(object sender, ItemClickEventArgs e)
        {
            callTransformaOrcamentoVenda();
        }

        private void biTransformarReservaVenda_ItemClick(object sender, ItemClickEventArgs e)
        {
            callTransformaReservaVenda();
        }

        /// <summary>
        /// A double-click copies the NFe key shown on the item; the NFCe item below does the same
        /// with its own key.
        /// </summary>
        private void biChaveNFe_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            System.Windows.Clipboard.SetText(this.biChaveNFe.Content.ToString());
        }

        private void biChaveNFCe_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            System.Windows.Clipboard.SetText(this.biChaveNFCe.Content.ToString());
        }

        private void biCalcPromocao_ItemClick(object sender, ItemClickEventArgs e)
        {
            calcPromocao();
        }

        /// <summary>
        /// Applies promotions to the items of selObject through ProdutoPromocaoBLL and redraws the
        /// grid. There is no try block here, so exceptions reach the caller.
        /// </summary>
        private void calcPromocao()
        {
            BLL.ProdutoPromocaoBLL.calcPromocao(this.selObject);
            fillListProdutos();
        }

        /// <summary>
        /// Releases a movement blocked at a station so that it can be edited on the server. The
        /// checks run in this order: not efetivado, running in bridge mode, state BLOQUEADO_ESTACAO
        /// or VAZIO, then permission. The first one that fails throws before anything is saved. On
        /// success the movement is saved as LIBERADO_SERVIDOR, and a log entry records the user's
        /// Apelido and the movement Ide.
        /// </summary>
        private void biLiberarMov_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (this.selObject.Efetivado)
                    throw new Exception("Não é possivel liberar movimentos efetivados");

                if (!Login.get.ModoBridge)
                    throw new Exception("Só é possivel liberar o movimento em uma estação");

                // Only BLOQUEADO_ESTACAO and VAZIO pass. For example, a movement already in
                // LIBERADO_SERVIDOR, or one in BLOQUEADO_SERVIDOR, is rejected here.
                if (this.selObject.Liberar_Movimento != (int)Movimento.LIBERAR_MOVIMENTO.BLOQUEADO_ESTACAO &&
                    this.selObject.Liberar_Movimento != (int)Movimento.LIBERAR_MOVIMENTO.VAZIO)
                    throw new Exception("Só é possivel liberar movimentos bloqueados");

                BLL.CommonBLL.valPermissao(Tela.Liberar_Edicao_Servidor, BLL.Tipo.MOVIMENTO);
                BLL.MovimentoBLL.saveTransaction(this.selObject, true, false, true, Movimento.LIBERAR_MOVIMENTO.LIBERADO_SERVIDOR, true, false);

                BLL.LogBLL.save(BLL.Tipo.MOVIMENTO, string.Format("Funcionário {0} liberou o movimento {1}", Login.get.copyUser.Apelido, this.selObject.Ide), Tela.Liberar_Edicao_Servidor);
                bStatus.Content = "Alterações no movimento liberadas para o servidor";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                // selectButtonLiberar runs on every path, after both a successful and a failed
                // release.
                selectButtonLiberar();
            }
        }

        /// <summary>
        /// Reverses a release and can only be used on the bridge server, for a movement in
        /// LIBERADO_SERVIDOR. The movement is then saved as BLOQUEADO_SERVIDOR. The saveTransaction
        /// call differs from the release one in the state passed and in its third argument, which
        /// is true here and false there.
        /// </summary>
        private void biCancelarLiberacaoMov_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (this.selObject.Efetivado)
                    throw new Exception("Não é possivel cancelar liberação de movimentos efetivados");

                if (!Login.get.BridgeServer)
                    throw new Exception("Só é possivel cancelar uma liberação no servidor");

                if (!(this.selObject.Liberar_Movimento == (int)Movimento.LIBERAR_MOVIMENTO.LIBERADO_SERVIDOR))
                    throw new Exception("Só é possivel cancelar a liberação de movimentos liberados para o servidor");

                BLL.CommonBLL.valPermissao(Tela.Cancelar_Edicao_Servidor, BLL.Tipo.MOVIMENTO);
                BLL.MovimentoBLL.saveTransaction(this.selObject, true, true, true, Movimento.LIBERAR_MOVIMENTO.BLOQUEADO_SERVIDOR, true, false);

                BLL.LogBLL.save(BLL.Tipo.MOVIMENTO, string.Format("Funcionário {0} cancelou a liberação do movimento {1}", Login.get.copyUser.Apelido, this.selObject.Ide), Tela.Cancelar_Edicao_Servidor);
                bStatus.Content = "Alterações no movimento bloqueadas no servidor";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                // As with the release, the button refresh runs whether or not the cancellation
                // succeeded.
                selectButtonLiberar();
            }
        }

        /// <summary>
        /// Entering the quantity field starts callFatorConversaoOrVendaPorDimensaoUI.
        /// </summary>
        private void txtQtde_GotFocus(object sender, RoutedEventArgs e)
        {
            callFatorConversaoOrVendaPorDimensaoUI();
        }

        private void biImportProdutosOutroMovimento_ItemClick(object sender, ItemClickEventArgs e)
        {
            importProdutos();
        }

        /// <summary>
        /// Imports items from an XML file through SaidaUI_ImportXML, which returns its result in
        /// selObj. On confirmation, the first referenced document (if there is any) is attached to
        /// selObject, and then the XML items are copied into it. Later entries of
        /// DocumentosReferenciados are not attached.
        /// </summary>
        private void biImportProdutosXML_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                using (var frm = new SaidaUI_ImportXML(this.selObject))
                {
                    // Owner is set to this window so the import dialog is tied to it.
                    frm.Owner = this;
                    bool? result = frm.ShowDialog();
                    if (result.Value)
                    {
                        if (result != null && result.Value)
                        {
                            if (frm.selObj.DocumentosReferenciados.isNotEmpty())
                                MovimentoBLL.addDocumentoReferenciado(this.selObject, frm.selObj.DocumentosReferenciados.FirstOrDefault());
                            this.selObject.copyItensXml(frm.selObj);
                            fillListProdutos();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        /// <summary>
        /// The profit-analysis dialog holds two movements. selObjMov_Novo is taken when the user
        /// confirms and selObjMov_Original otherwise. So selObject is replaced on both paths, and
        /// the grid is redrawn either way.
        /// </summary>
        private void biAnalise_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                using (var frm = new SaidaUI_AnaliseLucro(this.selObject))
                {
                    if (frm.ShowDialog().Value)
                    {
                        this.selObject = frm.selObjMov_Novo;
                        fillListProdutos();
                    }
                    else
                    {
                        this.selObject = frm.selObjMov_Original;
                        fillListProdutos();
                    }
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        /// <summary>
        /// Validation runs before the import dialog opens. The grid is redrawn after the dialog
        /// closes, whatever its result. For the three missing-header errors, focus moves to the
        /// field that needs filling. For example, a movement with no operation throws
        /// EXCEPTION_OPERACAO_NAO_ENCONTRADA, and the cursor lands in txtOperacao.
        /// </summary>
        private void importProdutos()
        {
            try
            {
                validImportProdutos();

                SaidaUI_ImportProdutos frm = new SaidaUI_ImportProdutos(this.selObject, Entity.Keys.TIPO.VENDA);
                frm.ShowDialog();
                fillListProdutos();
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
                // Errors are told apart by their message text, so these constants must match
                // exactly what validImportProdutos throws.
                if (e.getExceptionMessage() == EXCEPTION_OPERACAO_NAO_ENCONTRADA)
                    txtOperacao.Focus();
                else if (e.getExceptionMessage() == EXCEPTION_CLIENTE_NAO_ENCONTRADO)
                    txtCliente.Focus();
                else if (e.getExceptionMessage() == EXCEPTION_VENDEDOR_NAO_ENCONTRADO)
                    txtVendedor.Focus();
            }
        }

        /// <summary>
        /// Conditions that must hold before products are imported, checked in this order: bridge
        /// release state, not yet efetivado, then operation, client, seller and client UF present.
        /// The first failure throws ExceptionFP, so only one problem is reported at a time.
        /// </summary>
        private void validImportProdutos()
        {
            if (selObject.Status == 1) //edição
            {
                // For a movement in edit (Status 1) on the bridge server outside bridge mode, the
                // movement must already be released to the server. For example, Liberar_Movimento
                // BLOQUEADO_SERVIDOR throws here.
                if (!(Login.get.ModoBridge) && Login.get.BridgeServer &&
                    !(selObject.Liberar_Movimento.Equals((int)Movimento.LIBERAR_MOVIMENTO.LIBERADO_SERVIDOR)))
                    throw new ExceptionFP("Operação bloqueada para movimentos gerados em modo bridge");
            }

            // The other side of the rule above: a station in bridge mode cannot edit a movement
            // that is currently released to the server until that release is cancelled.
            if (Login.get.ModoBridge && (selObject.Liberar_Movimento.Equals((int)Movimento.LIBERAR_MOVIMENTO.LIBERADO_SERVIDOR)))
                throw new ExceptionFP("Necessário cancelar a liberação no servidor para poder editar o movimento");

            if (MovimentoBLL.isEfetivado(selObject, false))
                throw new ExceptionFP("Movimento já efetivado");

            // An operation Codigo of zero or below counts as no operation.
            if (!(this.selObject.Operacao.Codigo > 0))
                throw new ExceptionFP(EXCEPTION_OPERACAO_NAO_ENCONTRADA);

            if (this.selObject.Cli_For.Codigo.Equals(0L))
                throw new ExceptionFP(EXCEPTION_CLIENTE_NAO_ENCONTRADO);

            if (this.selObject.Vendedor.Codigo.Equals(0))
                throw new ExceptionFP(EXCEPTION_VENDEDOR_NAO_ENCONTRADO);

            // The client UF is checked last, after the client is known to be set, because the
            // taxes cannot be determined without it.
            if (string.IsNullOrEmpty(selObject.Cli_For.UF))
                throw new ExceptionFP("Cliente não possui UF, portanto não é possível determinar os impostos");
        }

        /// <summary>
        /// Item prices are recalculated only when AlteraTabelaRecalcula is on and the chosen
        /// table's Nome differs from the movement's Tabela_Preco. Choosing the same table again
        /// does nothing, and with the setting off the combo only changes the selection.
        /// </summary>
        private void cbxTabela_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.configTela.AlteraTabelaRecalcula)
                {
                    TabelaPreco tabela = (TabelaPreco)cbxTabela.SelectedItem;
                    if (!selObject.Tabela_Preco.Equals(tabela.Nome))
                    {
                        MovimentoBLL.alteraTabelaRecalcula(selObject, tabela, configTela.VerificarEstoque, false);
                        fillListProdutos();
                        bStatus.Content = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        /// <summary>
        /// Copies the client's address and contact data into the OS client panel. The value in Fax
        /// is shown in txtCelularCliente. The ten OS identifier fields are filled from the client
        /// only while the movement has no Ide yet, so a saved order keeps its own values. With no
        /// client, the contact fields and notes are blanked, but txtCampo1 to txtCampo10 are left
        /// as they are.
        /// </summary>
        private void fillClienteOS()
        {
            if (selObject.Cli_For.Ide.isNotEmpty())
            {
                txtEnderecoCliente.Text = selObject.Cli_For.Endereco;
                txtNumCliente.Text = selObject.Cli_For.Numero;
                txtComplementoCliente.Text = selObject.Cli_For.Complemento;
                txtBairroCliente.Text = selObject.Cli_For.Bairro;
                txtReferenciaCliente.Text = selObject.Cli_For.PontoReferencia;
                txtCidadeCliente.Text = selObject.Cli_For.Cidade;
                txtUFCliente.Text = selObject.Cli_For.UF;
                txtEmailCliente.Text = selObject.Cli_For.Email;
                txtTel1Cliente.Text = selObject.Cli_For.Fone1;
                txtTel2Cliente.Text = selObject.Cli_For.Fone2;
                txtCelularCliente.Text = selObject.Cli_For.Fax;

                if (selObject.Ide.isEmpty())
                {
                    txtCampo1.EditValue = selObject.Cli_For.OsIdentificador1;
                    txtCampo2.EditValue = selObject.Cli_For.OsIdentificador2;
                    txtCampo3.EditValue = selObject.Cli_For.OsIdentificador3;
                    txtCampo4.EditValue = selObject.Cli_For.OsIdentificador4;
                    txtCampo5.EditValue = selObject.Cli_For.OsIdentificador5;
                    txtCampo6.EditValue = selObject.Cli_For.OsIdentificador6;
                    txtCampo7.EditValue = selObject.Cli_For.OsIdentificador7;
                    txtCampo8.EditValue = selObject.Cli_For.OsIdentificador8;
                    txtCampo9.EditValue = selObject.Cli_For.OsIdentificador9;
                    txtCampo10.EditValue = selObject.Cli_For.OsIdentificador10;
                }

                txtObsCliente.Text = selObject.Cli_For.Obs;
            }
            else
            {
                txtEnderecoCliente.Text
                = txtNumCliente.Text
                = txtComplementoCliente.Text
                = txtBairroCliente.Text
                = txtReferenciaCliente.Text
                = txtCidadeCliente.Text
                = txtUFCliente.Text
                = txtEmailCliente.Text
                = txtTel1Cliente.Text
                = txtTel2Cliente.Text
                = txtCelularCliente.Text
                = txtObsCliente.Text
                = string.Empty;
            }
        }

        /// <summary>
        /// For an ordem de serviço, only the equipment description field is set. For any other
        /// movement, the same Descricao_Equip value is also put into txtCampo1 and txtCampo2.
        /// </summary>
        private void fillEqpto()
        {
            if (selObject.isOrdemServico())
                txtDescricaoEqpto.EditValue = selObject.Movimento_OS.Descricao_Equip;
            else
            {
                txtCampo1.EditValue
                    = txtCampo2.EditValue
                    = txtDescricaoEqpto.EditValue
                    = selObject.Movimento_OS.Descricao_Equip;
            }
        }

        private void biEmailTicket_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The sequence label is used as the check that the movement has been found or
                // saved. When it is empty, only a status message is shown.
                if (!string.IsNullOrEmpty(this.lblSequencia.Label.ToString()))
                {
                    SaidaUI_Enviar_EmailOrcamento frm = new SaidaUI_Enviar_EmailOrcamento(selObject);
                    frm.ShowDialog();
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Loads the OS type and situation combos from their BLL lists, and the priority combo from
        /// the PRIORIDADE values.
        /// </summary>
        private void fillCombosOS()
        {
            fillComboTipoOS();
            fillComboSituacaoOS();
            Entity.Extensions.fillFrom_PRIORIDADE(cbxPrioridade, false);
        }

        private void fillComboTipoOS()
        {
            // The list is kept in tiposOS as well as bound to the combo; fillComboSituacaoOS does
            // the same with situacaoOS.
            tiposOS = BLL.OS_TipoBLL.list(string.Empty).ToList();
            cbxTipoOS.ItemsSource = tiposOS;
        }

        private void biOsProdutos_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.tipoProduto = Entity.Enumerators.TipoBuscaProduto.PRODUTO;
                this.setLabelProdutos();
                this.fillListProdutos();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biOsServicos_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.tipoProduto = Entity.Enumerators.TipoBuscaProduto.SERVICO;
                this.setLabelProdutos();
                this.fillListProdutos();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biOsProdutosServicos_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.tipoProduto = Entity.Enumerators.TipoBuscaProduto.TODOS;
                this.setLabelProdutos();
                this.fillListProdutos();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void fillComboSituacaoOS()
        {
            situacaoOS = BLL.OS_SituacaoBLL.list(string.Empty).ToList();
            cbxSituacaoOS.ItemsSource = situacaoOS;
        }

        /// <summary>
        /// Posts stock for each selected grid row through one ajustarEstoqueTransaction call per
        /// row. A row that fails writes its error to bStatus and the loop goes on, so the other
        /// rows are still posted. For example, with three rows selected and the second failing, the
        /// first and third are posted and the second's error is shown.
        /// </summary>
        private void callEfetivarEstoqueItem()
        {
            // Cleared first because the success message further down depends on bStatus still
            // being empty after the loop.
            bStatus.Content = string.Empty;

            try
            {
                Entity.Extensions.validSelectedRow(gridControl);

                // Checked once for the whole selection, before any row is touched, using
                // blnAlterado (set when items change in this window).
                BLL.Movimento_ProdutoBLL.validEfetivarEstoqueItem(blnAlterado, this.selObject);
                foreach (object item in gridControl.SelectedItems)
                {
                    try
                    {
                        BLL.Estoque_AtualBLL.ajustarEstoqueTransaction(selObject, item as Movimento_Produto, false, true, true, false, false, true);
                    }
                    catch (Exception ex)
                    {
                        bStatus.Content = ex.getExceptionMessage();
                    }
                }

                // The success message appears only if no row left an error. If several rows fail,
                // only the last error stays visible.
                if (string.IsNullOrEmpty(bStatus.Content as string))
                    bStatus.Content = "Efetivado estoque com sucesso";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                // The grid is redrawn on every path, including after a failed validation.
                fillListProdutos();
            }
        }

        /// <summary>
        /// Uses the same per-row loop as callEfetivarEstoqueItem, but calls
        /// ajustarEstoqueTransaction with the shorter argument list to reverse the stock of each
        /// selected row. Per-row errors and the success message follow the same rule.
        /// </summary>
        private void callEfetivarEstornoItem()
        {
            bStatus.Content = string.Empty;

            try
            {
                Entity.Extensions.validSelectedRow(gridControl);

                BLL.Movimento_ProdutoBLL.validEfetivarEstoqueItem(blnAlterado, this.selObject);
                foreach (object item in gridControl.SelectedItems)
                {
                    try
                    {
                        BLL.Estoque_AtualBLL.ajustarEstoqueTransaction(selObject, item as Movimento_Produto, false, true, false);
                    }
                    catch (Exception ex)
                    {
                        bStatus.Content = ex.getExceptionMessage();
                    }
                }

                if (string.IsNullOrEmpty(bStatus.Content as string))
                    bStatus.Content = "Estornado estoque com sucesso";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                fillListProdutos();
            }
        }

        /// <summary>
        /// The called method catches its own errors. This outer catch receives only what escapes
        /// it, such as an error from the fillListProdutos in its finally block.
        /// </summary>
        private void biEfetivaEstoqueItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                callEfetivarEstoqueItem();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biEstornaEstoqueItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                callEfetivarEstornoItem();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }
    }
}
