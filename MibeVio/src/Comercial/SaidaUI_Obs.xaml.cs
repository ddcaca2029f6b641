/*
 * Edits the observation text of a Movimento in a small window. The constructor first runs
 * MovimentoBLL.isValidOperacoesBridge, then loads the current text and disables saving for
 * movements that cannot be edited. Saving rechecks editability, writes the text to selObj and
 * closes the window.
 */
using DevExpress.Xpf.Editors;
using Entity;
using System;
using System.Data.Entity;
using System.Windows.Controls.Primitives;
using System.Windows;
using Util.Exceptions;

namespace MibeVio.Comercial
{
    /// <summary>
    /// Interaction logic for SaidaUI_Obs.xaml
    /// </summary>
    public partial class SaidaUI_Obs
    {
        #region Public properties
        public Movimento selObj;
        #endregion

        #region Constructors
        public SaidaUI_Obs(Entity.Movimento o)
        {
            BLL.MovimentoBLL.isValidOperacoesBridge(o, false);
            
            InitializeComponent();
            selObj = o;

            txtObs.Text = selObj.Observacao;
            txtObs.Focus();

            btnSalvar.IsEnabled = !o.isNotEditable;
        }
        #endregion
        #region validForm
        void validForm()
        {
            if (selObj.isNotEditable)
                throw new ExceptionFP("Movimento já efetivado.");
        }
        #endregion
        #region ButtonClick
        void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                validForm();

                // Only the in-memory object changes here; nothing is saved in this window. Errors
                // show in the status bar and leave the window open.
                selObj.Observacao = txtObs.Text;

                this.Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }
        void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
