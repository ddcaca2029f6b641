/*
 * Dialog that converts a quantity of a product between its unit and its factor unit. The user
 * edits one of three inputs: quantity, factor or converted quantity. Its KeyUp handler zeroes the
 * other two inputs, copies a positive value into the matching "calculated" field and reruns the
 * conversion from the calculated fields. The product's Fator changes while the user types; the
 * value saved at construction is written back on Cancel or Escape, while OK or Enter keeps the new
 * factor. The result of the last conversion is left in qtdeConvertida.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using Entity;
using BLL;
using DAL;
using Util.Extensions;
using ConstantManager;
using DevExpress.Xpf.Core;
using WpfKb.Controls;

namespace MibeVio.Comercial.SaidaUIs
{
    /// <summary>
    /// Lógica interna para FatorConversaoUI.xaml
    /// </summary>
	public partial class FatorConversaoUI : DXWindow
    {
		private Produto selObject;
		private decimal qtdeInicial;
		/// <summary>
		/// Factor captured before any edit; Cancel and Escape write it back to the product.
		/// </summary>
		private decimal fatorInicial;
        /// <summary>
        /// Result of the last conversion; public so it can be read after the dialog closes.
        /// </summary>
        public decimal qtdeConvertida = 0;

        public FatorConversaoUI(Produto p,decimal qtde)
        {
            this.InitializeComponent();
            this.selObject = p;
            this.fatorInicial = p.Fator;
            this.qtdeInicial = qtde;
            this.fillForm();
            txtQtde.Focus();
        }

		private void fillForm()
		{
			try
			{
				// All quantity fields share the product's quantity mask; the factor fields are not
				// given this mask.
				this.txtQtde.Mask = this.txtQtdeCalculado.Mask = this.txtUnidadeConvertida.Mask = txtUnidadeConvertidaCalculado.Mask = txtQtdeVendaCalculado.Mask = selObject.getMaskQtde;
				this.txtQtde.EditValue = txtQtdeCalculado.EditValue = qtdeInicial;
				this.lblQtde.Content = lblQtdeConvertida.Content = selObject.Unidade.Unidade;
				// The factor and converted-quantity inputs are editable only when the product
				// allows editing its factor. These inputs start at zero, while their calculated
				// fields show the current factor.
				txtFator.IsEnabled = selObject.EditarFator;
				txtFator.EditValue = decimal.Zero;
				txtFatorCalculado.EditValue = selObject.Fator;
				
				txtUnidadeConvertida.IsEnabled = selObject.EditarFator;
				txtUnidadeConvertida.EditValue = decimal.Zero;
				txtUnidadeConvertidaCalculado.EditValue = selObject.Fator;
				lblFatorConversao.Content = selObject.Fator_Unidade.Unidade;
				converterUnidades();
			}
			catch (Exception ex)
			{
				this.bStatus.Content = ex.getExceptionMessage();
			}
		}

		private void converterUnidades()
		{
			try
			{
				// Reads the calculated field, not the input, so a zero keystroke in the input
				// leaves the last accepted quantity in use.
				decimal qtdeInicial = txtQtdeCalculado.getDecimalValue();
				this.qtdeConvertida = selObject.getQtdeConvertidaViaFator(qtdeInicial);
                txtUnidadeConvertidaCalculado.EditValue = selObject.getQtdeFator(qtdeInicial);
                txtQtdeVendaCalculado.EditValue = qtdeConvertida;
            }
            catch (Exception)
			{

				throw;
			}
		}

		private void converterUnidadesFator()
		{
			try
			{
				decimal qtdeInicial = txtQtdeCalculado.getDecimalValue();
				// The typed converted quantity becomes the target and the factor is solved from
				// it. converterUnidades then recomputes qtdeConvertida from that new factor.
				this.qtdeConvertida = txtUnidadeConvertidaCalculado.getDecimalValue();
                // Setting the factor on selObject changes the product before the user confirms.
                // Closing with Cancel or Escape restores the original factor.
                selObject.Fator = selObject.getFatorViaQtdeConvertida(qtdeInicial, qtdeConvertida);
                txtFatorCalculado.EditValue = selObject.Fator;
				converterUnidades();
			}
			catch (Exception)
			{

				throw;
			}
		}

		private void txtQtde_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				// Tab and Shift presses are ignored, so moving focus between fields does not zero
				// the other inputs.
				List<Key> noControlKeys = new List<Key>() { Key.Tab, Key.LeftShift, Key.RightShift, Key.F13, };

				if (!noControlKeys.Contains(e.Key)  && !txtQtdeCalculado.HasValidationError)
				{
					this.txtFator.EditValue = decimal.Zero;
					this.txtUnidadeConvertida.EditValue = decimal.Zero;

					// A zero or negative entry still clears the other inputs but leaves the
					// calculated values unchanged.
					if (txtQtde.getDecimalValue().isGreaterThanZero())
					{						
						txtQtdeCalculado.EditValue = txtQtde.getDecimalValue();
						converterUnidades();					
					}
				}
			}
			catch (Exception ex)
			{
				this.bStatus.Content = ex.getExceptionMessage();
			}
		}

		private void txtFator_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				List<Key> noControlKeys = new List<Key>() { Key.Tab, Key.LeftShift, Key.RightShift, Key.F13, };

				if (!noControlKeys.Contains(e.Key) && !txtFatorCalculado.HasValidationError)
				{
					this.txtQtde.EditValue = decimal.Zero;
					this.txtUnidadeConvertida.EditValue = decimal.Zero;

					if (txtFator.getDecimalValue().isGreaterThanZero())
					{
						txtFatorCalculado.EditValue = txtFator.getDecimalValue();
						// The typed factor is written to the product at once, before
						// converterUnidades reads it back through the product's methods.
						selObject.Fator = txtFatorCalculado.getDecimalValue();
						converterUnidades();
					}
				}
			}
			catch (Exception ex)
			{
				this.bStatus.Content = ex.getExceptionMessage();
			}
		}

		private void txtUnidadeConvertida_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				List<Key> noControlKeys = new List<Key>() { Key.Tab, Key.LeftShift, Key.RightShift, Key.F13, };

				if (!noControlKeys.Contains(e.Key) && !txtUnidadeConvertida.HasValidationError)
				{
					this.txtQtde.EditValue = decimal.Zero;
					this.txtFator.EditValue = decimal.Zero;

					if (txtUnidadeConvertida.getDecimalValue().isGreaterThanZero())
					{
						txtUnidadeConvertidaCalculado.EditValue = this.txtUnidadeConvertida.getDecimalValue();
						converterUnidadesFator();
					}
				}
			}
			catch (Exception ex)
			{
				this.bStatus.Content = ex.getExceptionMessage();
			}			
		}

		private void DXWindow_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.Key.Equals(Key.Escape))
				{
					selObject.Fator = fatorInicial;
					this.Close();
				}
			}
			catch (Exception ex)
			{
				this.bStatus.Content = ex.getExceptionMessage();
			}
		}

		private void btnCancelar_Click(object sender, RoutedEventArgs e)
		{			
			selObject.Fator = fatorInicial;
			this.Close();
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				this.confirmForm();
			}
			catch (Exception ex)
			{
				this.bStatus.Content = ex.getExceptionMessage();
			}
		}

		private void confirmForm()
		{
			try
			{
				// Setting DialogResult closes the dialog without restoring fatorInicial, so the
				// edited factor stays on the product.
				this.DialogResult = true;
			}
			catch (Exception)
			{

				throw;
			}
		}

		private void DXWindow_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter confirms the same way as the OK button.
			if (e.Key.Equals(Key.Return))
			{
				confirmForm();
			}
		}
	}
}
