/*
 * Lets a user with the manual tax-entry permission review and overwrite the tax, CFOP and total
 * fields of one sale item. The constructor receives the item and its movement. It then loads the
 * tax-class operation record for the product's tax class, the operation code and the customer's
 * UF, and copies each item property into an editor through fillForm. Buttons and the Enter key run
 * small calculators that write only into editors. Nothing reaches the item until saveForm copies
 * every editor back, flags the item AlteradoXml with the logged-in user and closes with
 * DialogResult true. The CFOP handlers are the exception: they write the code into the item at
 * once.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using Util.Extensions;
using Util.Enumerators;
using MibeVio;
using Util;
using Entity;
using BLL;
using System.Windows.Shell;
using MibeVio.Estoque;
using System.Xml.Serialization;
namespace MibeVio.Comercial {
    public partial class SaidaUILancarImposto : ThemedWindow {
        /// <summary>
        /// The item being edited. It is public so the caller can read the edited values after
        /// ShowDialog returns true. The constructor replaces this initial empty instance with the
        /// one passed in, and every handler reads and writes through it.
        /// </summary>
        public Movimento_Produto movimentoProduto = new Movimento_Produto();
        /// <summary>
        /// Read only in the constructor, to supply the operation code and the customer's UF for the
        /// tax-class lookup.
        /// </summary>
        private Movimento movimento = new Movimento();
        /// <summary>
        /// Operation record of the product's tax class. Its six Soma flags are passed to
        /// TotalBaseIcms and TotalBaseIcmsSt by calculateSt and calculateBcMvaSt, so it has to be
        /// loaded before any ST calculation runs.
        /// </summary>
        private ClasseImpostoOperacao classeImpostoOperacaoItem = new ClasseImpostoOperacao();

        /// <summary>
        /// Both arguments must be filled: the lookup below dereferences
        /// movProd.Produto.ClasseImposto and _movimento.Operacao and Cli_For.
        /// </summary>
        public SaidaUILancarImposto(Movimento_Produto movProd, Movimento _movimento) {
            InitializeComponent();
            // Checks the Alterar permission for manual tax entry before the item is stored, looked
            // up or shown.
            CommonBLL.valPermissao(Tela.LancarImpostoManualmente, Tipo.Alterar);
            movimentoProduto = movProd;
            movimento = _movimento;
            classeImpostoOperacaoItem = ClasseImpostoOperacaoBLL.get(movimentoProduto.Produto.ClasseImposto.Ide, movimento.Operacao.Codigo, movimento.Cli_For.UF);
            fillForm();
        }

        /// <summary>
        /// Copies each item property into its editor, one to one, in the same pairing that saveForm
        /// reads back. A field added to one method needs the matching line in the other, or its
        /// value is never shown or never saved. The CFOP caption is looked up by code here, so the
        /// label shows the current name for the stored code.
        /// </summary>
        private void fillForm() {
            txtCFOP.EditValue = movimentoProduto.CFOP;
            dxliCFOP__Nome.Label = CfopBLL.get(movimentoProduto.CFOP).Nome;
            txtnItemPed.EditValue = movimentoProduto.nItemPed;
            txtxPed.EditValue = movimentoProduto.xPed;
            txtFrete.EditValue = movimentoProduto.Valor_Frete;
            txtValorSeguro.EditValue = movimentoProduto.Valor_Seguro;
            txtValorOutro.EditValue = movimentoProduto.Valor_Outro;
            txtvFinal.EditValue = movimentoProduto.Valor_Final;
            txtTotalImpostos.EditValue = movimentoProduto.Valor_Aprox_Trib;
            txtTotalImpostosEstadual.EditValue = movimentoProduto.ValorAproximadoTributosEstadual;
            txtTotalImpostosMunicipal.EditValue = movimentoProduto.ValorAproximadoTributosMunicipal;
            txtCsosn.EditValue = movimentoProduto.CSOSN;
            txtCst.EditValue = movimentoProduto.ICMS_CST;
            txtpCredSN.EditValue = movimentoProduto.Perc_Cred_ICMS;
            txtCredICMSSN.EditValue = movimentoProduto.Valor_Cred_ICMS;
            txtvBC.EditValue = movimentoProduto.Base_ICMS;
            txtpICMS.EditValue = movimentoProduto.ICMS_Perc;
            txtvICMS.EditValue = movimentoProduto.Valor_ICMS;
            txtvBCFCP.EditValue = movimentoProduto.vBCFCP;
            txtpFCP.EditValue = movimentoProduto.pFCP;
            txtvFCP.EditValue = movimentoProduto.vFCP;
            txtModBCST.EditValue = movimentoProduto.modBCST;
            txtpMVAST.EditValue = movimentoProduto.ICMS_BCST_MVA;
            txtpRedBCST.EditValue = movimentoProduto.pRedBCST;
            txtvBCST.EditValue = movimentoProduto.Base_ICMS_ST;
            txtpICMSST.EditValue = movimentoProduto.ICMS_Perc_ST;
            txtvICMSST.EditValue = movimentoProduto.Valor_ICMS_ST;
            txtvBCFCPST.EditValue = movimentoProduto.vBCFCPST;
            txtpFCPST.EditValue = movimentoProduto.pFCPST;
            txtvFCPST.EditValue = movimentoProduto.vFCPST;
            txtpRedBC.EditValue = movimentoProduto.pRedBC;
            txtvICMSDeson.EditValue = movimentoProduto.vICMSDeson;
            txtmotDesICMS.EditValue = movimentoProduto.motDesICMS;
            txtvBCSTRet.EditValue = movimentoProduto.Base_ICMS_ST_Ret;
            txtvICMSSTRet.EditValue = movimentoProduto.Valor_ICMS_ST_Ret;
            txtvBCSTDest.EditValue = movimentoProduto.Base_ICMS_ST_Ret_UF_Dest;
            txtvICMSSTDest.EditValue = movimentoProduto.Valor_ICMS_ST_Ret_UF_Dest;
            txtvBCFCPSTRet.EditValue = movimentoProduto.vBCFCPSTRet;
            txtpFCPSTRet.EditValue = movimentoProduto.pFCPSTRet;
            txtvFCPSTRet.EditValue = movimentoProduto.vFCPSTRet;
            txtpRedBCEfet.EditValue = movimentoProduto.IcmsEfetivoPercRedBc;
            txtvBCEfet.EditValue = movimentoProduto.IcmsEfetivoBc;
            txtpICMSEfet.EditValue = movimentoProduto.IcmsEfetivoPerc;
            txtvICMSEfet.EditValue = movimentoProduto.IcmsEfetivoValor;
            txtvICMSOp.EditValue = movimentoProduto.vICMSOp;
            txtpDif.EditValue = movimentoProduto.pDif;
            txtvICMSDif.EditValue = movimentoProduto.vICMSDif;
            txtPisCst.EditValue = movimentoProduto.PIS_CST;
            txtPisBc.EditValue = movimentoProduto.Base_PIS;
            txtPisPerc.EditValue = movimentoProduto.PIS_Perc;
            txtPisValor.EditValue = movimentoProduto.Valor_PIS;
            txtCofinsCst.EditValue = movimentoProduto.COFINS_CST;
            txtCofinsBc.EditValue = movimentoProduto.Base_COFINS;
            txtCofinsPerc.EditValue = movimentoProduto.COFINS_Perc;
            txtCofinsValor.EditValue = movimentoProduto.Valor_COFINS;
            txtIpiCst.EditValue = movimentoProduto.IPI_CST;
            txtCodEnqIpi.EditValue = movimentoProduto.CodEnqIPI;
            txtIpiBc.EditValue = movimentoProduto.Base_IPI;
            txtIpiPerc.EditValue = movimentoProduto.Perc_IPI;
            txtIpiValor.EditValue = movimentoProduto.Valor_IPI;
            txtTipoIss.EditValue = movimentoProduto.IssCst;
            txtExigibilidadeIss.EditValue = movimentoProduto.IssExigibilidade;
            txtIssProcessoSuspensao.EditValue = movimentoProduto.IssProcessoSuspensao;
            txtIssPerc.EditValue = movimentoProduto.IssPerc;
            txtIssValor.EditValue = movimentoProduto.IssValor;
            txtDeducaoIss.EditValue = movimentoProduto.IssCodigoDeducao;
            txtIssDeducao.EditValue = movimentoProduto.IssDeducao;
            chkIssRetido.IsChecked = movimentoProduto.IssRetido;
            txtIssPis.EditValue = movimentoProduto.IssPisPerc;
            txtIssPisValor.EditValue = movimentoProduto.IssPisValor;
            txtIssCofins.EditValue = movimentoProduto.IssCofinsPerc;
            txtIssCofinsValor.EditValue = movimentoProduto.IssCofinsValor;
            txtIssInss.EditValue = movimentoProduto.IssInssPerc;
            txtIssInssValor.EditValue = movimentoProduto.IssInssValor;
            txtIssIr.EditValue = movimentoProduto.IssIrPerc;
            txtIssIrValor.EditValue = movimentoProduto.IssIrValor;
            txtIssCsll.EditValue = movimentoProduto.IssCsllPerc;
            txtIssCsllValor.EditValue = movimentoProduto.IssCsllValor;
            txtIssCpp.EditValue = movimentoProduto.IssCppPerc;
            txtIssCppValor.EditValue = movimentoProduto.IssCppValor;
            txtIssOutras.EditValue = movimentoProduto.IssOutrasPerc;
            txtIssOutrasValor.EditValue = movimentoProduto.IssOutrasValor;
            txtBCUFDest.EditValue = movimentoProduto.vBCUFDest;
            txtpICMSUFDest.EditValue = movimentoProduto.pICMSUFDest;
            txtvICMSUFDest.EditValue = movimentoProduto.vICMSUFDest;
            txtBCFCPUFDest.EditValue = movimentoProduto.vBCFCPUFDest;
            txtpFCPUFDest.EditValue = movimentoProduto.pFCPUFDest;
            txtvFCPUFDest.EditValue = movimentoProduto.vFCPUFDest;
            txtICMSInter.EditValue = movimentoProduto.pICMSInter;
            txtICMSInterPart.EditValue = movimentoProduto.pICMSInterPart;
            txtICMSUFRemet.EditValue = movimentoProduto.vICMSUFRemet;
        }

        /// <summary>
        /// Reads every editor back into the item, reversing fillForm's mapping. Only after all
        /// assignments succeed is the item flagged AlteradoXml with the current user's Ide and the
        /// dialog closed with DialogResult true.
        /// </summary>
        private void saveForm() {
            // The assignments run in order, so an exception from any conversion stops at that
            // line. Properties assigned before it keep their new values on the item, the message
            // goes to bStatus and the window stays open for correction.
            try {
                movimentoProduto.CFOP = txtCFOP.getIntValue();
                movimentoProduto.Valor_Frete = txtFrete.getDecimalValue();
                movimentoProduto.Valor_Seguro = txtValorSeguro.getDecimalValue();
                movimentoProduto.Valor_Outro = txtValorOutro.getDecimalValue();
                // xPed and nItemPed are taken from DisplayText, so the text as shown in the editor
                // is stored.
                movimentoProduto.xPed = txtxPed.DisplayText;
                movimentoProduto.nItemPed = txtnItemPed.DisplayText;
                movimentoProduto.Valor_Final = txtvFinal.getDecimalValue();
                movimentoProduto.Valor_Aprox_Trib = txtTotalImpostos.getDecimalValue();
                movimentoProduto.ValorAproximadoTributosEstadual = txtTotalImpostosEstadual.getDecimalValue();
                movimentoProduto.ValorAproximadoTributosMunicipal = txtTotalImpostosMunicipal.getDecimalValue();
                movimentoProduto.CSOSN = txtCsosn.DisplayText;
                movimentoProduto.ICMS_CST = txtCst.DisplayText;
                movimentoProduto.Perc_Cred_ICMS = txtpCredSN.getDecimalValue();
                movimentoProduto.Valor_Cred_ICMS = txtCredICMSSN.getDecimalValue();
                movimentoProduto.Base_ICMS = txtvBC.getDecimalValue();
                movimentoProduto.ICMS_Perc = txtpICMS.getDecimalValue();
                movimentoProduto.Valor_ICMS = txtvICMS.getDecimalValue();
                movimentoProduto.vBCFCP = txtvBCFCP.getDecimalValue();
                movimentoProduto.pFCP = txtpFCP.getDecimalValue();
                movimentoProduto.vFCP = txtvFCP.getDecimalValue();
                // modBCST, motDesICMS, CodEnqIPI and the ISS codes are read as integers through
                // getIntValue, while CSOSN and the CST codes are kept as text from DisplayText.
                movimentoProduto.modBCST = txtModBCST.getIntValue();
                movimentoProduto.ICMS_BCST_MVA = txtpMVAST.getDecimalValue();
                movimentoProduto.pRedBCST = txtpRedBCST.getDecimalValue();
                movimentoProduto.Base_ICMS_ST = txtvBCST.getDecimalValue();
                movimentoProduto.ICMS_Perc_ST = txtpICMSST.getDecimalValue();
                movimentoProduto.Valor_ICMS_ST = txtvICMSST.getDecimalValue();
                movimentoProduto.vBCFCPST = txtvBCFCPST.getDecimalValue();
                movimentoProduto.pFCPST = txtpFCPST.getDecimalValue();
                movimentoProduto.vFCPST = txtvFCPST.getDecimalValue();
                movimentoProduto.pRedBC = txtpRedBC.getDecimalValue();
                movimentoProduto.vICMSDeson = txtvICMSDeson.getDecimalValue();
                movimentoProduto.motDesICMS = txtmotDesICMS.getIntValue();
                movimentoProduto.Base_ICMS_ST_Ret = txtvBCSTRet.getDecimalValue();
                movimentoProduto.Valor_ICMS_ST_Ret = txtvICMSSTRet.getDecimalValue();
                movimentoProduto.Base_ICMS_ST_Ret_UF_Dest = txtvBCSTDest.getDecimalValue();
                movimentoProduto.Valor_ICMS_ST_Ret_UF_Dest = txtvICMSSTDest.getDecimalValue();
                movimentoProduto.vBCFCPSTRet = txtvBCFCPSTRet.getDecimalValue();
                movimentoProduto.pFCPSTRet = txtpFCPSTRet.getDecimalValue();
                movimentoProduto.vFCPSTRet = txtvFCPSTRet.getDecimalValue();
                movimentoProduto.IcmsEfetivoPercRedBc = txtpRedBCEfet.getDecimalValue();
                movimentoProduto.IcmsEfetivoBc = txtvBCEfet.getDecimalValue();
                movimentoProduto.IcmsEfetivoPerc = txtpICMSEfet.getDecimalValue();
                movimentoProduto.IcmsEfetivoValor = txtvICMSEfet.getDecimalValue();
                movimentoProduto.vICMSOp = txtvICMSOp.getDecimalValue();
                movimentoProduto.pDif = txtpDif.getDecimalValue();
                movimentoProduto.vICMSDif = txtvICMSDif.getDecimalValue();
                movimentoProduto.PIS_CST = txtPisCst.DisplayText;
                movimentoProduto.Base_PIS = txtPisBc.getDecimalValue();
                movimentoProduto.PIS_Perc = txtPisPerc.getDecimalValue();
                movimentoProduto.Valor_PIS = txtPisValor.getDecimalValue();
                movimentoProduto.COFINS_CST = txtCofinsCst.DisplayText;
                movimentoProduto.Base_COFINS = txtCofinsBc.getDecimalValue();
                movimentoProduto.COFINS_Perc = txtCofinsPerc.getDecimalValue();
                movimentoProduto.Valor_COFINS = txtCofinsValor.getDecimalValue();
                movimentoProduto.IPI_CST = txtIpiCst.DisplayText;
                movimentoProduto.CodEnqIPI = txtCodEnqIpi.getIntValue();
                movimentoProduto.Base_IPI = txtIpiBc.getDecimalValue();
                movimentoProduto.Perc_IPI = txtIpiPerc.getDecimalValue();
                movimentoProduto.Valor_IPI = txtIpiValor.getDecimalValue();
                movimentoProduto.IssCst = txtTipoIss.getIntValue();
                movimentoProduto.IssExigibilidade = txtExigibilidadeIss.getIntValue();
                movimentoProduto.IssProcessoSuspensao = txtIssProcessoSuspensao.DisplayText;
                movimentoProduto.IssPerc = txtIssPerc.getDecimalValue();
                movimentoProduto.IssValor = txtIssValor.getDecimalValue();
                movimentoProduto.IssCodigoDeducao = txtDeducaoIss.getIntValue();
                movimentoProduto.IssDeducao = txtIssDeducao.DisplayText;
                // A null IsChecked makes this cast throw, which the catch below turns into a
                // status message without closing.
                movimentoProduto.IssRetido = (bool)chkIssRetido.IsChecked;
                movimentoProduto.IssPisPerc = txtIssPis.getDecimalValue();
                movimentoProduto.IssPisValor = txtIssPisValor.getDecimalValue();
                movimentoProduto.IssCofinsPerc = txtIssCofins.getDecimalValue();
                movimentoProduto.IssCofinsValor = txtIssCofinsValor.getDecimalValue();
                movimentoProduto.IssInssPerc = txtIssInss.getDecimalValue();
                movimentoProduto.IssInssValor = txtIssInssValor.getDecimalValue();
                movimentoProduto.IssIrPerc = txtIssIr.getDecimalValue();
                movimentoProduto.IssIrValor = txtIssIrValor.getDecimalValue();
                movimentoProduto.IssCsllPerc = txtIssCsll.getDecimalValue();
                movimentoProduto.IssCsllValor = txtIssCsllValor.getDecimalValue();
                movimentoProduto.IssCppPerc = txtIssCpp.getDecimalValue();
                movimentoProduto.IssCppValor = txtIssCppValor.getDecimalValue();
                movimentoProduto.IssOutrasPerc = txtIssOutras.getDecimalValue();
                movimentoProduto.IssOutrasValor = txtIssOutrasValor.getDecimalValue();
                movimentoProduto.vBCUFDest = txtBCUFDest.getDecimalValue();
                movimentoProduto.pICMSUFDest = txtpICMSUFDest.getDecimalValue();
                movimentoProduto.vICMSUFDest = txtvICMSUFDest.getDecimalValue();
                movimentoProduto.vBCFCPUFDest = txtBCFCPUFDest.getDecimalValue();
                movimentoProduto.pFCPUFDest = txtpFCPUFDest.getDecimalValue();
                movimentoProduto.vFCPUFDest = txtvFCPUFDest.getDecimalValue();
                movimentoProduto.pICMSInter = txtICMSInter.getDecimalValue();
                movimentoProduto.pICMSInterPart = txtICMSInterPart.getDecimalValue();
                movimentoProduto.vICMSUFRemet = txtICMSUFRemet.getDecimalValue();
               
                // Marks the item as manually edited and records who did it. Setting DialogResult
                // to true is what makes ShowDialog return true to the caller.
                movimentoProduto.AlteradoXml = true;
                movimentoProduto.AlteradoXmlPor = Login.get.User.Ide;
                this.DialogResult = true;
                this.Close();
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e) {
            saveForm();
        }

        /// <summary>
        /// Closes without copying any editor or setting DialogResult, so ShowDialog returns false.
        /// A CFOP already written by the lost-focus handler or the search dialog stays on the item.
        /// </summary>
        private void btnVoltar_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        //produto

        #region CFOP

        private void txtCFOP_LostFocus(object sender, RoutedEventArgs e) {
            // Writes the looked-up code straight into the item when focus leaves, before any save,
            // and refreshes the caption. The item receives cfop.Codigo rather than the typed
            // number, so what CfopBLL.get returns for the typed code is what gets stored.
            Cfop cfop = CfopBLL.get(txtCFOP.getIntValue());
            movimentoProduto.CFOP = cfop.Codigo;
            dxliCFOP__Nome.Label = cfop.Nome;
        }

        /// <summary>
        /// Opens the CFOP search pre-filtered with start_filtro. Once the dialog closes, copies
        /// k.selectedObject's code and name into the item, the editor and the caption. emptyIfZero
        /// makes a zero code show as an empty editor rather than 0. The using block disposes the
        /// dialog after its selection is read.
        /// </summary>
        private void callCFOP_Search(string start_filtro = "") {
            using (MibeVio.Estoque.CfopSearchUI k = new MibeVio.Estoque.CfopSearchUI(start_filtro)) {
                k.ShowDialog();
                this.movimentoProduto.CFOP = k.selectedObject.Codigo;
                txtCFOP.EditValue = this.movimentoProduto.CFOP.emptyIfZero();
                this.dxliCFOP__Nome.Label = k.selectedObject.Nome;
            }
        }

        /// <summary>
        /// The Down arrow opens the search with what has been typed so far as the filter.
        /// PreviewKeyDown sees the key before the editor handles it.
        /// </summary>
        private void txtCFOP_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down)) callCFOP_Search(txtCFOP.DisplayText);
        }

        /// <summary>
        /// The button opens the search with an empty filter.
        /// </summary>
        private void searchCFOP_Click(object sender, RoutedEventArgs e) {
            callCFOP_Search();
        }
        #endregion

        #region Aba Dados Principais
        /// <summary>
        /// Shared calculator for every base/rate/value trio on the main tab. It reads base and rate
        /// from their editors, applies calcSomaPercValor and writes the result into the value
        /// editor only. The item changes only on save.
        /// </summary>
        private void calculatePercentualValor(PopupCalcEdit txtBase, PopupCalcEdit txtPerc, PopupCalcEdit txtValor) {
            txtValor.EditValue = txtBase.getDecimalValue().calcSomaPercValor(txtPerc.getDecimalValue());
        }

        /// <summary>
        /// Computes the ICMS ST value from the editors and the item's totals. It runs only when
        /// both the ST rate and the ST base are above zero; otherwise txtvICMSST keeps its value.
        /// txtvBCST is the starting base, so calculateBcMvaSt on the ST tab should run first if the
        /// base has to reflect the current MVA.
        /// </summary>
        private void calculateSt() {
            if (txtpICMSST.getDecimalValue().isGreaterThanZero() && txtvBCST.getDecimalValue().isGreaterThanZero()) {
                decimal baseIcmsSt = txtvBCST.getDecimalValue();
                // The reduction applies only when both MVA and the ST reduction rate are above
                // zero, and then only to the part of the base equal to TotalBaseIcmsSt. Example:
                // with txtvBCST 1400 and TotalBaseIcmsSt 1000, the result is 400 plus the output
                // of applyDescontoPerc on 1000 with the txtpRedBCST rate, and the sum passes
                // through toPositiveValue.
                if (txtpMVAST.getDecimalValue().isGreaterThanZero() && txtpRedBCST.getDecimalValue().isGreaterThanZero())
                    baseIcmsSt = (baseIcmsSt - movimentoProduto.TotalBaseIcmsSt(classeImpostoOperacaoItem.BcIcmsStSomaFrete, classeImpostoOperacaoItem.BcIcmsStSomaIpi, classeImpostoOperacaoItem.BcIcmsStSomaDespesasAcessorias) + movimentoProduto.TotalBaseIcmsSt(classeImpostoOperacaoItem.BcIcmsStSomaFrete, classeImpostoOperacaoItem.BcIcmsStSomaIpi, classeImpostoOperacaoItem.BcIcmsStSomaDespesasAcessorias).applyDescontoPerc(txtpRedBCST.getDecimalValue())).toPositiveValue();
                decimal valorSt = baseIcmsSt.calcSomaPercValor(txtpICMSST.getDecimalValue());
                // The own-operation ICMS subtracted here is recomputed from TotalBaseIcms with the
                // non-ST flags and the txtpICMS rate. It is not read from txtvBC or txtvICMS, so
                // editing those two editors does not change this result; only the rate does. The
                // difference passes through toPositiveValue before it is shown.
                decimal valorIcmsOperacao = movimentoProduto.TotalBaseIcms(classeImpostoOperacaoItem.BcIcmsSomaFrete, classeImpostoOperacaoItem.BcIcmsSomaIpi, classeImpostoOperacaoItem.BcIcmsSomaDespesasAcessorias).calcSomaPercValor(txtpICMS.getDecimalValue());
                txtvICMSST.EditValue = (valorSt - valorIcmsOperacao).toPositiveValue();
            }
        }

        /// <summary>
        /// Shared KeyUp filter. Only Enter recalculates, so typing a rate digit by digit does not
        /// rewrite the value on each key.
        /// </summary>
        private void keyUpAndCalculateValor(KeyEventArgs e, PopupCalcEdit txtBase, PopupCalcEdit txtPerc, PopupCalcEdit txtValor) {
            if (e.Key.Equals(Key.Enter)) calculatePercentualValor(txtBase, txtPerc, txtValor);
        }

        #region Icms

        private void btnPercIcms_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValor(txtvBC, txtpICMS, txtvICMS);
        }

        private void txtpICMS_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValor(e, txtvBC, txtpICMS, txtvICMS);
        }
        #endregion

        #region Simples Nacional
        /// <summary>
        /// The Simples Nacional credit uses the same base editor txtvBC as ICMS, so changing that
        /// base affects both calculations the next time each runs.
        /// </summary>
        private void btnCredSn_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValor(txtvBC, txtpCredSN, txtCredICMSSN);
        }

        private void txtpCredSN_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValor(e, txtvBC, txtpCredSN, txtCredICMSSN);
        }
        #endregion

        #region FCP
        private void btnFcp_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValor(txtvBCFCP, txtpFCP, txtvFCP);
        }

        private void txtpFCP_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValor(e, txtvBCFCP, txtpFCP, txtvFCP);
        }
        #endregion

        #region ST
        /// <summary>
        /// Unlike the other rates, the ST button and the ST rate's Enter call calculateSt rather
        /// than the trio calculator, because the ST value also subtracts the own-operation ICMS.
        /// </summary>
        private void btnIcmsSt_Click(object sender, RoutedEventArgs e) {
            calculateSt();
        }

        private void txtpICMSST_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Enter)) calculateSt();
        }
        #endregion

        #region FCP ST
        /// <summary>
        /// This region holds two trios, the retained FCP ST fields (Ret) and the regular FCP ST
        /// fields. Each pair of handlers touches only its own three editors.
        /// </summary>
        private void btnFcpStRet_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValor(txtvBCFCPSTRet, txtpFCPSTRet, txtvFCPSTRet);
        }

        private void txtpFCPSTRet_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValor(e, txtvBCFCPSTRet, txtpFCPSTRet, txtvFCPSTRet);
        }

        private void btnFcpSt_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValor(txtvBCFCPST, txtpFCPST, txtvFCPST);
        }

        private void txtpFCPST_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValor(e, txtvBCFCPST, txtpFCPST, txtvFCPST);
        }
        #endregion

        #region ICMS Efetivo
        private void btnIcmsEfet_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValor(txtvBCEfet, txtpICMSEfet, txtvICMSEfet);

        }

        private void txtpICMSEfet_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValor(e, txtvBCEfet, txtpICMSEfet, txtvICMSEfet);
        }
        #endregion

        #region PIS
        private void btnPis_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValor(txtPisBc, txtPisPerc, txtPisValor);
        }

        private void txtPisPerc_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValor(e, txtPisBc, txtPisPerc, txtPisValor);
        }
        #endregion

        #region Cofins
        private void btnCofins_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValor(txtCofinsBc, txtCofinsPerc, txtCofinsValor);
        }

        private void txtCofinsPerc_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValor(e, txtCofinsBc, txtCofinsPerc, txtCofinsValor);
        }
        #endregion

        #region Ipi
        /// <summary>
        /// The IPI value computed here is written only to its editor. calculateValorFinal reads
        /// txtIpiValor, so IPI should be recalculated before the final value.
        /// </summary>
        private void btnIpi_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValor(txtIpiBc, txtIpiPerc, txtIpiValor);
        }

        private void txtIpiPerc_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValor(e, txtIpiBc, txtIpiPerc, txtIpiValor);
        }
        #endregion
        #endregion

        #region Aba ISS
        /// <summary>
        /// ISS calculator. The base is movimentoProduto.TotalBaseImposto rather than an editor, and
        /// the result is rounded to 2 decimals by truncation (TipoArredondamento.Truncar). The base
        /// does not read this window's editors, so base-related edits made here do not change it.
        /// </summary>
        private void calculatePercentualValorOnlyForIss(PopupCalcEdit txtPerc, PopupCalcEdit txtValor) {
            txtValor.EditValue = movimentoProduto.TotalBaseImposto.calcSomaPercValor(txtPerc.getDecimalValue(), 2, TipoArredondamento.Truncar);
        }

        /// <summary>
        /// Enter-only trigger for the ISS calculators, the same as keyUpAndCalculateValor.
        /// </summary>
        private void keyUpAndCalculateValorOnlyForIss(KeyEventArgs e, PopupCalcEdit txtPerc, PopupCalcEdit txtValor) {
            if (e.Key.Equals(Key.Enter)) calculatePercentualValorOnlyForIss(txtPerc, txtValor);
        }

        private void btnIss_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValorOnlyForIss(txtIssPerc, txtIssValor);
        }

        private void txtIssPerc_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValorOnlyForIss(e, txtIssPerc, txtIssValor);
        }

        /// <summary>
        /// Each ISS withholding pair from here on (PIS, COFINS, INSS, IR, CSLL, CPP, others) uses
        /// the same base and truncation; only the rate and value editors differ.
        /// </summary>
        private void btnIssPis_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValorOnlyForIss(txtIssPis, txtIssPisValor);
        }

        private void txtIssPis_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValorOnlyForIss(e, txtIssPis, txtIssPisValor);
        }

        private void btnIssCofins_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValorOnlyForIss(txtIssCofins, txtIssCofinsValor);
        }

        private void txtIssCofins_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValorOnlyForIss(e, txtIssCofins, txtIssCofinsValor);
        }

        private void btnIssInss_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValorOnlyForIss(txtIssInss, txtIssInssValor);
        }

        private void txtIssInss_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValorOnlyForIss(e, txtIssInss, txtIssInssValor);
        }

        private void btnIssIr_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValorOnlyForIss(txtIssIr, txtIssIrValor);
        }

        private void txtIssIr_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValorOnlyForIss(e, txtIssIr, txtIssIrValor);
        }

        private void btnIssCsll_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValorOnlyForIss(txtIssCsll, txtIssCsllValor);
        }

        private void txtIssCsll_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValorOnlyForIss(e, txtIssCsll, txtIssCsllValor);
        }

        private void btnIssCpp_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValorOnlyForIss(txtIssCpp, txtIssCppValor);
        }

        private void txtIssCpp_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValorOnlyForIss(e, txtIssCpp, txtIssCppValor);
        }

        private void btnIssOutras_Click(object sender, RoutedEventArgs e) {
            calculatePercentualValorOnlyForIss(txtIssOutras, txtIssOutrasValor);
        }

        private void txtIssOutras_KeyUp(object sender, KeyEventArgs e) {
            keyUpAndCalculateValorOnlyForIss(e, txtIssOutras, txtIssOutrasValor);
        }
        #endregion

        #region Aba Total
        /// <summary>
        /// Final value = TotalBaseImposto minus ICMS desonerado, plus ICMS ST, FCP ST, frete,
        /// seguro, outras despesas and IPI, each read from its editor. Example: 1000 - 0 + 50 + 10
        /// + 20 + 5 + 0 + 100 = 1185. ICMS itself, FCP and retained FCP ST are not part of the sum.
        /// </summary>
        private void calculateValorFinal() {
            txtvFinal.EditValue = movimentoProduto.TotalBaseImposto - txtvICMSDeson.getDecimalValue() + txtvICMSST.getDecimalValue() + txtvFCPST.getDecimalValue() + txtFrete.getDecimalValue() + txtValorSeguro.getDecimalValue() + txtValorOutro.getDecimalValue() + txtIpiValor.getDecimalValue();
        }

        private void btnValorFinal_Click(object sender, RoutedEventArgs e) {
            calculateValorFinal();
        }

        /// <summary>
        /// Enter on the final value editor replaces whatever was typed there with the computed
        /// total.
        /// </summary>
        private void txtvFinal_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Enter)) calculateValorFinal();
        }

        #endregion

        #region Aba Icms St
        /// <summary>
        /// Sets the ST base to TotalBaseIcmsSt, built with the ST flags, passed through
        /// calcSomaPercFinal with the MVA rate. When that total is zero or less, nothing happens
        /// and txtvBCST keeps its value. The ST reduction rate is not used here; calculateSt
        /// applies it when it reads this base.
        /// </summary>
        private void calculateBcMvaSt() {
            if (movimentoProduto.TotalBaseIcmsSt(classeImpostoOperacaoItem.BcIcmsStSomaFrete, classeImpostoOperacaoItem.BcIcmsStSomaIpi, classeImpostoOperacaoItem.BcIcmsStSomaDespesasAcessorias).isGreaterThanZero())
                txtvBCST.EditValue = movimentoProduto.TotalBaseIcmsSt(classeImpostoOperacaoItem.BcIcmsStSomaFrete, classeImpostoOperacaoItem.BcIcmsStSomaIpi, classeImpostoOperacaoItem.BcIcmsStSomaDespesasAcessorias).calcSomaPercFinal(txtpMVAST.getDecimalValue());
        }

        private void btnCalcularBcSt_Click(object sender, RoutedEventArgs e) {
            calculateBcMvaSt();
        }

        /// <summary>
        /// Enter on the MVA rate recomputes only the ST base. The ST value needs its own
        /// calculateSt run from the ST button or the ST rate's Enter.
        /// </summary>
        private void txtpMVAST_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Enter)) calculateBcMvaSt();
        }
        #endregion
    }
}
