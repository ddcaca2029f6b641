/*
 * Dialog that asks for a quantity for a Movimento_Produto and accepts it only when it is above
 * zero and strictly below the item's Qtde. On success it stores the value in the public Qtde field
 * and sets DialogResult true; errors appear in bStatus and the window stays open. F2 or Return in
 * the quantity box confirms and Escape closes.
 */
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Windows.Input;
using System.Windows;
using Util.Extensions;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class SaidaUIDesmembrarItem : ThemedWindow
    {
        #region Atributos

        private Movimento_Produto selObject;
        /// <summary>
        /// Read by the caller after DialogResult is true; stays 0 otherwise.
        /// </summary>
        public decimal Qtde = 0;

        #endregion Atributos

        public SaidaUIDesmembrarItem(Movimento_Produto obj)
        {
            initializeWindow(obj);
        }

        #region Construtor

        private void initializeWindow(Movimento_Produto obj)
        {
            InitializeComponent();
            selObject = obj;
            // Throws from the constructor when the item has no Ide, so the caller must handle the
            // exception before the window is ever shown.
            if (selObject.Ide.isEmpty()) throw new Util.Exceptions.ExceptionFP("Não foi possível identificar o item selecionado.");

            // The input mask comes from the item's product, so allowed decimals follow that
            // product.
            txtQtde.Mask = selObject.Produto.getMaskQtde;

            this.txtQtde.Focus();
        }

        #endregion Construtor

        #region Metodos

        private void callConfirmar()
        {
            try
            {
                if (txtQtde.getDecimalValue().isLessThanEqualToZero()) throw new Util.Exceptions.ExceptionFP("Informe a qtde.");
                // The quantity must be strictly smaller than the item's: with Qtde 5, entering 5
                // is rejected while 4 is accepted.
                if (txtQtde.getDecimalValue() >= selObject.Qtde) throw new Util.Exceptions.ExceptionFP("Qtde. deve ser menor que a qtde. do item");
                this.Qtde = txtQtde.getDecimalValue();
                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion Metodos

        #region Eventos

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            callConfirmar();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))
                callConfirmar();
            else if (e.Key.Equals(Key.Escape))
                this.Close();
        }

        private void TxtQtde_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callConfirmar();
        }

        #endregion Eventos
    }
}
