/*
 * A window where the user types a SQL command and runs it with AtualizaBancoBLL.runCommandDB on
 * the UI thread. A status label shows progress and ExceptionFP messages, and other exceptions
 * appear in a message box.
 */
using BLL;
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Windows;
using Util.Exceptions;

namespace UtilitarioBD
{
    public partial class UtilUI : DXWindow
    {
        public UtilUI()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raises ExceptionFP for empty text; the click handler shows that kind of exception in the
        /// status label.
        /// </summary>
        private void validFrom()
        {
            if (string.IsNullOrEmpty(txtComando.Text))
                throw new ExceptionFP("Informe o comando");
        }

        private void btnExecutar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = "Aguarde executando comando...";
                // Lets the waiting message paint before the blocking database call holds the UI
                // thread.
                App.DoEvents();
                AtualizaBancoBLL.runCommandDB(txtComando.Text);
                bStatus.Content = "Processo finalizado";
            }
            catch (ExceptionFP f)
            {
                bStatus.Content = f.getExceptionMessage();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.getExceptionMessage());
            }
        }
    }
}
