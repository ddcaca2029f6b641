/*
 * Shows the single partner record in editors and writes the edited values back on save. Saving
 * starts disabled and is enabled only after btnLiberar accepts the text typed in txtQuestion. Logo
 * images over the size limit are refused while editing, and text editors select their whole
 * content when focused.
 */
using DevExpress.Xpf.Bars;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace MibeVio.Configuracoes.PartnerUIs
{
    public partial class PartnerUI
    {
        private delegate void SimpleDelegate();

        public PartnerUI()
        {
            // The user and permission checks run before fillForm, and the access is logged before
            // the form is filled.
            App.valCurrentUserActive(Entity.Login.get.TipoSerial);
            InitializeComponent();
            BLL.CommonBLL.valPermissao(Entity.Tela.Partner, BLL.Tipo.Selecionar);
            BLL.LogBLL.save(BLL.Tipo.Selecionar, Entity.Tela.Partner.logAcessou(), Entity.Tela.Partner);

            fillForm();

            // A class handler applies to every TextEdit, not only this window's, and each new
            // PartnerUI registers one more.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit), TextBox.GotFocusEvent,
              new RoutedEventHandler((s, e) =>
              {
                  var txtBox = (DevExpress.Xpf.Editors.TextEdit)s;
                  // BeginInvoke queues SelectAll to run after the current focus event finishes,
                  // rather than inside it.
                  txtBox.Dispatcher.BeginInvoke(new SimpleDelegate(txtBox.SelectAll));
              }));
        }

        private void fillForm()
        {
            var obj = BLL.PartnerBLL.get();

            txtNome.EditValue = obj.Nome;
            txtCNPJ.EditValue = obj.CNPJ;
            txtTelefone.EditValue = obj.Fone1;
            txtEmail.EditValue = obj.Email;
            txtEndereco.EditValue = obj.Endereco;
            txtNum.EditValue = obj.Numero;
            txtComp.EditValue = obj.Complemento;
            txtBairro.EditValue = obj.Bairro;
            txtCidade.EditValue = obj.Cidade;
            txtCep.EditValue = obj.CEP;
            txtUF.EditValue = obj.UF;
            chkBloquearBoleto.IsChecked = obj.Bloquear_Boleto;

            // A null logo leaves the editor as it is instead of assigning null.
            if (obj.Logo != null)
                imgLogo.EditValue = obj.Logo;

            // Filling the form also locks saving again until it is unlocked.
            btnSalvar.IsEnabled = false;
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                // The record is read again and overwritten field by field with the editors'
                // displayed text.
                var obj = BLL.PartnerBLL.get();

                obj.Nome = txtNome.DisplayText;
                obj.CNPJ = txtCNPJ.DisplayText;
                obj.Fone1 = txtTelefone.DisplayText;
                obj.Email = txtEmail.DisplayText;
                obj.Endereco = txtEndereco.DisplayText;
                obj.Numero = txtNum.DisplayText;
                obj.Complemento = txtComp.DisplayText;
                obj.Bairro = txtBairro.DisplayText;
                obj.Cidade = txtCidade.DisplayText;
                obj.CEP = txtCep.DisplayText;
                obj.UF = txtUF.DisplayText;
                obj.Bloquear_Boleto = chkBloquearBoleto.IsChecked.Value;

                // An empty image editor clears the stored logo.
                if (imgLogo.HasImage)
                    obj.Logo = (byte[])imgLogo.EditValue;
                else
                    obj.Logo = null;

                BLL.PartnerBLL.save(obj);
                bStatus.Content = "Salvo com sucesso.";
            }
            catch (Exception ex)
            {
                // Any error, including from PartnerBLL.save, only shows in the status bar, and the
                // form stays open.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e) { Close(); }

        private void imgLogo_EditValueChanging(object sender, DevExpress.Xpf.Editors.EditValueChangingEventArgs e)
        {
            // The new value may arrive as raw bytes or as a BitmapImage; other types pass without
            // a size check.
            var bytes = e.NewValue as byte[];
            var image = e.NewValue as BitmapImage;

            if (image == null && bytes == null)
                return;

            // The limit is 250000 bytes of image data. A larger image is rejected before it
            // reaches the editor, so the stored logo never exceeds it.
            if ((bytes != null ? bytes.Length : image.StreamSource.Length) > 250000)
            {
                // Canceling keeps the previous image, so a 300000-byte file is refused while a
                // 250000-byte one is accepted.
                e.IsCancel = true;
                e.Handled = true;
                bStatus.Content = "Imagem muito grande. O tamanho máximo permitido é 250kb";
            }
        }

        private void btnLiberar_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            // The input is uppercased before comparing, so letter case is ignored; any other text
            // disables saving again.
            if (txtQuestion.DisplayText.ToUpper().Equals("<UNLOCK_PASSWORD>") || txtQuestion.DisplayText.ToUpper().Equals("<UNLOCK_PASSWORD_ALT>"))
            {
                btnSalvar.IsEnabled = true;
                bStatus.Content = "Liberado com sucesso.";
            }
            else
            {
                btnSalvar.IsEnabled = false;
                bStatus.Content = "Senha incorreta.";
            }
        }
    }
}
