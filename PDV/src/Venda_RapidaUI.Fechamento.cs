/*
 * Runs the closing side of the quick-sale screen: finishing a sale with a chosen payment method,
 * receiving payment from customer credit, releasing a sale by password, exporting an NFC-e, and
 * showing or hiding the header labels according to the Login.get.PDV settings. All of it works on
 * the shared current movement selObject and uses principal as the owner window for every dialog.
 * Quick close follows a set order: validate the exchange mode, save, validate the close, apply
 * promotions, ask for CPF and customer, check authorization, then open the receipt dialog. When
 * that dialog fails or is cancelled, the screen refreshes instead of finishing. Key handlers route
 * Space, arrow, paging and Escape keys to these actions.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Printing;
using MibeVio;
using MibeVio.Comercial;
using MibeVio.Comercial.SaidaUIs;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Entity;
using Util;
using Util.Exceptions;
using Util.Extensions;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using BLL;
using MibeVio.Financeiro;
using static Entity.Movimento_NFe;
using DevExpress.Xpf.Editors;

namespace PDV
{
    public partial class Venda_RapidaUI : UserControl, IDisposable
    {
        #region :: METODOS ::

        bool verificaCPFObrigatorio()
        {
            // Threshold from the PDV settings; zero or less turns the CPF requirement off.
            decimal valor_solicitar = Login.get.PDV.Solicitar_CPF_APartir_De;
            // True only when all three hold. For example, with a threshold of 200, a total of 250
            // and the default customer, it returns true; any other customer gives false.
            return valor_solicitar > 0 && selObject.Total_Final >= valor_solicitar && selObject.Cli_For.Ide.Equals(Login.get.PDV.ClientePadrao);
        }


        void saveMovimento()
        {
            // Saves selObject as a not-released movement (LIBERAR_MOVIMENTO.NAO), with the stock
            // check taken from the PDV settings.
            MovimentoBLL.saveTransaction(selObject, true, false, true, Movimento.LIBERAR_MOVIMENTO.NAO, Login.get.PDV.VerificarEstoque);
        }


        void isSaveManual()
        {
            // Saves only when manual saving is configured and the database does not yet show stock
            // as applied to this movement; the footer icons are then refreshed to match the saved
            // state.
            if (Login.get.PDV.GravarManual && MovimentoBLL.isEfetivadoEstoqueDb(selObject).Equals(false))
            {
                saveMovimento();
                this.principal.setIconsFooter(this.selObject, false);
            }
        }


        void fechamentoRapido(FormaPagamento forma)
        {
            try
            {
                // Order matters: the exchange mode is checked before saving, and the movement is
                // saved before the close is validated against the payment method.
                this.selObject.isValidModoTroca();
                MovimentoBLL.saveForPdv(selObject, true);
                MovimentoBLL.isValidFechamentoRapido(this.selObject, forma);

                // When neither the sale nor its exchange has entry/exit products, nothing more
                // happens and no message is shown.
                if (this.selObject.ProdutosOnlyEntradaSaida.Any() == true || this.selObject.Troca?.ProdutosOnlyEntradaSaida.Any() == true)
                {
                    FormaPagamentoBLL.isValidForUse(forma);

                    this.callCalcPromocao();

                    this.solicitaCPF();

                    this.informaCliente(forma, ref this.selObject);

                    // The password prompt appears only when the method needs authorization and the
                    // permission check for that screen returns true; a refused password leaves
                    // without opening the receipt dialog.
                    if (forma.SolicitarAutorizacao && CommonBLL.valPermissaoObrigatoriedadeBool(Tela.NaoPermiteReceberFormasComAutorizacao, Tipo.MOVIMENTO_SAIDA))
                    {
                        if (this.callLiberarPassword(Tela.NaoPermiteReceberFormasComAutorizacao, Tipo.MOVIMENTO_SAIDA, true, true, "Permitiu recebimento forma " + forma.Descricao + " no movimento " + this.selObject.getSeqOrIde).Equals(false)) return;
                    }

                    // In receipt mode, a decimal typed in txtEan is the amount (e.g. typing 50
                    // receives 50); otherwise the full remaining balance is used.
                    decimal vlRec = this.selObject.ModoRecebimento && txtEan.DisplayText.IsDecimalValid() ? this.txtEan.getDecimalValue() : this.selObject.getValorRestanteVenda;

                    using (var window = new SaidaUIRecebimento(this.selObject, Login.get.PDV.VerificarEstoque, forma, SaidaUIRecebimento.TIPO.RECEBIMENTO_RAPIDO, 
                        vlRec, principal) { Owner = this.principal })
                    {
                        var bFinish = false;

                        // Because && short-circuits, the dialog opens only when a balance remains,
                        // and the close counts as finished only if the dialog returns true and the
                        // financial side is then applied. A movement whose financial side was
                        // already applied finishes at once.
                        if (this.selObject.isEfetivadoFinanceiro().Equals(false)) bFinish = this.selObject.getValorRestanteVenda.isGreaterThanZero() && window.ShowDialog().Value.Equals(true) && this.selObject.isEfetivadoFinanceiro().Equals(true);
                        else bFinish = true;

                        if (bFinish) this.runAfterFinish();
                        else
                        {
                            // When the close did not finish, the input field is reset and the
                            // product list and sequence are redrawn from selObject.
                            this.setTxtEan(true, false);
                            this.fillListProdutos();
                            this.fillSequencia();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // In bridge mode a splash screen may still be up, so it is hidden before the error
                // message is shown.
                if (Login.get.ModoBridge) Common.hideSplashScreen();
                this.setTxtEan(true, false);
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error, true);
            }
        }


        /// <summary>
        /// Returns false and records no payment when the credit dialog is cancelled. trocoValor is
        /// written only when the dialog reports change above zero; otherwise the caller's value is
        /// kept.
        /// </summary>
        public bool callRecebimentoCreditoCliente(FormaPagamento forma, ref decimal trocoValor, Movimento_Financeiro.TIPO troco, decimal valor = 0)
        {
            Venda_RapidaUI_CreditoCliente child = new Venda_RapidaUI_CreditoCliente(this.selObject, valor);

            Window window = MibeVio.App.criaWindow(child, this.principal);

            window.Owner = this.principal;

            bool retorno = window.ShowDialog().Value;

            // The payment uses the amount and change entered in the child dialog, and its result
            // is stored in valorPago.
            if (retorno) this.valorPago = MovimentoBLL.efetuaPagamento(this.selObject, troco, Login.get.PDV.ClienteAtraso, false, false, forma, child.valorPago, true, child.valorTroco);
            else return retorno;

            if (child.valorTroco.isGreaterThanZero())
            {
                trocoValor = child.valorTroco;
                troco = Movimento_Financeiro.TIPO.CREDITO;
            }

            return retorno;
        }


        public void informaCliente(FormaPagamento forma, ref Movimento movimento)
        {
            // Applies only when the payment method asks for a customer and the movement still has
            // the screen's default customer.
            if (forma.SolicitarCliente && movimento.Cli_For.Ide.Equals(this.principal.selClientePadrao.Ide))
            {
                // Cancelling the customer search aborts the caller through an exception, which
                // fechamentoRapido shows as an error.
                if (this.callBuscaCliente(false).Equals(false)) throw new ExceptionFP("Selecione um cliente.");
                MovimentoBLL.changeClienteMovimento(movimento, this.selObject.Cli_For, Login.get.PDV.VerificarEstoque, Login.get.PDV.isNotGravarManual());
            }
        }


        public void callLiberaVenda()
        {
            try
            {
                this.selObject.isValidModoTroca();

                // A movement with no Ide has never been saved and cannot be released.
                if (this.selObject.Ide.isEmpty()) throw new ExceptionFP("Movimento deve estar gravado para liberar.");

                if (this.callLiberarPassword(Tela.Liberar_Venda, Tipo.MOVIMENTO_SAIDA, false, false, "").Equals(true))
                {
                    this.selObject.Liberou_Saida = true;
                    this.selObject.Liberou_User = this.userLiberou;
                    // The release is logged with the sequence (or Ide) and branch code, attributed
                    // to userLiberou.
                    LogBLL.save(Tipo.MOVIMENTO_SAIDA, Tela.Liberar_Venda.logPermitiu("Liberou Saída " + this.selObject.getSeqOrIde + " Filial " + this.selObject.Filial.Codigo), Tela.Liberar_Venda, this.selObject.Liberou_User, this.selObject.Ide);
                }

                // The footer is refreshed even when the password was refused.
                this.principal.setIconsFooter(this.selObject, false);
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error, true);
            }
        }


        void habilitaLabelCliente(bool b)
        {
            if (b) this.lblCliente.Visibility = Visibility.Visible;
            else this.lblCliente.Visibility = Visibility.Collapsed;


            // Credit is shown only when credit is allowed and the customer is not the default one;
            // the default customer always has the panel hidden.
            if (Login.get.PDV.PermiteCredito && !selObject.Cli_For.Ide.Equals(Login.get.PDV.ClientePadrao))
            {
                // Queries the server for the customer's total credit each time the label is
                // updated.
                decimal credito = Financeiro_ContaBLL.getTotalCreditoServer(selObject.Cli_For, true);

                if (credito > 0)
                {
                    this.llyCredito.Visibility = Visibility.Visible;
                    this.lblCliente__Credito.Label = credito.toCurrencyString();
                }
                else
                {
                    // Zero or negative credit hides the panel and clears the label text, so no old
                    // value remains.
                    this.llyCredito.Visibility = Visibility.Collapsed;
                    this.lblCliente__Credito.Label = string.Empty;
                }
            }
            else
            {
                this.llyCredito.Visibility = Visibility.Collapsed;
                this.lblCliente__Credito.Label = string.Empty;
            }


        }


        void habilitaLabelVendedor(bool visibleLabel)
        {
            if (visibleLabel)
            {
                this.lblVendedor.Visibility = Visibility.Visible;
            }
            else
            {
                this.lblVendedor.Visibility = Visibility.Collapsed;
            }
        }


        void habilitaLabelOperacao()
        {
            this.fillOperacao();

            if (Login.get.PDV.Exibir_Operacao) this.lblOperacao.Visibility = Visibility.Visible;
            else this.lblOperacao.Visibility = Visibility.Collapsed;
        }

        void fillTabela(bool updateSelTabela=false)
        {
            // When asked, the customer's mandatory price table, if it has an Ide, replaces the
            // selected one; otherwise selTabela is kept.
            if(updateSelTabela) selTabela = selObject.Cli_For.Tabela_Obrigatoria.Ide.isEmpty() ? selTabela : selObject.Cli_For.Tabela_Obrigatoria;

            // The movement's table name is only set while it has no entry/exit products, so adding
            // items fixes the table in use.
            if (this.selObject.ProdutosOnlyEntradaSaida.Any().Equals(false)) this.selObject.Tabela_Preco = this.selTabela.Nome;

            this.txtTabela.EditValue = this.selTabela.Nome ?? "";
        }


        void fillEstoque()
        {
            if (Login.get.PDV.Exibir_Estoque)
            {
                // Stock is looked up only for a product with a code whose cached stock is zero, so
                // a product that really has zero stock is queried again on every refresh.
                if (!String.IsNullOrEmpty(this.prodSel.Codigo) && this.prodSel.Estoque_Atual.Equals(0m)) this.prodSel.Estoque_Atual = Estoque_AtualBLL.getEstoque__Qtde(Login.get.Filial.Codigo, prodSel);

                // Uses the product's own quantity mask to format the value.
                this.txtEstoque.EditValue = this.prodSel.Estoque_Atual.ToString(this.prodSel.getMaskQtde) ?? "";
            }
        }

        void fillSequencia()
        {
            this.txtSequencia.EditValue = string.Format("{0}", selObject.Sequencia);
            this.lblSequencia.Visibility = Login.get.PDV.ExibirSequencia ? Visibility.Visible : Visibility.Collapsed;
        }


        void habilitaLabelTabela()
        {
            this.fillTabela();

            if (Login.get.PDV.Exibir_Tabela_Preco) this.lblTabela.Visibility = Visibility.Visible;
            else this.lblTabela.Visibility = Visibility.Collapsed;
        }


        void habilitaLabelEstoque()
        {    
            this.fillEstoque();

             if (Login.get.PDV.Exibir_Estoque) this.lblEstoque.Visibility = Visibility.Visible;
        else this.lblEstoque.Visibility = Visibility.Collapsed;
        }


        void habilitaLabelPrecoUnit()
        {
            if (Login.get.PDV.ProdExibirPreco) this.liPrecoUnit.Visibility = Visibility.Visible;
            else this.liPrecoUnit.Visibility = Visibility.Collapsed;

            this.txtPrecoUnit.IsEnabled = Login.get.PDV.ProdAlteraPreco;
            // The price field is reached by Tab only when it is both visible and editable.
            this.txtPrecoUnit.IsTabStop = Login.get.PDV.ProdExibirPreco && Login.get.PDV.ProdAlteraPreco;
        }


        public void callExportarNFCe()
        {
            try
            {
                if (selObject.Ide.isEmpty()) throw new ExceptionFP("Encontre ou grave uma sequência antes");

                // The model is set to NFC-e before the status check, so it stays set even when
                // export is refused.
                this.selObject.setTipo_NFe_Emissao = MODELO.NFCe;

                // Only statuses "A" and "C" (authorized or cancelled, per the error message) can
                // be exported.
                if (this.selObject.Dados_NFe.NFe_Situacao.Equals("A") || this.selObject.Dados_NFe.NFe_Situacao.Equals("C"))
                {
                    MibeVio.Comercial.SaidaUI_ExportarNFe w = new MibeVio.Comercial.SaidaUI_ExportarNFe(this.selObject);

                    w.Owner = this.principal;

                    w.ShowDialog();
                }
                else throw new ExceptionFP("Nota Fiscal deve estar Autorizada ou Cancelada para ser exportada");

            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error, true);
            }
        }

        private void txtEan_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                // In product view, Down opens the product search and the key is consumed; in other
                // views it passes through.
                if(modoVisualizacao.Equals(VISUALIZACAO.Produto))
                {
                    e.Handled = true;
                    this.callSearchProduto();
                }
            }
            else if (e.Key.Equals(Key.Space))
            {
                var txt = (TextEdit)sender;
                // Space turns on receipt mode only on an empty field; with text present it is
                // typed as usual.
                if (txt.DisplayText.isEmpty())
                {
                    e.Handled = true;
                    callAtivarModoRecebimento();
                }
            }
        }

        void callAtivarModoRecebimento()
        {
            try
            {
                // Receipt mode needs an empty field, the mode off, a movement not yet applied, no
                // exchange mode and at least one product.
                if(txtEan.DisplayText.isEmpty() && selObject.ModoRecebimento.Equals(false) && selObject.isNotEfetivado() && this.selObject.isNotModoTroca() && selObject.Produtos.Any())
                {
                    // The permission check runs before the flag is set, so when it throws the mode
                    // stays off.
                    CommonBLL.valPermissaoNegativa(Tela.NaoPermiteAtivarModoRecebimentoPDV, Tipo.MOVIMENTO_SAIDA);
                    selObject.ModoRecebimento = true;
                    this.callCalcPromocao();
                    MovimentoBLL.saveForPdv(selObject, true);
                    // For tables and comandas, the table is put into checking and the associated
                    // comandas list is refreshed.
                    if (selObject.Movimento_Mesa.Mesa.isMesa() || selObject.Movimento_Mesa.Mesa.isComanda())
                    {
                        callColocaMesaEmConferencia();
                        this.fillComandasAssociadas();
                    }
                    setTxtEan(true, false);
                }
                else if (txtEan.DisplayText.isEmpty()) throw new ExceptionFP("Não é possível ativar o modo recebimento.");
            }
            catch (Exception ex)
            {
                // On any failure the field is cleared before the message so the next scan starts
                // clean.
                txtEan.Clear();
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error, true);
            }
        }

        private void UserControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.PageUp))
            {
                this.tblVisualizacao.MovePrevPage();
            }
            else if (e.Key.Equals(Key.PageDown))
            {
                this.tblVisualizacao.MoveNextPage();
            }
            else if (e.Key.Equals(Key.Left))
            {
                this.txtEan.focusAndSelectAll();
            }
            else if (e.Key.Equals(Key.Right))
            {
                this.tblVisualizacao.Focus();
            }
            else if (e.Key.Equals(Key.Escape))
            {
                // Escape first closes the exception grid. Only when the grid is hidden does it
                // leave the table view, going to associated comandas when there are any and
                // otherwise to products.
                if (this.gridException.Visibility.Equals(Visibility.Visible))
                    this.fecharGridExcpetion();
                else if (this.modoVisualizacao.Equals(VISUALIZACAO.Mesa))
                {
                    if (this.selObject.Movimento_Mesa.HasComandasAssociadas)
                        this.setModoVisualizacao(VISUALIZACAO.ComandasAssociadas);
                    else
                        this.setModoVisualizacao(VISUALIZACAO.Produto);
                }
            }
        }
        #endregion
    }
}
