/*
 * A small prompt that reads an OS code and loads the matching Movimento for the logged-in user's
 * branch through Movimento_OSBLL. On success the result is left in the public movimento field and
 * DialogResult is set to true. Before the field gets focus, the constructor runs the
 * NaoPermiteLerCodigoOS permission check. Enter confirms and Escape closes.
 */
using BLL;
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class SaidaUICodigoOS : ThemedWindow
    {
        public Entity.Movimento movimento = new Entity.Movimento();

        public SaidaUICodigoOS(Window owner)
        {
            InitializeComponent();
            BLL.CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteLerCodigoOS, BLL.Tipo.Ui);
            txtCodigo.EditValue = string.Empty;
            txtCodigo.Focus();
        }

        private void confirmForm()
        {
            try
            {
                Common.setSplashScreenState("Carregando movimento...");
                // The lookup is limited to the current user's filial, and movimento is replaced
                // only if the call returns without throwing.
                movimento = Movimento_OSBLL.getByCodigoOS(Login.get.Filial.Codigo, txtCodigo.getIntValue());
                // If the lookup throws, this line is skipped, so the window stays open and the
                // error is shown in a message box.
                DialogResult = true;
            }
            catch (Exception ex) { Common.hideSplashScreen(); System.Windows.MessageBox.Show(ex.getExceptionMessage()); }
            finally { Common.hideSplashScreen(); }
        }

        private void txtSeq_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                confirmForm();
            else if (e.Key.Equals(Key.Escape))
            {
                e.Handled = true;
                Close();
            }
        }
    }
}
