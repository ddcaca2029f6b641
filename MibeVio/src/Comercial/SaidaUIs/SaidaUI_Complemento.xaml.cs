/*
 * Edits a free-text complement of up to 500 characters, starting from the value passed to the
 * constructor. strComplemento is overwritten only when confirmation passes the length check, so
 * closing with Back or Escape returns the original text to the caller. A failed check shows its
 * message in the status bar and keeps the window open.
 */
using DevExpress.Xpf.Core;
using System;
using System.Windows;
using System.Data.SqlClient;
using Util.Exceptions;
using Entity;
using BLL;
using System.Windows.Controls;
using Util;
using System.Windows.Input;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class SaidaUI_Complemento : ThemedWindow, IDisposable
    {
        #region "[METODOS AUXILIARES]"

        public void Dispose()
        {
        }
        #endregion
        #region "[OBJETOS PÚBLICOS]"

        public String strComplemento { get; set; }

        #endregion

        public SaidaUI_Complemento(String complemento)
        {
            this.InitializeComponent();
            this.strComplemento = complemento;
            this.txtComplemento.Text = strComplemento;
            this.txtComplemento.Focus();
        }

        #region "[METODOS INTERFACE]"
        private void validForm()
        {
            // Uses a plain Exception, which confirmForm catches like any other error and shows in
            // the status bar.
            if (this.txtComplemento.Text.Length > 500) throw new Exception("Complemento não pode ser superior a 500 caracteres");
        }

        #endregion

        #region "[CONFIRMAÇÃO]"

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
            => this.confirmForm();

        private void confirmForm()
        {
            try
            {
                this.validForm();
                this.strComplemento = this.txtComplemento.Text;
                this.Close();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        => this.Close();

        private void txtComplemento_KeyUp(object sender, KeyEventArgs e)
        {
            // Refreshed on key release only, so the counter reflects the text length as of the
            // last key, e.g. "12/500".
            this.lblCount.Content = this.txtComplemento.Text.Length.ToString() + "/500";
        }

        private void ThemedWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                this.confirmForm();
            else if (e.Key.Equals(Key.Escape))
                this.Close();
        }
    }
}
