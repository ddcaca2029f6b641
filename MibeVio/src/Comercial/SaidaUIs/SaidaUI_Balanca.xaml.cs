/*
 * Lets the user pick a fractionable product by code and confirm a weight for it, pre-filled from a
 * serial scale reading taken when the window opens. The caller reads selProduto and dcmPeso after
 * the window closes. A confirmed product has a non-empty Codigo, while cancel, Escape or a failed
 * confirmation leave selProduto as an empty Produto. Enter and the Confirm button share one
 * confirmation path, which validates the fields, looks the product up and only then closes.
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
using System.Windows.Threading;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Grid;
using BLL.Toledo;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class SaidaUI_Balanca : DXWindow, IDisposable
    {
        public void Dispose()
        {
        }
        /// <summary>
        /// Weight read from the scale once, in the constructor; replaced by the validated value
        /// of txtPeso when confirmation succeeds.
        /// </summary>
        public decimal dcmPeso = 0;
        /// <summary>
        /// Starts empty and is reset to an empty Produto on every failed confirmation, so a stale
        /// lookup never survives a rejected attempt.
        /// </summary>
        public Produto selProduto = new Produto();
        public SaidaUI_Balanca()
        {
            InitializeComponent();
            this.dcmPeso = BLL.Toledo.ToledoP05.getPeso(Impressoras.balancaPorta, Impressoras.balancaBaundRate, Impressoras.balancaDataBits, Impressoras.balancaParidade);
            this.txtPeso.EditValue = this.dcmPeso;
            this.txtCodigo.Focus();

            // Registers for every TextEdit, not only this window's, so any such editor selects its
            // whole text on focus; the selection is queued through the dispatcher so it runs after
            // the focus handling completes.
            EventManager.RegisterClassHandler(typeof(TextEdit), TextEdit.GotFocusEvent, new RoutedEventHandler((s, e) =>
            {
                TextEdit te = (TextEdit)s;
                te.Dispatcher.BeginInvoke(new SimpleDelegate(te.SelectAll));
            }));
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            this.confirmForm();
        }
        private void confirmForm()
        {
            try
            {
                // Order matters: field checks run before the database lookup, and the weight is
                // parsed only after both product checks pass, so dcmPeso keeps the scale reading
                // if any step throws.
                this.validForm();
                this.selProduto = BLL.ProdutoBLL.getAllCodigoForMovimento(this.txtCodigo.Text);
                if (String.IsNullOrEmpty(this.selProduto.Codigo)) throw new ExceptionFP("Produto não encontrado");
                if (!this.selProduto.Fracionado) throw new ExceptionFP("Produto não possui fracionamento");
                this.dcmPeso = decimal.Parse(this.txtPeso.DisplayText);
                this.Close();
            }
            catch (Util.Exceptions.ExceptionFP f)
            {
                this.selProduto = new Produto();
                this.bStatus.Content = f.getExceptionMessage();
                this.txtCodigo.Focus();
            }
            catch (Exception ex)
            {
                this.selProduto = new Produto();
                MessageBox.Show(ex.getExceptionMessage());
                this.txtCodigo.Focus();
            }
        }
        private void validForm()
        {
            if (String.IsNullOrEmpty(this.txtPeso.DisplayText)) throw new ExceptionFP("Peso em branco");
            if (String.IsNullOrEmpty(this.txtCodigo.Text)) throw new ExceptionFP("Código do produto em branco");
            decimal dcm = 0;
            if (!decimal.TryParse(this.txtPeso.DisplayText, out dcm)) throw new ExceptionFP("Erro ao capturar o peso: formato incorreto");
            if (App.getDecimalTextBox(this.txtPeso.DisplayText) <= 0) throw new ExceptionFP("Peso deve ser maior que zero");
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                this.confirmForm();
            else if (e.Key == Key.Escape)
                this.Close();
        }

        private delegate void SimpleDelegate();
    }
}
