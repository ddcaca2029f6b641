/*
 * Supports the client form's city lookup, photo checks and record-sheet printing, sharing the
 * form's selCidade, selectedObject and status bar bStatus. The city handler resolves selCidade
 * from the text fields and writes its UF back. The photo handler validates each new image and
 * rejects it on failure. Print validates selectedObject before opening the report dialog, and
 * every error message goes to bStatus.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using DevExpress.Xpf.Editors;
using BLL;
using Entity;
using MibeVio.CRM.RelatoriosUIs.FichaUIs;

namespace MibeVio.CRM
{
    public partial class ClienteUI
    {
        private void txtCidadeCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = "";
            // When the UF plus city lookup gives an Ide that is empty, a lookup by city name alone
            // is tried instead.
            selCidade = CidadesBLL.get(txtUF.DisplayText, txtCidade.DisplayText);
            if (Util.Extensions.GuidExtension.isEmpty(selCidade.Ide))
                selCidade = CidadesBLL.get(txtCidade.DisplayText);
            // The UF field takes the resolved city's UF, so a match by name alone replaces
            // whatever UF was typed.
            txtUF.EditValue = selCidade.UF;
        }
        private void searchCidadeCliente_Click(object sender, RoutedEventArgs e)
        {
            callCidadeClienteSearch(txtCidade.DisplayText);
        }
        private void fillCidade()
        {
            this.txtCidade.EditValue = selCidade.Cidade;
            this.txtUF.EditValue = selCidade.UF;
        }
        #region Produto Events

        private void imgProduto_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            try
            {
                var imgBytes = e.NewValue as byte[];
                var imgSource = e.NewValue as System.Windows.Media.Imaging.BitmapImage;
                // A value that is neither a byte array nor a BitmapImage, such as a cleared photo,
                // passes without validation.
                if (imgSource == null && imgBytes == null)
                    return;
                // A byte array is checked in preference to a BitmapImage.
                if (imgBytes != null)
                    FotoBLL.validImage(imgBytes);
                else
                    FotoBLL.validImage(imgSource);
            }
            catch (Exception ex)
            {
                // Cancelling the change keeps the previous photo in the editor.
                e.IsCancel = true;
                e.Handled = true;
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion


        #region Ficha

        private void biImprimir_Click(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            printFicha();
        }
        private void printFicha()
        {
            try
            {
                // Any failed check throws, so the ficha dialog does not open.
                Cli_ForBLL.isValidPrintFicha(this.selectedObject);
                // The report takes a list of person Ides; only the selected client's is passed.
                FichaParameter ficha = new FichaParameter { ListIdesPessoas = new List<Guid> { selectedObject.Ide } };
                new FichaUIResult(ficha).ShowDialog();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion
    }
}
