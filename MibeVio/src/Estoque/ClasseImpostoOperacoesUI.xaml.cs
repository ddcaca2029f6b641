/*
 * Edits one tax operation that belongs to a parent tax class, using DevExpress editors. fillForm
 * copies the entity into the editors, and saveForm copies every editor back before
 * ClasseImpostoOperacaoBLL stores it. Along the way, lookups for the operation and the CFOP, and
 * changes to the ICMS, IPI and ISS code selectors, decide which groups are shown. Every handler
 * shares the two fields. classeImpostoOperacao is replaced by clearForm and by the paste action,
 * and is changed in place by the lookups and by saveForm. saveForm reads every editor whether or
 * not it is visible, so each ICMS code change zeroes the groups it hides. The state checkboxes map
 * to child UF records, which are added or marked active or cancelled but never removed.
 */
using BLL;
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Extensions;

namespace MibeVio.Estoque
{
    /// <summary>
    /// Interação lógica para ClasseImpostoOperacoesUI.xaml
    /// </summary>
    public partial class ClasseImpostoOperacoesUI : ThemedWindow
    {
        /// <summary>
        /// Parent tax class. Its Ide is shown read-only and is copied into
        /// ClasseImpostoOperacao__Ide on every save; it is also passed to the save and paste calls.
        /// </summary>
        private ClasseImposto classeImposto;
        /// <summary>
        /// The operation being edited. clearForm and biColarOperacao_ItemClick replace it with
        /// another instance. The lookups change its Operacao and Cfop, and saveForm writes every
        /// other field into it.
        /// </summary>
        private ClasseImpostoOperacao classeImpostoOperacao;

        /// <summary>
        /// Opens the window for a new operation. classeImposto must be assigned before clearForm
        /// runs, because clearForm reads classeImposto.Ide. clearForm also assigns a fresh
        /// ClasseImpostoOperacao, so the instance created here is overwritten straight away.
        /// </summary>
        public ClasseImpostoOperacoesUI(ClasseImposto _classeImposto)
        {
            initializeWindow();

            this.classeImposto = _classeImposto;
            this.classeImpostoOperacao = new ClasseImpostoOperacao();

            this.clearForm();
        }

        /// <summary>
        /// Opens the window on an existing operation. Both fields must be set before fillForm,
        /// which reads them. If the operation already has a nonzero code, fillForm disables the
        /// operation selectors, so it cannot be changed here.
        /// </summary>
        public ClasseImpostoOperacoesUI(ClasseImposto _classeImposto, ClasseImpostoOperacao _classeImpostoOperacao)
        {
            initializeWindow();

            this.classeImposto = _classeImposto;
            this.classeImpostoOperacao = _classeImpostoOperacao;

            this.fillForm();
        }

        /// <summary>
        /// Shared setup for both constructors. The user check runs before the XAML controls are
        /// built, and the mode check runs after. The focus handler is attached last.
        /// </summary>
        private void initializeWindow()
        {
            App.valCurrentUserActive(Login.get.TipoSerial);

            this.InitializeComponent();

            CommonBLL.verifBlockedByModoBridge();

            // RegisterClassHandler attaches at class level, so the handler runs for every TextEdit
            // in the application, not only the ones in this window. It is registered again each
            // time a window is constructed.
            EventManager.RegisterClassHandler(
                typeof(DevExpress.Xpf.Editors.TextEdit),
                UIElement.GotFocusEvent,
                new RoutedEventHandler((s, e) =>
                {
                    DevExpress.Xpf.Editors.TextEdit txt =
                        (DevExpress.Xpf.Editors.TextEdit)s;

                    // SelectAll is queued on the dispatcher rather than called directly. That way
                    // it runs after the focus change has been processed, and the mouse click that
                    // gave focus does not immediately replace the selection with a caret.
                    txt.Dispatcher.
                        BeginInvoke(new SimpleDelegate(txt.SelectAll));
                })
            );
        }

        #region ICMS_CST
        /// <summary>
        /// Copies every field of classeImpostoOperacao into the editors. It only sets state
        /// checkboxes and never clears them, so on a reused form the caller must call clearUFs
        /// first, as the paste action does.
        /// </summary>
        private void fillForm()
        {
            this.txtClasseImposto__Ide.EditValue = this.classeImposto.Ide.ToString();

            this.txtIde.EditValue = this.classeImpostoOperacao.Ide.ToString();

            this.cbTipo_Operacao.selectIndexFromStringValue(this.classeImpostoOperacao.Operacao.Entrada_Saida);
            this.txtOperacao.EditValue = this.classeImpostoOperacao.Operacao.Codigo.emptyIfZero();
            this.lyiOperacao__Nome.Label = this.classeImpostoOperacao.Operacao.Nome;

            this.txtCFOP.EditValue = this.classeImpostoOperacao.Cfop.Codigo.emptyIfZero();
            this.lyiCfop__Nome.Label = this.classeImpostoOperacao.Cfop.Nome;

            // Companies in the simplified regime pick their ICMS code from the CSO list, and all
            // others from the CST list. Only the matching panel is shown, and both store their
            // value in the same IcmsCst property.
            if (Login.get.Filial.OptanteSimples)
            {
                // The selector is moved to its first entry before the stored code is applied. This
                // gives it a defined starting position for the lookup that follows.
                this.cpICMS_CSO.SelectedIndex = 0;
                this.pnLayoutCST.Visibility = Visibility.Collapsed;
                this.pnLayoutCSO.Visibility = Visibility.Visible;
                this.cpICMS_CSO.selectIndexFromStringValue(this.classeImpostoOperacao.IcmsCst);
            }
            else
            {
                this.cpICMS_CST.SelectedIndex = 0;
                this.pnLayoutCSO.Visibility = Visibility.Collapsed;
                this.pnLayoutCST.Visibility = Visibility.Visible;
                this.cpICMS_CST.selectIndexFromStringValue(this.classeImpostoOperacao.IcmsCst);
            }

            // The numeric base types are turned into strings because the combo lookup matches by
            // string value.
            this.cbTipoBaseICMS.selectIndexFromStringValue(this.classeImpostoOperacao.TipoBC.ToString());
            this.txtICMS_BC_MVA.EditValue = this.classeImpostoOperacao.IcmsBcMva;
            this.txtICMS_Perc.EditValue = this.classeImpostoOperacao.IcmsPerc;

            this.cbTipoBaseICMSST.selectIndexFromStringValue(this.classeImpostoOperacao.TipoBcSt.ToString());
            this.txtICMS_Perc_ST.EditValue = this.classeImpostoOperacao.IcmsPercSt;
            this.txtICMS_Perc_ST_Ret.EditValue = this.classeImpostoOperacao.IcmsPercStRet;
            this.txtICMS_Perc_ST_Ret_UF_Dest.EditValue = this.classeImpostoOperacao.IcmsPercStRetUfDest;
            this.txtICMS_BCST_MVA.EditValue = this.classeImpostoOperacao.IcmsBcstMva;

            this.txtPerc_Cred_ICMS.EditValue = this.classeImpostoOperacao.PercCredIcms;
            this.txtPerc_Red_BC.EditValue = this.classeImpostoOperacao.IcmsPercRedBc;
            this.txtPerc_Red_BCST.EditValue = this.classeImpostoOperacao.IcmsPercRedBcSt;
            this.txtPerc_Deson.EditValue = this.classeImpostoOperacao.IcmsPercDeson;
            this.cbMotDeson.selectIndexFromStringValue(this.classeImpostoOperacao.MotivoDesonerado.ToString());
            this.txtPerc_ICMS_Dif.EditValue = this.classeImpostoOperacao.IcmsPercDiferido;

            this.txtFCP_Perc.EditValue = this.classeImpostoOperacao.FcpPerc;
            this.txtFCP_Perc_ST.EditValue = this.classeImpostoOperacao.FcpPercSt;
            this.chkFcpStCalculoDifBase.IsChecked = this.classeImpostoOperacao.FcpStCalculoDifBase;
            this.txtFCP_Perc_ST_Ret.EditValue = this.classeImpostoOperacao.FcpPercStRet;

            this.txtIcmsEfetivoRedBc.EditValue = this.classeImpostoOperacao.IcmsEfetivoRedBc;
            this.txtIcmsEfetivoPerc.EditValue = this.classeImpostoOperacao.IcmsEfetivoPerc;

            this.txtDctfNatRecPIS.EditValue = this.classeImpostoOperacao.DctfNatRecPIS;
            this.txtDctfNatRecCofins.EditValue = this.classeImpostoOperacao.DctfNatRecCofins;
            this.cpPIS_COFINS_Tipo.selectIndexFromStringValue(this.classeImpostoOperacao.PisCofinsTipo);
            this.txtPIS_Perc.EditValue = this.classeImpostoOperacao.PisPerc;
            this.txtPIS_Perc_ST.EditValue = this.classeImpostoOperacao.PisPercSt;
            this.txtCOFINS_Perc.EditValue = this.classeImpostoOperacao.CofinsPerc;
            this.txtCOFINS_Perc_ST.EditValue = this.classeImpostoOperacao.CofinsPercSt;

            this.cbIPI_Tipo.selectIndexFromStringValue(this.classeImpostoOperacao.IpiCst);
            this.txtIPI_Perc.EditValue = this.classeImpostoOperacao.IpiPerc;
            this.txtCodEnq.EditValue = this.classeImpostoOperacao.CodEnq;

            this.chkBcIcmsSomaFrete.IsChecked = this.classeImpostoOperacao.BcIcmsSomaFrete;
            this.chkBcIcmsSomaIPI.IsChecked = this.classeImpostoOperacao.BcIcmsSomaIpi;
            this.chkBcIcmsStSomaFrete.IsChecked = this.classeImpostoOperacao.BcIcmsStSomaFrete;
            this.chkBcIcmsStSomaIPI.IsChecked = this.classeImpostoOperacao.BcIcmsStSomaIpi;
            this.chkBcIpiSomaFrete.IsChecked = this.classeImpostoOperacao.BcIpiSomaFrete;
            this.chkIcmsStSomaTotal.IsChecked = this.classeImpostoOperacao.IcmsStSomaTotal;
            this.chkIcmsDesoneradoDiminuirTotal.IsChecked = this.classeImpostoOperacao.DiminuirIcmsDesonerado;
            this.chkBcIcmsSomaDespAces.IsChecked = this.classeImpostoOperacao.BcIcmsSomaDespesasAcessorias;
            this.chkBcIcmsStSomaDespAces.IsChecked = this.classeImpostoOperacao.BcIcmsStSomaDespesasAcessorias;
            this.chkImpostoIntegraBc.IsChecked = this.classeImpostoOperacao.ImpostoIntegraBc;

            // The direction and operation code can be edited only while no operation is assigned
            // (code zero). When an existing record with an operation is opened or pasted, both
            // stay locked.
            this.cbTipo_Operacao.IsEnabled = this.classeImpostoOperacao.Operacao.Codigo.isZero();
            this.txtOperacao.IsEnabled = this.classeImpostoOperacao.Operacao.Codigo.isZero();

            // Applies IPI group visibility for the code just loaded. It also runs from
            // cbIPI_Tipo_SelectedIndexChanged when the user changes the code.
            this.verificaCstIPI(this.cbIPI_Tipo.getStringValue());

            // Only UF records with active status tick a checkbox. Cancelled ones stay unticked.
            this.fillUFs();

            this.cbTipoIss.selectIndexFromIntValue(this.classeImpostoOperacao.IssCst);
            this.cbExigibilidadeIss.selectIndexFromIntValue(this.classeImpostoOperacao.IssExigibilidade);
            this.chkCalculoAutomaticoIssPerc.IsChecked = this.classeImpostoOperacao.CalculoAutomaticoIssPerc;
            this.txtIssProcessoSuspensao.EditValue = this.classeImpostoOperacao.IssProcessoSuspensao;
            this.txtIssPerc.EditValue = this.classeImpostoOperacao.IssAliquota;
            this.cbDeducaoIss.selectIndexFromIntValue(this.classeImpostoOperacao.IssCodigoDeducao);
            this.txtIssDeducao.EditValue = this.classeImpostoOperacao.IssDeducao;
            this.chkIssRetido.IsChecked = this.classeImpostoOperacao.IssRetido;
            this.txtIssPis.EditValue = this.classeImpostoOperacao.IssPis;
            this.txtIssCofins.EditValue = this.classeImpostoOperacao.IssCofins;
            this.txtIssInss.EditValue = this.classeImpostoOperacao.IssInss;
            this.txtIssIr.EditValue = this.classeImpostoOperacao.IssIr;
            this.txtIssCsll.EditValue = this.classeImpostoOperacao.IssCsll;
            this.txtIssCpp.EditValue = this.classeImpostoOperacao.IssCpp;
            this.txtIssOutras.EditValue = this.classeImpostoOperacao.IssOutras;
        }

        /// <summary>
        /// Ticks one checkbox for each active UF record, using the UF code through fillCheckBox.
        /// </summary>
        private void fillUFs()
        {
            foreach (ClasseImpostoOperacaoUf classImpOpUf in this.classeImpostoOperacao.UfsOnlyAtivo())
                this.fillCheckBox(classImpOpUf.Uf);
        }

        /// <summary>
        /// Maps a two-letter UF code to its checkbox. It covers the 26 states, DF and EX. A code
        /// not listed here is ignored without error, and no checkbox is ever unticked.
        /// </summary>
        private void fillCheckBox(String uf)
        {
            switch (uf)
            {
                case "AC":
                    this.chkAC.IsChecked = true;
                    break;
                case "AL":
                    this.chkAL.IsChecked = true;
                    break;
                case "AM":
                    this.chkAM.IsChecked = true;
                    break;
                case "AP":
                    this.chkAP.IsChecked = true;
                    break;
                case "BA":
                    this.chkBA.IsChecked = true;
                    break;
                case "CE":
                    this.chkCE.IsChecked = true;
                    break;
                case "DF":
                    this.chkDF.IsChecked = true;
                    break;
                case "ES":
                    this.chkES.IsChecked = true;
                    break;
                case "GO":
                    this.chkGO.IsChecked = true;
                    break;
                case "MA":
                    this.chkMA.IsChecked = true;
                    break;
                case "MG":
                    this.chkMG.IsChecked = true;
                    break;
                case "MS":
                    this.chkMS.IsChecked = true;
                    break;
                case "MT":
                    this.chkMT.IsChecked = true;
                    break;
                case "PA":
                    this.chkPA.IsChecked = true;
                    break;
                case "PB":
                    this.chkPB.IsChecked = true;
                    break;
                case "PE":
                    this.chkPE.IsChecked = true;
                    break;
                case "PI":
                    this.chkPI.IsChecked = true;
                    break;
                case "PR":
                    this.chkPR.IsChecked = true;
                    break;
                case "RJ":
                    this.chkRJ.IsChecked = true;
                    break;
                case "RN":
                    this.chkRN.IsChecked = true;
                    break;
                case "RO":
                    this.chkRO.IsChecked = true;
                    break;
                case "RR":
                    this.chkRR.IsChecked = true;
                    break;
                case "RS":
                    this.chkRS.IsChecked = true;
                    break;
                case "SC":
                    this.chkSC.IsChecked = true;
                    break;
                case "SE":
                    this.chkSE.IsChecked = true;
                    break;
                case "SP":
                    this.chkSP.IsChecked = true;
                    break;
                case "TO":
                    this.chkTO.IsChecked = true;
                    break;
                case "EX":
                    this.chkEX.IsChecked = true;
                    break;
            }
        }

        #region Eventos
        /// <summary>
        /// Resets the window to a new, unsaved operation. It replaces the entity and sets every
        /// editor to its default value. The ICMS code defaults to the first entry, and its
        /// dependent groups are then rebuilt and zeroed by fillForm_ICMS_CST.
        /// </summary>
        private void clearForm()
        {
            this.classeImpostoOperacao = new ClasseImpostoOperacao();
            this.txtClasseImposto__Ide.EditValue = this.classeImposto.Ide.ToString();
            // A new record shows the empty GUID as its identifier, because it has not been saved
            // yet.
            this.txtIde.EditValue = Guid.Empty.ToString();
            this.cbTipo_Operacao.SelectedIndex = 0;
            this.txtOperacao.EditValue = string.Empty;
            this.lyiOperacao__Nome.Label = string.Empty;
            this.txtCFOP.EditValue = string.Empty;
            this.lyiCfop__Nome.Label = string.Empty;
            if (Login.get.Filial.OptanteSimples)
            {
                this.cpICMS_CSO.SelectedIndex = 0;
                this.pnLayoutCST.Visibility = Visibility.Collapsed;
                this.pnLayoutCSO.Visibility = Visibility.Visible;
            }
            else
            {
                this.cpICMS_CST.SelectedIndex = 0;
                this.pnLayoutCSO.Visibility = Visibility.Collapsed;
                this.pnLayoutCST.Visibility = Visibility.Visible;
            }
            this.chkFcpStCalculoDifBase.IsChecked = false;
            this.cpPIS_COFINS_Tipo.SelectedIndex = 0;
            this.cbIPI_Tipo.SelectedIndex = 0;
            // A chained assignment: every listed editor receives the same decimal zero (0M).
            this.txtICMS_BC_MVA.EditValue = this.txtICMS_Perc.EditValue = this.txtICMS_Perc_ST.EditValue = this.txtICMS_Perc_ST_Ret.EditValue = this.txtICMS_BCST_MVA.EditValue = this.txtFCP_Perc.EditValue = this.txtFCP_Perc_ST.EditValue = this.txtFCP_Perc_ST_Ret.EditValue = this.txtIcmsEfetivoPerc.EditValue = this.txtIcmsEfetivoRedBc.EditValue = this.txtPIS_Perc.EditValue = this.txtPIS_Perc_ST.EditValue = this.txtCOFINS_Perc.EditValue = this.txtCOFINS_Perc_ST.EditValue = this.txtIPI_Perc.EditValue = 0M;
            this.txtCodEnq.EditValue = 0;
            this.txtICMS_Perc_ST_Ret_UF_Dest.EditValue = 0M;
            this.txtDctfNatRecPIS.EditValue = this.txtDctfNatRecCofins.EditValue = string.Empty;
            this.chkBcIcmsSomaFrete.IsChecked = false;
            this.chkBcIcmsSomaIPI.IsChecked = false;
            this.chkBcIcmsStSomaFrete.IsChecked = false;
            this.chkBcIcmsStSomaIPI.IsChecked = false;
            this.chkBcIpiSomaFrete.IsChecked = false;
            this.chkIcmsStSomaTotal.IsChecked = false;
            // Unlike the other flags, these three default to checked on a new operation.
            this.chkIcmsDesoneradoDiminuirTotal.IsChecked = true;
            this.chkBcIcmsSomaDespAces.IsChecked = true;
            this.chkBcIcmsStSomaDespAces.IsChecked = true;
            this.chkImpostoIntegraBc.IsChecked = false;
            this.chkFcpStCalculoDifBase.IsChecked = false;

            // A new operation has no operation code yet, so the selectors that fillForm may have
            // locked are enabled again.
            this.cbTipo_Operacao.IsEnabled = true;
            this.txtOperacao.IsEnabled = true;

            // Must run after the ICMS code selector is reset above. It shows only the groups for
            // the default code, and it zeroes the fields of hidden groups that this method does
            // not reset directly, such as base reduction, deferral and desoneração.
            this.fillForm_ICMS_CST();
            // clearForm does not rebuild the UF list from the new entity, so every state checkbox
            // must be unticked explicitly.
            this.clearUFs();

            this.bStatus.Content = string.Empty;

            cbTipoIss.SelectedIndex = 0;
            this.cbExigibilidadeIss.SelectedIndex = cbExigibilidadeIss.SelectedIndex = 0;
            this.chkCalculoAutomaticoIssPerc.IsChecked = false;
            this.txtIssProcessoSuspensao.EditValue = string.Empty;
            this.txtIssPerc.EditValue = 0.00M;
            this.txtIssDeducao.EditValue = string.Empty;
            this.cbDeducaoIss.SelectedIndex = 0;
            this.chkIssRetido.IsChecked = false;
            // Zeroes the seven retained-tax fields even though the retained checkbox was just
            // unchecked. The checkbox handler clears them only when its value actually changes.
            this.clearIssRetido();
        }

        /// <summary>
        /// Unticks all 28 state checkboxes. Used before loading another operation, because fillUFs
        /// only ticks boxes.
        /// </summary>
        private void clearUFs()
        {
            this.chkAC.IsChecked = false;
            this.chkAL.IsChecked = false;
            this.chkAM.IsChecked = false;
            this.chkAP.IsChecked = false;
            this.chkBA.IsChecked = false;
            this.chkCE.IsChecked = false;
            this.chkDF.IsChecked = false;
            this.chkES.IsChecked = false;
            this.chkGO.IsChecked = false;
            this.chkMA.IsChecked = false;
            this.chkMG.IsChecked = false;
            this.chkMS.IsChecked = false;
            this.chkMT.IsChecked = false;
            this.chkPA.IsChecked = false;
            this.chkPB.IsChecked = false;
            this.chkPE.IsChecked = false;
            this.chkPI.IsChecked = false;
            this.chkPR.IsChecked = false;
            this.chkRJ.IsChecked = false;
            this.chkRN.IsChecked = false;
            this.chkRO.IsChecked = false;
            this.chkRR.IsChecked = false;
            this.chkRS.IsChecked = false;
            this.chkSC.IsChecked = false;
            this.chkSE.IsChecked = false;
            this.chkSP.IsChecked = false;
            this.chkTO.IsChecked = false;
            this.chkEX.IsChecked = false;
        }

        /// <summary>
        /// Keyboard shortcuts: F2 saves and closes, F3 saves and keeps the window open, F5 starts a
        /// new operation, and Esc closes without saving. Any exception is shown in the status bar.
        /// </summary>
        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.F2))
                {
                    // If saveForm throws, Close is skipped, so the window stays open with the
                    // error in the status bar.
                    this.saveForm();
                    this.Close();
                }

                if (e.Key.Equals(Key.F3))
                    this.saveForm();

                if (e.Key.Equals(Key.F5))
                    this.clearForm();

                if (e.Key.Equals(Key.Escape))
                    this.Close();
            }
            catch (Exception err)
            {
                this.bStatus.Content = err.getExceptionMessage();
            }
        }

        /// <summary>
        /// An operation code is valid only for one direction, so changing the direction clears the
        /// displayed code and name. The Operacao already on the entity is left as it was until a
        /// search or lookup replaces it.
        /// </summary>
        private void cbTipo_Operacao_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            this.txtOperacao.EditValue = string.Empty;
            this.lyiOperacao__Nome.Label = string.Empty;
        }

        /// <summary>
        /// Opens the operation search dialog, filtered by the typed code and the selected
        /// direction. After the dialog closes, whatever it exposes as selectedObject becomes the
        /// entity's Operacao, and that is shown in the editors. Errors go to the status bar.
        /// </summary>
        private void callOperacaoSearch()
        {
            try
            {
                using (Configuracoes.OperacaoUIs.OperacaoSearchUI search = new Configuracoes.OperacaoUIs.OperacaoSearchUI(this.txtOperacao.getStringValue(), this.cbTipo_Operacao.getStringValue(), "", false))
                {
                    search.ShowDialog();
                    this.classeImpostoOperacao.Operacao = search.selectedObject;
                }

                this.fillOperacao();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Shows the entity's current operation. emptyIfZero shows a blank box instead of 0 when no
        /// operation is set.
        /// </summary>
        private void fillOperacao()
        {
            this.txtOperacao.EditValue = this.classeImpostoOperacao.Operacao.Codigo.emptyIfZero();
            this.lyiOperacao__Nome.Label = this.classeImpostoOperacao.Operacao.Nome;
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e)
        {
            this.callOperacaoSearch();
        }

        /// <summary>
        /// The Down arrow in the code box opens the search dialog instead of moving focus.
        /// </summary>
        private void txtOperacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callOperacaoSearch();
        }

        /// <summary>
        /// Opens the operation registration window. The object it exposes after closing becomes the
        /// entity's operation, so a newly registered operation is used at once.
        /// </summary>
        private void newOperacao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Configuracoes.OperacaoUIs.OperacaoUI ui = new Configuracoes.OperacaoUIs.OperacaoUI();
                ui.ShowDialog();
                this.classeImpostoOperacao.Operacao = ui.selObject;

                this.fillOperacao();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Looks up the operation from the typed code and the selected direction whenever the code
        /// box loses focus. Any lookup or conversion error goes to the status bar, and the previous
        /// operation stays on the entity.
        /// </summary>
        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Convert.ToChar(string) accepts only a one-character string; any other length
                // throws, and a null throws ArgumentNullException. The resulting character is then
                // cast to the ENTRADA_SAIDA enum that OperacaoBLL.get expects.
                this.classeImpostoOperacao.Operacao = OperacaoBLL.get(this.txtOperacao.getIntValue(),
                   (Entity.Operacao.ENTRADA_SAIDA)Convert.ToChar(
                   this.cbTipo_Operacao.getStringValue()));

                this.fillOperacao();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Looks up the CFOP by its numeric code when the box loses focus, and shows its code and
        /// name. Errors are shown in the status bar.
        /// </summary>
        private void txtCFOP_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.classeImpostoOperacao.Cfop = CfopBLL.get(this.txtCFOP.getIntValue());

                this.fillCfop();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Shows the entity's current CFOP. emptyIfZero leaves the box blank when the code is zero.
        /// </summary>
        private void fillCfop()
        {
            this.txtCFOP.EditValue = this.classeImpostoOperacao.Cfop.Codigo.emptyIfZero();
            this.lyiCfop__Nome.Label = this.classeImpostoOperacao.Cfop.Nome;
        }

        /// <summary>
        /// Opens the CFOP search filtered by the typed text, then takes the dialog's selectedObject
        /// as the entity's CFOP. It is reached from the Down key and the search button.
        /// </summary>
        private void cfopSearch()
        {
            using (CfopSearchUI search = new CfopSearchUI(this.txtCFOP.getStringValue()))
            {
                search.ShowDialog();
                this.classeImpostoOperacao.Cfop = search.selectedObject;

                this.fillCfop();
            }
        }

        private void txtCFOP_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.cfopSearch();
        }

        /// <summary>
        /// Opens CFOP registration. The cfop it exposes after closing becomes the entity's CFOP.
        /// </summary>
        private void newCfop_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CfopUI ui = new CfopUI();
                ui.ShowDialog();
                this.classeImpostoOperacao.Cfop = ui.cfop;

                this.fillCfop();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void searchCFOP_Click(object sender, RoutedEventArgs e)
        {
            this.cfopSearch();
        }

        /// <summary>
        /// Collapses all 15 ICMS-related groups, so fillForm_ICMS_CST can then show only those the
        /// selected code needs.
        /// </summary>
        private void resetFormICMS()
        {
            this.gbICMS.Visibility = this.gbICMS_ST.Visibility = this.gbFCP.Visibility = this.lygFCP.Visibility = this.lygFCP_ST.Visibility = this.lygFCP_ST_Ret.Visibility = this.gbPerc_Red_BC.Visibility = this.lygPerc_Red_BC.Visibility = this.lygPerc_Red_BC_ST.Visibility = this.gbICMS_Diferimento.Visibility = this.gbDesoneracao.Visibility = this.gbPerc_ICMS_ST_Ret.Visibility = this.gbPerc_Cred_ICMS.Visibility = this.gbEfetivo.Visibility = this.llcImpostoIntegraBc.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The clear helpers below each zero one group's editors. They exist because saveForm reads
        /// every editor whether it is visible or not. Without them, a group hidden by a code change
        /// would still save its old numbers.
        /// </summary>
        private void clearNormal()
        {
            this.cbTipoBaseICMS.SelectedIndex = 0;
            this.txtICMS_BC_MVA.EditValue = this.txtICMS_Perc.EditValue = 0.00M;
        }

        private void clearST()
        {
            this.txtICMS_Perc_ST.EditValue = 0.00M;
            this.cbTipoBaseICMSST.SelectedIndex = 0;
            this.txtICMS_BCST_MVA.EditValue = 0.00M;
        }

        private void clearFCP()
        {
            this.txtFCP_Perc.EditValue = 0.00M;
        }

        private void clearFCPST()
        {
            this.txtFCP_Perc_ST.EditValue = 0.00M;
            this.chkFcpStCalculoDifBase.IsChecked = false;
        }

        private void clearFCPSTRet()
        {
            this.txtFCP_Perc_ST_Ret.EditValue = 0.00M;
        }

        /// <summary>
        /// Both effective-ICMS fields receive a zero with four decimal places.
        /// </summary>
        private void clearIcmsEfetivo()
        {
            this.txtIcmsEfetivoRedBc.EditValue = this.txtIcmsEfetivoPerc.EditValue = 0.0000M;
        }

        private void clearRedBC()
        {
            this.txtPerc_Red_BC.EditValue = 0.00M;
        }

        private void clearRedBCST()
        {
            this.txtPerc_Red_BCST.EditValue = 0.00M;
        }

        private void clearDiferimento()
        {
            this.txtPerc_ICMS_Dif.EditValue = 0.00M;
        }

        private void clearDeson()
        {
            this.cbMotDeson.SelectedIndex = 0;
            this.txtPerc_Deson.EditValue = 0.00M;
        }

        private void clearICMS_ST_Ret()
        {
            this.txtICMS_Perc_ST_Ret.EditValue = 0.00M;
        }

        private void clearCred_ICMS()
        {
            this.txtPerc_Cred_ICMS.EditValue = 0.00M;
        }

        /// <summary>
        /// Rebuilds the ICMS area for the selected code. It first collapses everything, then the
        /// first list that contains the code decides which groups become visible and which are
        /// zeroed. The credit-percentage group is decided on its own at the end.
        /// </summary>
        private void fillForm_ICMS_CST()
        {
            String cst = string.Empty;
            // The integrated-base flag is unticked on every code change, including the first run
            // from clearForm.
            this.chkImpostoIntegraBc.IsChecked = false;
            // The code is read from the same selector that saveForm uses, so the shown groups
            // always follow the value that will be stored.
            if (Login.get.Filial.OptanteSimples)
                cst = this.cpICMS_CSO.getStringValue();
            else
                cst = this.cpICMS_CST.getStringValue();

            this.resetFormICMS();

            // Codes in listCST_Normal show only the plain ICMS and FCP groups, and every ST,
            // reduction, deferral, desoneração, retained and effective value is zeroed.
            if (ClasseImposto.listCST_Normal.Contains(cst))
            {
                this.gbICMS.Visibility = this.gbFCP.Visibility = this.lygFCP.Visibility = this.llcImpostoIntegraBc.Visibility = Visibility.Visible;

                this.clearRedBC();
                this.clearST();
                this.clearFCPST();
                this.clearRedBCST();
                this.clearDiferimento();
                this.clearDeson();
                this.clearFCPSTRet();
                this.clearICMS_ST_Ret();
                this.clearIcmsEfetivo();
            }
            else
            {
                // Branch order matters. A code that appears in more than one list gets the layout
                // of the earliest matching branch. If the code matches no list, every group stays
                // collapsed and nothing in this chain is zeroed.
                if (ClasseImposto.listCST_10.Contains(cst))
                {
                    this.gbICMS.Visibility = this.gbICMS_ST.Visibility = this.gbFCP.Visibility = this.lygFCP_ST.Visibility = this.lygFCP.Visibility = this.gbPerc_Red_BC.Visibility = this.lygPerc_Red_BC_ST.Visibility = this.llcImpostoIntegraBc.Visibility = Visibility.Visible;

                    this.clearDiferimento();
                    this.clearDeson();
                    this.clearFCPSTRet();
                    this.clearICMS_ST_Ret();
                    this.clearRedBC();
                    this.clearIcmsEfetivo();
                }
                else if (ClasseImposto.listCST_ST.Contains(cst))
                {
                    this.gbICMS.Visibility = this.gbICMS_ST.Visibility = this.gbFCP.Visibility = this.lygFCP_ST.Visibility = this.gbPerc_Red_BC.Visibility = this.lygPerc_Red_BC_ST.Visibility = this.llcImpostoIntegraBc.Visibility = Visibility.Visible;

                    this.clearDiferimento();
                    this.clearDeson();
                    this.clearFCP();
                    this.clearFCPSTRet();
                    this.clearICMS_ST_Ret();
                    this.clearRedBC();
                    this.clearIcmsEfetivo();
                }
                else if (ClasseImposto.listCST_ICMS_10_And_Outros.Contains(cst) || ClasseImposto.listCST_70.Contains(cst))
                {
                    this.gbICMS.Visibility = this.gbICMS_ST.Visibility = this.gbFCP.Visibility = this.lygFCP_ST.Visibility = this.txtFCP_Perc_ST_Ret.Visibility = this.gbPerc_Red_BC.Visibility = this.lygPerc_Red_BC.Visibility = this.lygPerc_Red_BC_ST.Visibility = this.llcImpostoIntegraBc.Visibility = Visibility.Visible;

                    this.clearDiferimento();
                    this.clearFCPSTRet();
                    this.clearICMS_ST_Ret();
                    this.clearIcmsEfetivo();

                    // Within that branch, codes in listCST_ICMS_900 keep desoneração and plain FCP
                    // hidden and zeroed. All other codes there show both.
                    if (!ClasseImposto.listCST_ICMS_900.Contains(cst))
                    {
                        this.gbDesoneracao.Visibility = this.lygFCP.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.clearDeson();
                        this.clearFCP();
                    }
                }
                else if (ClasseImposto.listCST_Red.Contains(cst))
                {
                    this.gbICMS.Visibility = this.gbFCP.Visibility = this.lygFCP.Visibility = this.gbPerc_Red_BC.Visibility = this.lygPerc_Red_BC.Visibility = this.gbDesoneracao.Visibility = this.llcImpostoIntegraBc.Visibility = Visibility.Visible;

                    this.clearST();
                    this.clearFCPST();
                    this.clearRedBCST();
                    this.clearDiferimento();
                    this.clearFCPSTRet();
                    this.clearICMS_ST_Ret();
                    this.clearIcmsEfetivo();
                }
                else if (ClasseImposto.listCST_Isenta_Com_ST.Contains(cst))
                {
                    this.gbICMS_ST.Visibility = this.gbFCP.Visibility = this.lygFCP_ST.Visibility = this.gbPerc_Red_BC.Visibility = this.lygPerc_Red_BC_ST.Visibility = this.gbDesoneracao.Visibility = this.llcImpostoIntegraBc.Visibility = Visibility.Visible;

                    this.clearNormal();
                    this.clearFCP();
                    this.clearRedBC();
                    this.clearDiferimento();
                    this.clearFCPSTRet();
                    this.clearICMS_ST_Ret();
                    this.clearIcmsEfetivo();
                }
                else if (ClasseImposto.listCST_Isento.Contains(cst))
                {
                    this.gbDesoneracao.Visibility = this.llcImpostoIntegraBc.Visibility = Visibility.Visible;

                    this.clearNormal();
                    this.clearFCP();
                    this.clearRedBC();
                    this.clearST();
                    this.clearFCPST();
                    this.clearRedBCST();
                    this.clearDiferimento();
                    this.clearFCPSTRet();
                    this.clearICMS_ST_Ret();
                    this.clearIcmsEfetivo();
                }
                else if (ClasseImposto.listCST_Diferido.Contains(cst))
                {
                    this.gbICMS.Visibility = this.gbFCP.Visibility = this.lygFCP.Visibility = this.gbPerc_Red_BC.Visibility = this.lygPerc_Red_BC.Visibility = this.gbICMS_Diferimento.Visibility = this.llcImpostoIntegraBc.Visibility = Visibility.Visible;

                    this.clearST();
                    this.clearFCPST();
                    this.clearRedBCST();
                    this.clearDeson();
                    this.clearFCPSTRet();
                    this.clearICMS_ST_Ret();
                    this.clearIcmsEfetivo();
                }
                else if (ClasseImposto.listCST_ST_Ret.Contains(cst))
                {
                    this.gbPerc_ICMS_ST_Ret.Visibility = this.gbFCP.Visibility = this.lygFCP_ST_Ret.Visibility = this.gbEfetivo.Visibility = this.llcImpostoIntegraBc.Visibility = Visibility.Visible;

                    this.clearNormal();
                    this.clearFCP();
                    this.clearRedBC();
                    this.clearST();
                    this.clearFCPST();
                    this.clearRedBCST();
                    this.clearDiferimento();
                    this.clearDeson();
                }
                else if (ClasseImposto.listCSOSN_Normal.Contains(cst))
                {
                    this.clearNormal();
                    this.clearST();
                    this.clearFCP();
                    this.clearFCPST();
                    this.clearFCPSTRet();
                    this.clearRedBC();
                    this.clearRedBCST();
                    this.clearDiferimento();
                    this.clearDeson();
                    this.clearICMS_ST_Ret();
                    this.clearIcmsEfetivo();
                }
            }

            // Checked after the chain for every code, so the credit percentage can appear
            // alongside any layout above. When it is hidden it is set to zero.
            if (ClasseImposto.listCST_Perc_Cred.Contains(cst))
                this.gbPerc_Cred_ICMS.Visibility = Visibility.Visible;
            else
                this.clearCred_ICMS();
        }

        /// <summary>
        /// Rebuilds the ICMS layout whenever the CST selector changes.
        /// </summary>
        private void cpICMS_CST_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            this.fillForm_ICMS_CST();
        }
        #endregion
        #endregion

        #region OutrosMetodos
        /// <summary>
        /// Copies every editor into classeImpostoOperacao and persists it. On success it shows a
        /// confirmation. Exceptions are not caught here: callers show them. Any assignments made
        /// before the failure remain on the in-memory entity.
        /// </summary>
        private void saveForm()
        {
            this.bStatus.Content = "";

            // Links the operation to the parent class before the save, so a new operation gets its
            // owner on the first save.
            classeImpostoOperacao.ClasseImposto__Ide = classeImposto.Ide;
            if (Login.get.Filial.OptanteSimples)
                classeImpostoOperacao.IcmsCst = this.cpICMS_CSO.getStringValue();
            else
                classeImpostoOperacao.IcmsCst = this.cpICMS_CST.getStringValue();
            classeImpostoOperacao.IcmsPerc = this.txtICMS_Perc.getDecimalValue();
            classeImpostoOperacao.IcmsBcMva = this.txtICMS_BC_MVA.getDecimalValue();
            classeImpostoOperacao.IcmsPercSt = this.txtICMS_Perc_ST.getDecimalValue();
            classeImpostoOperacao.IcmsPercStRet = this.txtICMS_Perc_ST_Ret.getDecimalValue();
            classeImpostoOperacao.IcmsPercStRetUfDest = this.txtICMS_Perc_ST_Ret_UF_Dest.getDecimalValue();
            classeImpostoOperacao.IcmsBcstMva = this.txtICMS_BCST_MVA.getDecimalValue();

            classeImpostoOperacao.FcpPerc = this.txtFCP_Perc.getDecimalValue();
            classeImpostoOperacao.FcpPercSt = this.txtFCP_Perc_ST.getDecimalValue();
            // IsChecked is a nullable bool, so .Value throws InvalidOperationException if a
            // checkbox is ever left in the indeterminate (null) state.
            classeImpostoOperacao.FcpStCalculoDifBase = this.chkFcpStCalculoDifBase.IsChecked.Value;
            classeImpostoOperacao.FcpPercStRet = this.txtFCP_Perc_ST_Ret.getDecimalValue();

            classeImpostoOperacao.IcmsEfetivoRedBc = this.txtIcmsEfetivoRedBc.getDecimalValue();
            classeImpostoOperacao.IcmsEfetivoPerc = this.txtIcmsEfetivoPerc.getDecimalValue();

            // The base-type combos store numeric values, read back here as ints. fillForm turns
            // them into strings when loading.
            classeImpostoOperacao.TipoBC = this.cbTipoBaseICMS.getIntValue();
            classeImpostoOperacao.TipoBcSt = this.cbTipoBaseICMSST.getIntValue();
            classeImpostoOperacao.IcmsPercRedBc = this.txtPerc_Red_BC.getDecimalValue();
            classeImpostoOperacao.IcmsPercRedBcSt = this.txtPerc_Red_BCST.getDecimalValue();
            classeImpostoOperacao.IcmsPercDeson = this.txtPerc_Deson.getDecimalValue();
            classeImpostoOperacao.MotivoDesonerado = this.cbMotDeson.getIntValue();
            classeImpostoOperacao.IcmsPercDiferido = this.txtPerc_ICMS_Dif.getDecimalValue();

            // Free-text fields are read through DisplayText, so the stored value is what the
            // editor displays.
            classeImpostoOperacao.DctfNatRecPIS = this.txtDctfNatRecPIS.DisplayText;
            classeImpostoOperacao.DctfNatRecCofins = this.txtDctfNatRecCofins.DisplayText;
            classeImpostoOperacao.PisCofinsTipo = this.cpPIS_COFINS_Tipo.getStringValue();
            classeImpostoOperacao.PisPerc = this.txtPIS_Perc.getDecimalValue();
            classeImpostoOperacao.PisPercSt = this.txtPIS_Perc_ST.getDecimalValue();
            classeImpostoOperacao.CofinsPerc = this.txtCOFINS_Perc.getDecimalValue();
            classeImpostoOperacao.CofinsPercSt = this.txtCOFINS_Perc_ST.getDecimalValue();
            classeImpostoOperacao.PercCredIcms = this.txtPerc_Cred_ICMS.getDecimalValue();

            classeImpostoOperacao.IpiCst = this.cbIPI_Tipo.getStringValue();
            classeImpostoOperacao.IpiPerc = this.txtIPI_Perc.getDecimalValue();
            classeImpostoOperacao.CodEnq = this.txtCodEnq.getIntValue();

            classeImpostoOperacao.BcIcmsSomaFrete = this.chkBcIcmsSomaFrete.IsChecked.Value;
            classeImpostoOperacao.BcIcmsSomaIpi = this.chkBcIcmsSomaIPI.IsChecked.Value;
            classeImpostoOperacao.BcIcmsStSomaFrete = this.chkBcIcmsStSomaFrete.IsChecked.Value;
            classeImpostoOperacao.BcIcmsStSomaIpi = this.chkBcIcmsStSomaIPI.IsChecked.Value;
            classeImpostoOperacao.BcIpiSomaFrete = this.chkBcIpiSomaFrete.IsChecked.Value;
            classeImpostoOperacao.IcmsStSomaTotal = this.chkIcmsStSomaTotal.IsChecked.Value;
            classeImpostoOperacao.DiminuirIcmsDesonerado = this.chkIcmsDesoneradoDiminuirTotal.IsChecked.Value;
            classeImpostoOperacao.ImpostoIntegraBc = this.chkImpostoIntegraBc.IsChecked.Value;
            classeImpostoOperacao.BcIcmsSomaDespesasAcessorias = this.chkBcIcmsSomaDespAces.IsChecked.Value;
            classeImpostoOperacao.BcIcmsStSomaDespesasAcessorias = this.chkBcIcmsStSomaDespAces.IsChecked.Value;

            // Brings the child UF records in line with the checkboxes before the save, so the
            // transaction includes additions and status changes.
            this.listUFs();

            classeImpostoOperacao.IssCst = this.cbTipoIss.getIntValue();
            classeImpostoOperacao.IssExigibilidade = this.cbExigibilidadeIss.getIntValue();
            classeImpostoOperacao.CalculoAutomaticoIssPerc = this.chkCalculoAutomaticoIssPerc.IsChecked.Value;
            classeImpostoOperacao.IssProcessoSuspensao = this.txtIssProcessoSuspensao.DisplayText;
            classeImpostoOperacao.IssAliquota = this.txtIssPerc.getDecimalValue();
            classeImpostoOperacao.IssCodigoDeducao = this.cbDeducaoIss.getIntValue();
            // If the deduction text box is empty, the text after the first five characters of the
            // deduction combo's displayed text is stored instead. Substring(5) throws if that text
            // is shorter than five characters.
            classeImpostoOperacao.IssDeducao = !this.txtIssDeducao.DisplayText.isEmpty() ? this.txtIssDeducao.DisplayText : this.cbDeducaoIss.Text.Substring(5);
            classeImpostoOperacao.IssRetido = this.chkIssRetido.IsChecked.Value;
            classeImpostoOperacao.IssPis = this.txtIssPis.getDecimalValue();
            classeImpostoOperacao.IssCofins = this.txtIssCofins.getDecimalValue();
            classeImpostoOperacao.IssInss = this.txtIssInss.getDecimalValue();
            classeImpostoOperacao.IssIr = this.txtIssIr.getDecimalValue();
            classeImpostoOperacao.IssCsll = this.txtIssCsll.getDecimalValue();
            classeImpostoOperacao.IssCpp = this.txtIssCpp.getDecimalValue();
            classeImpostoOperacao.IssOutras = this.txtIssOutras.getDecimalValue();

            // Stores the parent class and this operation together through saveTransaction.
            ClasseImpostoOperacaoBLL.saveTransaction(classeImposto, classeImpostoOperacao, false);

            // The pending-billing flag is recalculated only when some operation uses automatic ISS
            // rates. If none does, it is set to false without calling the billing check.
            Login.get.FaturamentoPendente = ClasseImpostoOperacaoBLL.existsOperacaoIssAutomatico() ? TabelaSimplesNacionalFaturamentoBLL.verifyFaturamentoPendente() : false;

            this.bStatus.Content = "Salvo com sucesso!";
        }

        /// <summary>
        /// Syncs one checkbox with the child UF list. The checkbox Content must be exactly the UF
        /// code, because it is used both to match an existing record and as the value stored in a
        /// new one.
        /// </summary>
        private void fillUfInObject(DevExpress.Xpf.Editors.CheckEdit checkEdit)
        {
            // All records are searched, including cancelled ones. Ticking a previously cancelled
            // state therefore reactivates its record instead of adding a duplicate.
            ClasseImpostoOperacaoUf classImpOpUf = classeImpostoOperacao.Ufs.FirstOrDefault(i => i.Uf.Equals(checkEdit.Content.ToString())) ?? new ClasseImpostoOperacaoUf();

            // A new record is added only when nothing matched and the box is ticked; it gets a
            // fresh GUID linked to the operation's Ide. When nothing matched and the box is
            // unticked, the status is set on an object that is never added, so nothing changes.
            if (classImpOpUf.Uf.isEmpty() && checkEdit.IsChecked.Value)
            {
                classImpOpUf.Ide = Guid.NewGuid();
                classImpOpUf.ClasseImpostoOperacao__Ide = classeImpostoOperacao.Ide;
                classImpOpUf.Uf = checkEdit.Content.ToString();
                classeImpostoOperacao.Ufs.Add(classImpOpUf);
            }
            else
                classImpOpUf.Status = checkEdit.IsChecked.Value ? Util.Enumerators.Registro.Status.Ativo.toInt() : Util.Enumerators.Registro.Status.Cancelado.toInt();
        }

        /// <summary>
        /// Runs fillUfInObject for all 28 state checkboxes, so every state's record is updated on
        /// each save.
        /// </summary>
        private void listUFs()
        {
            this.fillUfInObject(this.chkAC);
            this.fillUfInObject(this.chkAL);
            this.fillUfInObject(this.chkAM);
            this.fillUfInObject(this.chkAP);
            this.fillUfInObject(this.chkBA);
            this.fillUfInObject(this.chkCE);
            this.fillUfInObject(this.chkDF);
            this.fillUfInObject(this.chkES);
            this.fillUfInObject(this.chkGO);
            this.fillUfInObject(this.chkMA);
            this.fillUfInObject(this.chkMG);
            this.fillUfInObject(this.chkMS);
            this.fillUfInObject(this.chkMT);
            this.fillUfInObject(this.chkPA);
            this.fillUfInObject(this.chkPB);
            this.fillUfInObject(this.chkPE);
            this.fillUfInObject(this.chkPI);
            this.fillUfInObject(this.chkPR);
            this.fillUfInObject(this.chkRJ);
            this.fillUfInObject(this.chkRN);
            this.fillUfInObject(this.chkRO);
            this.fillUfInObject(this.chkRR);
            this.fillUfInObject(this.chkRS);
            this.fillUfInObject(this.chkSC);
            this.fillUfInObject(this.chkSE);
            this.fillUfInObject(this.chkSP);
            this.fillUfInObject(this.chkTO);
            this.fillUfInObject(this.chkEX);
        }

        /// <summary>
        /// Ticks every state checkbox. The UF records themselves change only when saveForm calls
        /// listUFs.
        /// </summary>
        private void chkTodos_Checked(object sender, RoutedEventArgs e)
        {
            this.chkAC.IsChecked = true;
            this.chkAL.IsChecked = true;
            this.chkAM.IsChecked = true;
            this.chkAP.IsChecked = true;
            this.chkBA.IsChecked = true;
            this.chkCE.IsChecked = true;
            this.chkDF.IsChecked = true;
            this.chkES.IsChecked = true;
            this.chkGO.IsChecked = true;
            this.chkMA.IsChecked = true;
            this.chkMG.IsChecked = true;
            this.chkMS.IsChecked = true;
            this.chkMT.IsChecked = true;
            this.chkPA.IsChecked = true;
            this.chkPB.IsChecked = true;
            this.chkPE.IsChecked = true;
            this.chkPI.IsChecked = true;
            this.chkPR.IsChecked = true;
            this.chkRJ.IsChecked = true;
            this.chkRN.IsChecked = true;
            this.chkRO.IsChecked = true;
            this.chkRR.IsChecked = true;
            this.chkRS.IsChecked = true;
            this.chkSC.IsChecked = true;
            this.chkSE.IsChecked = true;
            this.chkSP.IsChecked = true;
            this.chkTO.IsChecked = true;
            this.chkEX.IsChecked = true;
        }

        /// <summary>
        /// Unticks every state checkbox, including ones ticked by hand. On the next save all
        /// existing UF records become cancelled.
        /// </summary>
        private void chkTodos_Unchecked(object sender, RoutedEventArgs e)
        {
            this.chkAC.IsChecked = false;
            this.chkAL.IsChecked = false;
            this.chkAM.IsChecked = false;
            this.chkAP.IsChecked = false;
            this.chkBA.IsChecked = false;
            this.chkCE.IsChecked = false;
            this.chkDF.IsChecked = false;
            this.chkES.IsChecked = false;
            this.chkGO.IsChecked = false;
            this.chkMA.IsChecked = false;
            this.chkMG.IsChecked = false;
            this.chkMS.IsChecked = false;
            this.chkMT.IsChecked = false;
            this.chkPA.IsChecked = false;
            this.chkPB.IsChecked = false;
            this.chkPE.IsChecked = false;
            this.chkPI.IsChecked = false;
            this.chkPR.IsChecked = false;
            this.chkRJ.IsChecked = false;
            this.chkRN.IsChecked = false;
            this.chkRO.IsChecked = false;
            this.chkRR.IsChecked = false;
            this.chkRS.IsChecked = false;
            this.chkSC.IsChecked = false;
            this.chkSE.IsChecked = false;
            this.chkSP.IsChecked = false;
            this.chkTO.IsChecked = false;
            this.chkEX.IsChecked = false;
        }

        /// <summary>
        /// A new IPI code resets the IPI rate. It is set to a zero string, which saveForm reads
        /// back through getDecimalValue.
        /// </summary>
        private void cbIPI_Tipo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            this.verificaCstIPI(this.cbIPI_Tipo.getStringValue());
            this.txtIPI_Perc.EditValue = 0.00.ToString();
        }

        /// <summary>
        /// The IPI group is hidden when the code is in the list from ClasseImposto.ipiCstNt() or no
        /// code is selected.
        /// </summary>
        private void verificaCstIPI(String tag)
        {
            this.gpxIPI.Visibility = ClasseImposto.ipiCstNt().Contains(tag) || tag.isEmpty() ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// The lawsuit or proceeding number is shown only for the two suspended enforceability
        /// values. Its text is kept when hidden and is still saved.
        /// </summary>
        private void cbExigibilidadeIss_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            this.lliProcSuspensao.Visibility = Visibility.Collapsed;
            if (this.cbExigibilidadeIss.getIntValue().Equals(Util.Extensions.EnumExtension.toInt(Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.ExigibilidadeIss.Suspensa_por_Processo_Judicial)) || this.cbExigibilidadeIss.getIntValue().Equals(Util.Extensions.EnumExtension.toInt(Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.ExigibilidadeIss.Suspensa_por_Processo_Administrativo)))
                this.lliProcSuspensao.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Picking a deduction code copies the text after the combo text's first five characters
        /// into the deduction box, replacing anything typed. Substring(5) throws on shorter text.
        /// </summary>
        private void cbDeducaoIss_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            this.txtIssDeducao.EditValue = this.cbDeducaoIss.Text.Substring(5);
        }

        /// <summary>
        /// ISS groups appear only when an ISS type other than zero is selected.
        /// </summary>
        private void cbTipoIss_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            this.gbIss.Visibility = this.gbIssRetido.Visibility = Visibility.Collapsed;
            if (this.cbTipoIss.getIntValue().isNotZero())
            {
                this.gbIss.Visibility = this.gbIssRetido.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The retained-tax group can be edited only while the retained checkbox is ticked.
        /// Unticking it also zeroes the retained amounts, so they are not saved with a non-retained
        /// operation.
        /// </summary>
        private void chkIssRetido_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (this.chkIssRetido.IsChecked.Value)
                this.lgIssRetido.IsEnabled = true;
            else
            {
                this.lgIssRetido.IsEnabled = false;
                this.clearIssRetido();
            }
        }

        /// <summary>
        /// Zeroes all seven retained-tax editors (PIS, COFINS, INSS, IR, CSLL, CPP and other).
        /// </summary>
        private void clearIssRetido()
        {
            this.txtIssPis.EditValue = this.txtIssCofins.EditValue = this.txtIssInss.EditValue = this.txtIssIr.EditValue = this.txtIssCsll.EditValue = this.txtIssCpp.EditValue = this.txtIssOutras.EditValue = 0.00M;
        }

        /// <summary>
        /// With automatic ISS rate calculation the manual rate box is disabled. The rate is reset
        /// to zero whenever the option is switched either way.
        /// </summary>
        private void chkCalculoAutomaticoIssPerc_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            this.txtIssPerc.IsEnabled = !this.chkCalculoAutomaticoIssPerc.IsChecked.Value;
            this.txtIssPerc.EditValue = 0;
        }
        #endregion

        #region Barras Ferramentas
        /// <summary>
        /// Saves and keeps the window open, so another operation can be entered or the same one
        /// edited further. Errors are shown in the status bar.
        /// </summary>
        private void biSalvarContinue_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                this.saveForm();
            }
            catch (Exception err)
            {
                this.bStatus.Content = err.getExceptionMessage();
            }
        }

        /// <summary>
        /// Close is reached only when saveForm returns without throwing. If saving fails, the
        /// window stays open with the error message.
        /// </summary>
        private void biSalvar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                this.saveForm();
                this.Close();
            }
            catch (Exception err)
            {
                this.bStatus.Content = err.getExceptionMessage();
            }
        }

        private void biNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.clearForm();
        }

        /// <summary>
        /// Replaces the current operation with the one returned by colarClasseImpostoOperacao.
        /// clearUFs must run before fillForm, because fillForm only ticks states and would
        /// otherwise leave the previous operation's boxes ticked.
        /// </summary>
        private void biColarOperacao_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                this.classeImpostoOperacao = ClasseImpostoOperacaoBLL.colarClasseImpostoOperacao(this.classeImposto, this.classeImpostoOperacao);
                this.clearUFs();
                this.fillForm();

                this.bStatus.Content = "Colado com sucesso!";
            }
            catch (Exception err)
            {
                this.bStatus.Content = err.getExceptionMessage();
            }
        }
        #endregion

        /// <summary>
        /// When the ST base type is zero, the field under this label holds a table price, so its
        /// label changes; any other base type shows it as MVA ST.
        /// </summary>
        private void cbTipoBaseICMSST_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (this.cbTipoBaseICMSST.getIntValue().Equals(0))
                this.llyMvaSt.Label = "Preço tabela";
            else
                this.llyMvaSt.Label = "MVA ST";
        }

        /// <summary>
        /// A parameterless delegate that wraps TextEdit.SelectAll for Dispatcher.BeginInvoke, which
        /// takes a Delegate instance rather than a method group.
        /// </summary>
        private delegate void SimpleDelegate();
    }
}
