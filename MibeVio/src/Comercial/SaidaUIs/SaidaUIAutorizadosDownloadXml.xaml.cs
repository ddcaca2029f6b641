/*
 * A dialog that lists and edits the CPF or CNPJ entries allowed to download XML for one Movimento.
 * Each value typed in the masked field is passed through clearCaracteresEspeciais and sent, with
 * the movimento, to MovimentoBLL for saving or deleting, after which the grid is reloaded from
 * MovimentoBLL. Errors are caught and shown in the status bar. The saveSucceeded flag links
 * saveForm to saveAndClose, which uses it to decide whether the window closes. Toolbar items and
 * the F2, F3 and F5 keys save and close, save and continue, or clear, while Delete in the grid
 * removes the selected row.
 */
using BLL;
using DevExpress.Xpf.Core;
using Entity;
using Util.Extensions;
using System;
using System.Windows.Input;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class SaidaUIAutorizadosDownloadXml : ThemedWindow
    {
        public Entity.Movimento selMovimento = new Entity.Movimento();
        private System.Collections.Generic.List<string> autorizadosDownload = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Set only by saveForm on success; saveAndClose resets it before each attempt so that a
        /// true value left by an earlier F3 save cannot close the window after a later failure.
        /// </summary>
        private bool saveSucceeded;

        public SaidaUIAutorizadosDownloadXml(Entity.Movimento movimento)
        {
            InitializeComponent();
            // Every later BLL call receives the value returned by deepClone, not the instance
            // passed in.
            selMovimento = Util.CustomClasses.Converter.deepClone(movimento);
            fillGridAutorizados();
            txtAutorizadoCnpj.Focus();
        }

        private void cbeAutorizadoTipoFisicaOuJuridica_SelectedIndexChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            txtAutorizadoCnpj.EditValue = string.Empty;
            // Value 1 selects CPF with an 11-digit mask, and any other value falls back to CNPJ
            // with a 14-digit mask; the field is cleared first so text typed under the old mask
            // does not remain.
            if (cbeAutorizadoTipoFisicaOuJuridica.getIntValue().Equals(1)) //fisica
            {
                lblAutorizadoCnpj.Label = "CPF";
                txtAutorizadoCnpj.Mask = "###.###.###-##";
            }
            else
            {
                lblAutorizadoCnpj.Label = "CNPJ";
                txtAutorizadoCnpj.Mask = "##.###.###/####-##";
            }
            txtAutorizadoCnpj.Focus();
        }

        private void fillGridAutorizados()
        {
            try
            {
                // The grid is bound to whatever the BLL returns, and its rows are read back as
                // strings by deleteAutorizado.
                gridAutorizados.ItemsSource = MovimentoBLL.fillGridAutorizadoDownloadXml(selMovimento);
                gridAutorizados.RefreshData();

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void saveForm()
        {
            try
            {
                // Stripping the mask here matches the treatment the delete path gives to grid
                // rows.
                string cnpj = txtAutorizadoCnpj.getStringValue().clearCaracteresEspeciais();

                MovimentoBLL.saveAutorizadoDownloadXml(cnpj, selMovimento);
                // The grid is reloaded only after a save succeeds; if the save throws, the grid
                // stays as it was and saveSucceeded stays false.
                fillGridAutorizados();

                bStatus.Content = "Gravado com sucesso!";
                saveSucceeded = true;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void deleteAutorizado()
        {
            try
            {
                // The selected row is the formatted CNPJ/CPF itself; the same stripping as on save
                // keeps formatted and raw values comparable.
                string cnpj = ((string)gridAutorizados.SelectedItem).clearCaracteresEspeciais();

                MovimentoBLL.deleteAutorizadoDownloadXml(cnpj, selMovimento);
                fillGridAutorizados();
                bStatus.Content = "Removido com sucesso!";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biSalvar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => saveAndClose();

        private void biSalvarContinue_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => saveForm();

        private void gridAutorizados_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Delete))
                    deleteAutorizado();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void clearForm()
        {
            txtAutorizadoCnpj.EditValue = string.Empty;
            // Resets the type selector to value 1, the CPF choice.
            cbeAutorizadoTipoFisicaOuJuridica.selectIndexFromIntValue(1);
            bStatus.Content = string.Empty;

            autorizadosDownload = new System.Collections.Generic.List<string>();

            txtAutorizadoCnpj.Focus();
        }

        /// <summary>
        /// The window closes with DialogResult true only when saveForm succeeds or nothing was
        /// typed; a typed entry that fails keeps it open with the error shown in the status bar.
        /// </summary>
        private void saveAndClose()
        {
            saveSucceeded = false;
            saveForm();
            // For example, if the field holds 123.456.789-00 and the save throws, the stripped
            // text is not empty, so the method returns and the window stays open; with an empty
            // field it closes even when saveForm failed.
            if (!saveSucceeded && txtAutorizadoCnpj.getStringValue().clearCaracteresEspeciais().isNotEmpty())
                return;
            DialogResult = true;
            Close();
        }

        private void biNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => clearForm();

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))
                saveAndClose();
            else if (e.Key.Equals(Key.F3))
                saveForm();
            else if (e.Key.Equals(Key.F5))
                clearForm();
        }
    }
}
