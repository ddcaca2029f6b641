/*
 * Edits the list of documents referenced by a movement (Movimento), in a form whose visible panel
 * follows the chosen document type. The constructor keeps a copy of the movement's referenced
 * documents, resets the form and binds the grid to the active ones. OK builds a document through
 * MovimentoDocumentoReferenciadoBLL and hands it to MovimentoBLL. Delete on the grid removes the
 * selected document, a double-click loads one back into the form, and Importar opens a separate
 * import dialog. The grid is rebound after each change, Salvar closes keeping the changes, and
 * Voltar first puts the opening copy back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Util;
using Util.Extensions;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using BLL;
using Entity;
using Util.Enumerators;
using DevExpress.Xpf.Ribbon;

namespace MibeVio.Comercial.SaidaUIs
{
    /// <summary>
    /// Lógica interna para SaidaUIDocReferenciado.xaml
    /// </summary>
    public partial class SaidaUIDocReferenciado : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        /// <summary>
        /// The movement being edited; every add, remove, import and edit works on it directly.
        /// </summary>
        public Movimento selObj;

        List<MovimentoDocumentoReferenciado> referenciados = new List<MovimentoDocumentoReferenciado>();

        public SaidaUIDocReferenciado(Movimento obj)
        {
            // Runs before InitializeComponent, so if it throws the window is never built and the
            // exception reaches the caller.
            MovimentoBLL.isValidOperacoesBridge(obj, false);

            InitializeComponent();
            cbTipo.Items.AddRange(Util.Enum<MovimentoDocumentoReferenciado.TIPO_MODELO_REFERENCIADO>.toItemCombobox.ToArray());
            cbUF.Items.AddRange(Util.Enum<UF>.toItemCombobox.ToArray());

            selObj = obj;

            // ToList makes a new list holding the documents present at opening, kept apart from
            // the movement's own list so btnVoltar_Click can restore it.
            referenciados = obj.DocumentosReferenciados.ToList();

            clearForm();
            fillListDocumentos();
            txtChaveNFe.focusAndSelectAll();
            // A movement already effected (Efetivado) can't import or save.
            btnImportar.IsEnabled = obj.Efetivado == false;
            btnSalvar.IsEnabled = obj.Efetivado == false;
        }

        private void fillListDocumentos()
        {
            // The grid shows DocumentosReferenciadosOnlyAtivos, not the full list that
            // callEditDocumento searches.
            gridDocumentos.ItemsSource = selObj.DocumentosReferenciadosOnlyAtivos;
            gridDocumentos.RefreshData();
        }

        private void clearForm()
        {
            hideControls();

            // The key panel is shown by hand to match the default type, model 55, the same panel
            // cbTipo_SelectedIndexChanged shows for it.
            llyChaveNFe.Visibility = Visibility.Visible;
            cbTipo.selectIndexFromIntValue((int)MovimentoDocumentoReferenciado.TIPO_MODELO_REFERENCIADO.NF_MODELO_55);
            txtChaveNFe.EditValue = string.Empty;
            txtCNPJ.EditValue = string.Empty;
            txtInscricao.EditValue = string.Empty;
            txtAnoMes.EditValue = string.Empty;
            // UF defaults to the state code of the logged-in branch's city.
            cbUF.selectIndexFromIntValue(Login.get.Filial.Cidades.Cod_UF);
            txtModelo.EditValue = string.Empty;
            txtModeloCupomFiscal.EditValue = string.Empty;
            txtSerie.EditValue = string.Empty;
            txtNumDocFiscal.EditValue = string.Empty;
            txtFunrural.EditValue = string.Empty;
            txtNumSeqECF.EditValue = string.Empty;
            txtCOO.EditValue = string.Empty;
        }

        private void hideControls()
        {
            llyCupomFiscal.Visibility = Visibility.Collapsed;
            llyInfoNotas.Visibility = Visibility.Collapsed;
            llyChaveNFe.Visibility = Visibility.Collapsed;
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            // Closes without touching the list, so the changes already made on selObj stay.
            this.Close();
        }

        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Puts back the list copied at opening, discarding list changes made in this
                // window.
                selObj.DocumentosReferenciados = referenciados;

                this.Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnImportar_Click(object sender, RoutedEventArgs e)
        {
            callImportar();
        }

        private void callImportar()
        {
            try
            {
                // Import works on selObj directly; the grid is rebound after the modal dialog
                // closes so imported documents show.
                var ui = new SaidaUIImportarDocReferenciado(selObj);
                ui.ShowDialog();

                fillListDocumentos();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            addDocumentoReferenciado();
        }

        private void addDocumentoReferenciado()
        {
            try
            {
                // Cleared first so an earlier error doesn't stay beside a successful add.
                bStatus.Content = string.Empty;

                // Cupom fiscal (ECF) has its own model box, and every other type reads txtModelo;
                // either value is uppercased.
                string modelo = cbTipo.getIntValue().Equals((int)MovimentoDocumentoReferenciado.TIPO_MODELO_REFERENCIADO.CUPOM_FISCAL_PROPRIO_ECF) ? txtModeloCupomFiscal.DisplayText.ToUpper() : txtModelo.DisplayText.ToUpper();

                // All fields are passed whatever the type, including those of hidden panels.
                MovimentoDocumentoReferenciado doc =
                    MovimentoDocumentoReferenciadoBLL.createDocumentoReferenciado(cbTipo.getIntValue(), txtChaveNFe.DisplayText, cbUF.getIntValue(),
                        txtAnoMes.DisplayText, txtCNPJ.DisplayText, txtInscricao.DisplayText, modelo, txtSerie.getIntValue(),
                        txtNumDocFiscal.getIntValue(), txtFunrural.getDecimalValue(), txtNumSeqECF.getIntValue(), txtCOO.getIntValue());


                MovimentoBLL.addDocumentoReferenciado(selObj, doc);

                // Reset only after a successful add; on failure the typed values stay for
                // correction.
                clearForm();
                fillListDocumentos();

                cbTipo.Focus();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
                cbTipo.Focus();
            }
        }

        private void callRemoveDocumento()
        {
            try
            {
                // Any exception from reading the selected id or from the removal ends in the
                // status bar and leaves the grid unrefreshed.
                MovimentoBLL.removeDocumentoReferenciado(selObj, gridDocumentos.getIdeFromSelectedItemAndValidateRow("Ide"));

                fillListDocumentos();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void GridDocumentos_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes at once, with no confirmation.
            if (e.Key.Equals(Key.Delete))
                callRemoveDocumento();
        }

        private void TableDocumentos_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            callEditDocumento();
        }

        private void callEditDocumento()
        {
            try
            {

                // Searches the full list, not only the active ones; with no match it falls back to
                // a new, blank document, which is loaded only if its Ide passes isNotEmpty.
                MovimentoDocumentoReferenciado documento = selObj.DocumentosReferenciados.FirstOrDefault((i) => i.Ide.Equals(gridDocumentos.getIdeFromSelectedItemAndValidateRow("Ide"))) ?? new MovimentoDocumentoReferenciado();

                if (documento.Ide.isNotEmpty())
                    callFillDocumento(documento);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Only fills the form; the stored document itself is not changed here.
        /// </summary>
        private void callFillDocumento(MovimentoDocumentoReferenciado documento)
        {
            cbTipo.selectIndexFromIntValue(documento.Tipo);

            txtChaveNFe.EditValue = documento.ChaveAcesso;
            txtCNPJ.EditValue = documento.CNPJ;
            txtInscricao.EditValue = documento.Inscricao;
            txtAnoMes.EditValue = documento.AnoMes;
            // UF is stored as text; Enum.Parse turns it into the UF member, whose int value
            // selects the combo item. Text that is neither a UF name nor a number throws after the
            // earlier fields are already filled, and callEditDocumento shows the message.
            cbUF.selectIndexFromIntValue((int)(UF)Enum.Parse(typeof(UF), documento.UF));
            txtModelo.EditValue = documento.Modelo;
            // Both model boxes get the value so it is there whichever panel the type shows.
            txtModeloCupomFiscal.EditValue = documento.Modelo;
            txtSerie.EditValue = documento.Serie;
            txtNumDocFiscal.EditValue = documento.Numero;
            txtFunrural.EditValue = documento.FunRural;
            txtNumSeqECF.EditValue = documento.OrdemECF;
            txtCOO.EditValue = documento.COO;
        }

        private void TxtCNPJ_LostFocus(object sender, RoutedEventArgs e)
        {
            // On leaving the box the digits are counted: 14 get the CNPJ mask and 11 the CPF mask,
            // e.g. 12345678000195 displays as 12.345.678/0001-95. Any other count keeps the empty
            // mask set in TxtCNPJ_GotFocus.
            txtCNPJ.MaskType = MaskType.Simple;
            txtCNPJ.MaskUseAsDisplayFormat = true;

            if (txtCNPJ.DisplayText.filterNumbers().Length.Equals(14))
                txtCNPJ.Mask = "##.###.###/####-##";
            else if (txtCNPJ.DisplayText.filterNumbers().Length.Equals(11))
                txtCNPJ.Mask = "###.###.###-##";
        }

        private void TxtCNPJ_GotFocus(object sender, RoutedEventArgs e)
        {
            // The mask is removed while editing so any length can be typed.
            txtCNPJ.MaskType = MaskType.None;
            txtCNPJ.MaskUseAsDisplayFormat = false;
            txtCNPJ.Mask = string.Empty;
        }

        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // Types not tested below leave every panel hidden.
            hideControls();

            if (cbTipo.getIntValue().Equals((int)MovimentoDocumentoReferenciado.TIPO_MODELO_REFERENCIADO.NF_MODELO_55) ||
                cbTipo.getIntValue().Equals((int)MovimentoDocumentoReferenciado.TIPO_MODELO_REFERENCIADO.CT_MODELO_57_OU_SIMILAR))
                llyChaveNFe.Visibility = Visibility.Visible;

            else if (cbTipo.getIntValue().Equals((int)MovimentoDocumentoReferenciado.TIPO_MODELO_REFERENCIADO.NF_PRODUTOR_MODELO_1_OU_1A) ||
                     cbTipo.getIntValue().Equals((int)MovimentoDocumentoReferenciado.TIPO_MODELO_REFERENCIADO.CT_MODELO_3_PAPEL))
                llyInfoNotas.Visibility = Visibility.Visible;

            else if (cbTipo.getIntValue().Equals((int)MovimentoDocumentoReferenciado.TIPO_MODELO_REFERENCIADO.CUPOM_FISCAL_PROPRIO_ECF))
                llyCupomFiscal.Visibility = Visibility.Visible;
        }
    }
}
