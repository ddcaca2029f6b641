/*
 * Turns what the operator types or scans into txtEan into a selected product (prodSel), shows its
 * name, price and stock, and adds it to the current sale through addItem. procuraProduto handles a
 * single entry, which may be a seller code, a "++" line edit, a "*" prefixed code, a scale label
 * or a plain code. procuraListProduto handles multi-line scanner input by splitting it into
 * fixed-width codes. The dialog entry points open search, grade or composition windows and then
 * either feed back into procuraProduto or rebuild sale lines. Shared fields such as selObject,
 * prodSel, mudaQtd, _handler and valorEtiqueta carry state between these steps.
 */
using BLL;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using MibeVio.Comercial.SaidaUIs;
using MibeVio.Estoque.ProdutoUIs;
using Entity;
using Entity.Configs;
using static Entity.Keys;
using Entity.Parameter;
using Util;
using Util.CustomClasses;
using Util.Exceptions;
using DevExpress.Xpf.LayoutControl;
using System.Windows;
using Util.Extensions;
using System.Data.Linq;
using DevExpress.Xpf.Printing;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System;
using System.Linq;
using static Entity.MotivoCancelamento;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace PDV
{
    /// <summary>
    /// Interaction logic for Venda_RapidaUI.xaml
    /// </summary>
    public partial class Venda_RapidaUI : UserControl, IDisposable
    {
        /// <summary>
        /// Cancels the line whose Linha equals linha and prints the cancellation to the print areas
        /// when ImprimeCancelAuto is on, except in exchange mode. Exceptions reach the caller
        /// unchanged.
        /// </summary>
        private void excluiLinha(int linha, Tela tela, Funcionario func, string obs, Guid motivoIde)
        {
            try
            {
                // In exchange mode the line is looked up in selObject.Troca rather than in the
                // sale itself.
                Movimento movTemp = selObject.isNotModoTroca() ? selObject : selObject.Troca;
                // When no line matches, a blank Movimento_Produto is passed on instead of null.
                Movimento_Produto movProdTemp = movTemp.ProdutosOnlyEntradaSaida.Where(i => i.Linha.Equals(linha)).FirstOrDefault() ?? new Movimento_Produto();

                // The two calls differ only in the fifth argument, which is always the opposite of
                // GravarManual.
                if (Login.get.PDV.GravarManual)
                    MovimentoBLL.cancelaItem(movTemp, movProdTemp, func, tela, false, Movimento_Produto.TIPO.CANCELADO_OPERADOR, motivoIde, selObject.isNotModoTroca(), obs);
                else
                    MovimentoBLL.cancelaItem(movTemp, movProdTemp, func, tela, true, Movimento_Produto.TIPO.CANCELADO_OPERADOR, motivoIde, selObject.isNotModoTroca(), obs);

                //Faz esse IF pois não quero imprimir pela troca.
                if (selObject.isNotModoTroca() && Login.get.PDV.ImprimeCancelAuto)
                    MovimentoBLL.imprimeItemNasAreasDeImpressao(movTemp, movProdTemp, TIPO_IMPRESSAO_ITEM.CANCELADO, Login.get.PDV.AreasImpressao, false);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Throws ExceptionFP when the current movement can no longer be edited. callSearchProduto
        /// runs it after its optional clearForm call.
        /// </summary>
        private void validSearchProduto()
        {
            if (selObject.isNotEditable) throw new ExceptionFP("Movimento já efetivado.");
        }

        /// <summary>
        /// Opens the product search dialog, seeded from txtEan. On a selection it writes the
        /// product's standard code into txtEan and runs procuraProduto with _handler set, so that
        /// the picked prodSel is used instead of a new text lookup. Every failure path clears
        /// mudaQtd, refocuses txtEan and shows a message.
        /// </summary>
        public void callSearchProduto()
        {
            try
            {
                // Receiving mode blocks the search only while the movement is not yet finalised.
                if (selObject.ModoRecebimento && selObject.isNotEfetivado()) throw new ExceptionFP("Movimento em modo recebimento.");

                // The search goes ahead when valPermissaoNegativaBoolean returns true. Otherwise
                // callLiberarPassword gets a chance to authorise it.
                if (CommonBLL.valPermissaoNegativaBoolean(Tela.Nao_Permite_Consulta_Produtos_PDV, Tipo.MOVIMENTO) || callLiberarPassword(Tela.Nao_Permite_Consulta_Produtos_PDV, Tipo.MOVIMENTO, true))
                {
                    // The raw text is kept before txtEan is overwritten, so its "**" prefix can
                    // still be checked for mudaQtd.
                    string valorDisplayText = txtEan.DisplayText;
                    // A "**" prefix loses only one asterisk, so "**cola" is searched as "*cola".
                    string search = txtEan.DisplayText.StartsWith("**") ? txtEan.DisplayText.Substring(1) : txtEan.DisplayText;
                    var selView = new Procura_ProdutosUI(search, Entity.Configs.Produto_Search_Config.WINDOWS_PROD_SEARCH.PDV, superBuscaProdutoParameter, this) { Owner = principal };
                    bool isSelected = selView.ShowDialog().Value;
                    if (isSelected)
                    {
                        prodSel = selView.selectedObject;
                        txtEan.EditValue = prodSel.getCodigo_PadraoFilial.ToString();

                        // DisplayText is read after assigning EditValue, so str holds the
                        // formatted code. str is reassigned to txtEan after the possible clearForm
                        // call.
                        string str = txtEan.DisplayText;

                        if (selObject.isEfetivado())
                        {
                            // Both branches clear the form. Taken together, a finalised movement
                            // is cleared unless AposEfetivar is negative and str is non-empty. For
                            // example, AposEfetivar 0 with code "123" clears, and AposEfetivar -1
                            // with code "123" does not.
                            if (!str.Equals(String.Empty) && Login.get.PDV.AposEfetivar.Equals(0)) clearForm(false, false);
                            else if (Login.get.PDV.AposEfetivar > 0 || string.IsNullOrEmpty(str)) clearForm(false, false);
                        }

                        txtEan.EditValue = str;

                        validSearchProduto();
                        // mudaQtd ends false only when manual quantity mode is off, the typed text
                        // had no "**" prefix and mudaQtd was already false. Any other combination
                        // sets it true.
                        if (!Login.get.PDV.Qtde_Modo_Manual && !valorDisplayText.StartsWith("**") && !mudaQtd) mudaQtd = false;
                        else mudaQtd = true;

                        // _handler is true only for this call, so procuraProduto skips parsing
                        // txtEan. It is reset afterwards so that later typed entries are parsed
                        // again.
                        _handler = true;
                        procuraProduto();
                        _handler = false;
                    }
                    else
                    {
                        mudaQtd = false;
                        txtEan.focusAndSelectAll();
                    }
                }
                else
                {
                    mudaQtd = false;
                    txtEan.focusAndSelectAll();
                    mensagemPdv("Este usuário não pode executar essa função.");
                }
            }
            catch (Exception ex) { mudaQtd = false; txtEan.focusAndSelectAll(); mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error); }
        }

        /// <summary>
        /// Opens TotemUI modally under the same permission rule as product search. Nothing is read
        /// back from the dialog.
        /// </summary>
        public void callTotem()
        {
            try
            {
                if (CommonBLL.valPermissaoNegativaBoolean(Tela.Nao_Permite_Consulta_Produtos_PDV, Tipo.MOVIMENTO) || callLiberarPassword(Tela.Nao_Permite_Consulta_Produtos_PDV, Tipo.MOVIMENTO, true))
                {
                    var tempTotemUi = new TotemUI(principal, Entity.Configs.Produto_Search_Config.WINDOWS_PROD_SEARCH.PDV, null) { Owner = principal };
                    tempTotemUi.ShowDialog();
                }
                else
                {
                    mudaQtd = false;
                    txtEan.focusAndSelectAll();
                    mensagemPdv("Este usuário não pode executar essa função.");
                }

            }
            catch (Exception ex) { mudaQtd = false; txtEan.focusAndSelectAll(); mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error); }
        }

        /// <summary>
        /// Lets the operator pick a grade of prodSel and puts the chosen grade's code into txtEan
        /// before calling procuraProduto. _handler is not set here, so with it false procuraProduto
        /// looks that code up again. Exceptions are not caught in this method.
        /// </summary>
        private void callGradeProduto()
        {
            using (ProdutosUI_SearchGrade telaGrade = new ProdutosUI_SearchGrade(prodSel) { Owner = principal })
            {
                bool isSelected = telaGrade.ShowDialog().Value;
                if (isSelected)
                {
                    prodSel = telaGrade.selProduto;
                    txtEan.EditValue = prodSel.SelectedGrade.Codigo.ToString();
                    procuraProduto();
                }
                else
                    txtEan.focusAndSelectAll();
            }
        }

        /// <summary>
        /// Lets the operator pick a sale line by number and edit a clone of its composition. On
        /// confirmation the edited composition is stored on that line and
        /// genMovimentoProdutosByInsumos rebuilds the lines derived from it. Nothing happens when
        /// the sale has no lines.
        /// </summary>
        public void callAlteraComposicao()
        {
            try
            {
                if (selObject.ProdutosOnlyEntradaSaida.Any())
                {
                    selObject.isValidModoTroca();

                    int linha;
                    bool isSelected;

                    // Cancela_ItemUI serves here only to pick a line number, bounded by the line
                    // count.
                    using (Cancela_ItemUI telaItem = new Cancela_ItemUI(selObject.ProdutosOnlyEntradaSaida.Count, selVendedor, true, true, TIPO_CANCELAMENTO.ITEM, false) { Owner = principal })
                    {
                        isSelected = telaItem.ShowDialog().Value;
                        linha = telaItem.Linha;
                        if (!isSelected || linha - 1 < 0)
                        {
                            MessageBox.Show("Selecione um item.");
                            return;
                        }
                        selComposicao = selObject.ProdutosOnlyEntradaSaida[linha - 1].Composicao;
                    }

                    // The dialog edits a clone, so cancelling leaves the line's own composition
                    // untouched. On cancel, selComposicao is reset to an empty composition.
                    Venda_RapidaUI_AlteraComposicao telaComposicao = new Venda_RapidaUI_AlteraComposicao((ProdutoComposicao)Converter.Clone(selComposicao), true, TIPO.SAIDA, selObject) { Owner = principal };
                    isSelected = telaComposicao.ShowDialog().Value;
                    if (isSelected)
                    {
                        // The line is read again by the same index that was picked before the
                        // dialog opened.
                        Movimento_Produto movProd = selObject.ProdutosOnlyEntradaSaida[linha - 1];
                        selComposicao = telaComposicao.selObject;
                        movProd.Composicao = selComposicao;
                        Movimento_ProdutoBLL.genMovimentoProdutosByInsumos(selObject, movProd, Login.get.PDV.ProdSemEstoque);
                    }
                    else
                        selComposicao = new ProdutoComposicao();
                }
            }
            catch (Exception ex) { txtEan.focusAndSelectAll(); mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error); }
        }

        /// <summary>
        /// Adds several scanned codes at once. The first failing code shows its message and stops
        /// the loop, so later codes are not processed. Errors go to principal.setResult, and
        /// callHabilitaLeituraQRCode runs in every case.
        /// </summary>
        private void procuraListProduto()
        {
            try
            {
                string ean = txtEan.DisplayText;
                string strProdCodigo = String.Empty;
                int qtdColunasCodigo = 0;
                List<string> lstOfStrings = new List<string> { };

                //se tiver leitura de 1 coluna processa normalmente caso contrario faz o split passando o tamanho da primeira coluna
                if (ean.Contains("\r\n"))
                    qtdColunasCodigo = ean.Substring(0, ean.IndexOf("\r\n")).Length;
                else
                    qtdColunasCodigo = ean.Length;

                // The line breaks are removed and the text is split by the first line's width. For
                // "123\r\n456" the width is 3 and the joined "123456" is split by 3.
                lstOfStrings = ean.Replace("\r\n", string.Empty).splitString(qtdColunasCodigo);

                foreach (string itemOfStrings in lstOfStrings)
                {
                    strProdCodigo = String.Empty;

                    // A missing price table stops processing before any code is added.
                    if (selTabela.Ide.isEmpty())
                    {
                        txtNomeProd.Text = "SELECIONAR TABELA DE PREÇOS.";
                        return;
                    }

                    // Scale label: a 13-character code starting with "2" while the scale is in
                    // use. With BalancaDigitos 4, "2001200015009" gives product "0012", which
                    // becomes 12 through the int conversion. temp is 5 and qtd is 13-5-1=7, so
                    // "0001500" becomes "00015,00", which is 15.00. The last character is left
                    // out.
                    if (Login.get.PDV.BalancaUtiliza && itemOfStrings.Substring(0, 1).Equals("2") && itemOfStrings.Length == 13)
                    {
                        strProdCodigo = Convert.ToInt32(itemOfStrings.Substring(1, Login.get.PDV.BalancaDigitos)).ToString();
                        int temp = Login.get.PDV.BalancaDigitos + 1;
                        int qtd = itemOfStrings.Length - temp - 1;

                        valorEtiqueta = Convert.ToDecimal(itemOfStrings.Substring(temp, qtd).Insert(qtd - 2, ","));

                        prodSel = ProdutoBLL.getAllCodigoForMovimento(strProdCodigo);
                    }
                    else
                    {
                        strProdCodigo = itemOfStrings;
                        prodSel = ProdutoBLL.getAllCodigoForMovimento(strProdCodigo);
                    }

                    // An empty Codigo on the returned product means the code was not found.
                    if (string.IsNullOrEmpty(prodSel.Codigo))
                    {
                        mensagemPdv("PRODUTO " + strProdCodigo + " NÃO ENCONTRADO.", "", MessageBoxImage.Information);
                        setTxtEan(false, false);
                        return;
                    }

                    if (prodSel.Insumo)
                    {
                        mensagemPdv("Não é permitido a venda de insumos!", "", MessageBoxImage.Warning);
                        setTxtEan(false, false);
                        return;
                    }
                    if (prodSel.Produto_Couvert)
                    {
                        mensagemPdv("Não é permitido a venda de produtos marcados como couvert!", "", MessageBoxImage.Warning);
                        setTxtEan(false, false);
                        return;
                    }

                    setaFotoProduto();

                    txtNomeProd.Text = prodSel.getNome;
                    txtPrecoUnit.EditValue = prodSel.getPrecoTabela(selTabela).ToString(prodSel.getMaskValor);
                    txtPrecoUnit.Mask = prodSel.getMaskValor;
                    txtPrecoUnit.DisplayFormatString = prodSel.getMaskValor;

                    // Cancelling the conversion or dimension dialog abandons this code and every
                    // code after it.
                    if (!callFatorConversaoOrVendaPorDimensaoUI()) return;

                    fillEstoque();
                    addItem();
                }

            }
            catch (Exception ex)
            {
                setTxtEan(false, false);
                principal.setResult(ex.getExceptionMessage());
            }
            finally
            {
                callHabilitaLeituraQRCode();
            }


        }

        /// <summary>
        /// Looks up and adds a single entry. When _handler is false it first parses txtEan. "-N"
        /// switches the seller, "++N" edits line N's extras, "*code" looks up code, a scale label
        /// sets valorEtiqueta, and anything else is a plain code. When _handler is true the lookup
        /// is skipped and prodSel is used as it stands. Unless isChanged is set, the product is
        /// then checked, displayed and added.
        /// </summary>
        private void procuraProduto()
        {
            bool isBalanca = false;
            bool isChanged = false;
            // valorEtiqueta is zeroed on entry and again in finally, so a label value never
            // carries over to the next lookup.
            valorEtiqueta = 0;

            try
            {
                // Empty text skips all parsing but still reaches the checks below, using the
                // current prodSel.
                if (!txtEan.DisplayText.isEmpty())
                {
                    if (selTabela.Ide.isEmpty())
                    {
                        txtNomeProd.Text = "SELECIONAR TABELA DE PREÇOS.";
                        return;
                    }
                    //se não foi selecionado o produto na grid efetua a pesquisa com o descricao em txtEan
                    if (!string.IsNullOrEmpty(txtEan.DisplayText.Replace("*", "")) && !_handler)
                    {
                        string prodCodigo;

                        string endString = txtEan.DisplayText;
                        string prod_Ean = txtEan.DisplayText.Replace("*", "");
                        prodCodigo = txtEan.DisplayText.Replace("*", string.Empty);

                        // A "-" followed by digits picks a seller, for example "-15" picks seller
                        // 15. A bare "-" is excluded.
                        if (Login.get.PDV.Leitura_Comanda_Vendedor_Na_Busca && prodCodigo.StartsWith("-") && !txtEan.DisplayText.Equals("-"))
                        {
                            // The switch is refused when the client has a mandatory seller (code
                            // not 0) and the user lacks the permission to change it.
                            if (!CommonBLL.valPermissao(Tela.Altera_Vendedor_Obrigatorio_Cliente, Tipo.MOVIMENTO, Login.get.User) && !selObject.Cli_For.Vendedor_Obrigatorio.Codigo.Equals(0))
                                throw new ExceptionFP(TROCA_VENDEDOR_CLI_OBRIGATORIO);

                            if (Login.get.PDV.ManterVendedorDoMovimento)
                                throw new ExceptionFP(TROCA_VENDEDOR_MOV_ORIGINAL);

                            txtEan.EditValue = prodCodigo;
                            // isChanged stops the product checks and addItem below from running
                            // after a seller switch.
                            isChanged = true;

                            // Substring(1) drops the minus sign. Text that is not numeric raises
                            // the not-found message.
                            if (int.TryParse(prodCodigo.Substring(1), out int temp))
                            {
                                Funcionario newFunc = FuncionarioBLL.getComPermissao(temp);
                                if (newFunc.Ide.isNotEmpty())
                                {
                                    FuncionarioBLL.isValidAccessFilial(newFunc);
                                    selVendedor = newFunc;
                                    fillVendedor(false, false);
                                    habilitaLabelVendedor(Login.get.PDV.HabilitaLabelVendedor);
                                    principal.setResult("Vendedor alterado para " + selVendedor.Apelido.ToUpper());
                                }
                                else
                                {
                                    throw new ExceptionFP("Vendedor informado não encontrado");
                                }
                                fillForm(true, true, false);
                            }
                            else
                            {
                                throw new ExceptionFP("Vendedor informado não encontrado");
                            }
                        }
                        else if (Login.get.PDV.Leitura_Comanda_Vendedor_Na_Busca && prodCodigo.StartsWith("++"))
                        {
                            // TrimStart removes every leading plus sign, so "++3" gives 3. That
                            // selects grid row index 2 and opens its extras editor.
                            if (int.TryParse(prodCodigo.TrimStart(new char[] { '+' }), out int index))
                            {
                                isChanged = true;
                                gridProdutos.SelectItem(index - 1);
                                editItemAdicionais();
                            }
                        }
                        else if (txtEan.DisplayText.StartsWith("*"))
                        {
                            // Only the first character is dropped, so "*789" is looked up as
                            // "789".
                            prod_Ean = txtEan.DisplayText.Substring(1);
                            if (!string.IsNullOrEmpty(prod_Ean))
                            {
                                prodSel = ProdutoBLL.getAllCodigoForMovimento(prod_Ean);
                                if (string.IsNullOrEmpty(prodSel.Codigo))
                                    throw new ExceptionFP("Produto " + txtEan.DisplayText.Replace("*", "") + " não encontrado.");
                                else
                                    txtEan.EditValue = prod_Ean;
                            }
                        }
                        else if (Login.get.PDV.BalancaUtiliza && endString.Substring(0, 1).Equals("2") && endString.Length == 13)
                        {
                            // isBalanca later stops manual quantity mode from forcing a quantity
                            // edit for this label.
                            isBalanca = true;

                            prod_Ean = Convert.ToInt32(endString.Substring(1, Login.get.PDV.BalancaDigitos)).ToString();
                            // The int conversion already turns "0000" into "0", which this check
                            // rejects.
                            if (!string.IsNullOrEmpty(prod_Ean) && prod_Ean.All(i => i == '0')) throw new ExceptionFP("Código do produto da balança não pode ser 0");

                            prodSel = ProdutoBLL.getAllCodigoForMovimento(prod_Ean);

                            if (!prodSel.Exportar_Balanca) throw new ExceptionFP("Produto não está configurado como exportar para balança");

                            int temp = Login.get.PDV.BalancaDigitos + 1;
                            int qtd = endString.Length - temp - 1;

                            // Type 0 always reads two decimals. Any other type uses the product's
                            // Qtde_Decimal. With 3 decimals, "0001500" becomes "0001,500", which
                            // is 1.5 after rounding.
                            if (Login.get.PDV.BalancaEtiquetaTipoRetorno == 0)
                            {
                                valorEtiqueta = Convert.ToDecimal(endString.Substring(temp, qtd).Insert(qtd - 2, ","));
                            }
                            else
                            {
                                valorEtiqueta = endString.Substring(temp, qtd).Insert(qtd - prodSel.Qtde_Decimal, ",").toDecimal().getRound(prodSel.Qtde_Decimal);
                            }

                            // Cancelling the weight confirmation throws, so the catch shows the
                            // message and nothing is added.
                            if (prodSel.ConfirmarPeso)
                            {
                                ConfirmacaoPesoUI telaConfirmacaoPeso = new ConfirmacaoPesoUI(this, prodSel, selTabela, valorEtiqueta);
                                if (!telaConfirmacaoPeso.ShowDialog().Value) throw new ExceptionFP("A confirmação de peso é obrigatória.");
                            }
                        }
                        else
                        {
                            // A plain code is looked up with all asterisks removed.
                            prodSel = ProdutoBLL.getAllCodigoForMovimento(prod_Ean);
                        }
                    }

                    // fillObsItem runs for any non-empty entry, including seller switches and line
                    // edits.
                    fillObsItem();
                }

                if (!isChanged)
                {
                    if (string.IsNullOrEmpty(prodSel.Codigo))
                    {
                        showExceptionGrid("Produto " + txtEan.getStringValue() + " não encontrado.");
                        txtEan.SelectAll();
                    }
                    else
                    {
                        if (prodSel.Insumo)
                        {
                            mensagemPdv("Não é permitido a venda de insumos!", "", MessageBoxImage.Warning);
                            txtEan.SelectAll();
                        }
                        else if (prodSel.Produto_Couvert)
                        {
                            mensagemPdv("Não é permitido a venda de produtos marcados como couvert!", "", MessageBoxImage.Warning);
                            txtEan.SelectAll();
                        }
                        else
                        {
                            // Manual quantity mode forces a quantity edit except for scale labels.
                            // Otherwise Venda_Por_Preco turns it on, and an earlier true value is
                            // kept.
                            if (Login.get.PDV.Qtde_Modo_Manual && !isBalanca)
                                mudaQtd = true;
                            else
                                mudaQtd = prodSel.Venda_Por_Preco || mudaQtd;

                            setaFotoProduto();

                            txtNomeProd.Text = prodSel.getNome;
                            txtPrecoUnit.EditValue = prodSel.getPrecoTabela(selTabela).ToString(prodSel.getMaskValor);
                            txtPrecoUnit.Mask = prodSel.getMaskValor;
                            txtPrecoUnit.DisplayFormatString = prodSel.getMaskValor;

                            fillEstoque();

                            // Unlike procuraListProduto, stock is filled before the conversion
                            // dialog. A cancel there returns without adding the item.
                            if (!callFatorConversaoOrVendaPorDimensaoUI()) return;

                            addItem();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On error the text stays in txtEan, selected, so the operator can retype it.
                setTxtEan(false, false);
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Warning);
            }
            finally
            {
                valorEtiqueta = 0;
            }
        }

        /// <summary>
        /// A "+" entry loads a table by number when comanda reading is enabled. int.TryParse
        /// accepts the leading sign, so "+12" loads table 12. Any other entry only runs the
        /// validation for table operations with associations.
        /// </summary>
        private void callSearchComanda(string comanda)
        {
            selObject.isValidModoTroca();

            if (Login.get.PDV.Leitura_Comanda_Vendedor_Na_Busca && comanda.StartsWith("+"))
            {
                if (int.TryParse(comanda, out int codigo))
                {
                    loadMesaByCodigo(codigo);
                }
                else
                {
                    throw new ExceptionFP("Não foi possível identificar a mesa selecionada.");
                }

                // After loading, the join-table dialog opens when the setting asks for it and the
                // table has no associated comandas yet.
                if (Login.get.PDV.Solicita_Leitura_Comanda_Ao_Bipar && !selObject.Movimento_Mesa.HasComandasAssociadas)
                    callJuntarMesa();
            }
            else
            {
                MovimentoBLL.isValidOperacaoMesaComAssociacao(selObject);
            }
        }

        /// <summary>
        /// With clear false, the text is only selected. With clear true, the box is emptied and the
        /// price is reset to 0, using mask "n2" and display format "n0". clearQtde unlocks the
        /// quantity box, empties pesoBalanca and sets the quantity back to 1.
        /// </summary>
        private void setTxtEan(bool clear = true, bool clearQtde = false)
        {
            txtEan.Focus();
            if (!clear)
                txtEan.SelectAll();
            else
            {
                txtEan.Clear();
                txtPrecoUnit.EditValue = 0.00M;
                txtPrecoUnit.Mask = "n2";
                txtPrecoUnit.DisplayFormatString = "n0";
            }

            if (clearQtde)
            {
                if (txtQtd.IsReadOnly) txtQtd.IsReadOnly = false;
                pesoBalanca = String.Empty;
                configQtde();
                txtQtd.EditValue = 1d;
            }
        }

        /// <summary>
        /// Returns false only when the operator cancels a dialog. It returns true when no dialog is
        /// needed. Fator above 0 takes precedence over sale by dimension.
        /// </summary>
        private bool callFatorConversaoOrVendaPorDimensaoUI()
        {
            if (prodSel.Fator > 0)
            {
                FatorConversaoUI telaFator = new FatorConversaoUI(prodSel, txtQtd.getDecimalValue())
                { Owner = principal };
                telaFator.WindowStyle = WindowStyle.None;
                bool isSelected = telaFator.ShowDialog().Value;
                if (isSelected)
                {
                    // configQtde runs before the converted quantity is written.
                    configQtde();
                    txtQtd.EditValue = telaFator.qtdeConvertida;
                    return true;
                }
                else
                {

                    return false;
                }
            }
            else if (prodSel.isVendaPorDimensao())
            {
                SaidaUIInformarDimensoes telaInformarDimensoes = new SaidaUIInformarDimensoes(prodSel, txtQtd.getDecimalValue())
                { Owner = principal };

                bool isSelected = telaInformarDimensoes.ShowDialog().Value;
                if (isSelected)
                {
                    // Here the calculated quantity is written before configQtde, and the three
                    // dimensions are kept in the dimensao fields.
                    txtQtd.EditValue = telaInformarDimensoes.QtdeCalculada;

                    configQtde();
                    dimensaoLargura = telaInformarDimensoes.dimensaoLargura;
                    dimensaoAltura = telaInformarDimensoes.dimensaoAltura;
                    dimensaoProfundidade = telaInformarDimensoes.dimensaoProfundidade;
                    return true;
                }
                else
                    return false;
            }

            return true;
        }
    }


}
