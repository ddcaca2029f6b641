/*
 * Dialog that turns a quantity into a quantity by dimensions for one product. The key-up handler
 * multiplies quantity, width and height, plus depth for L_A_P products, into QtdeCalculada and
 * shows it. Enter moves focus to a later spin editor and, when there is none, confirms. OK and F2
 * also confirm. Confirming copies the three dimensions into public fields and sets DialogResult to
 * true, so after ShowDialog returns true the caller reads QtdeCalculada and the dimension fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Entity;
using Util;
using Util.Extensions;

namespace MibeVio.Comercial.SaidaUIs
{
   public partial class SaidaUIInformarDimensoes : DevExpress.Xpf.Core.ThemedWindow
   {
      #region Atributos

      /// <summary>
      /// Cast from the product's VendaPorDimensao value. Only L_A_P changes the behaviour here, by
      /// adding depth to the product.
      /// </summary>
      private Produto.VENDA_POR_DIMENSAO tipoCalculo;
      private Produto selProduto = new Produto();
      private decimal qtdeInicial = 0;
      /// <summary>
      /// Public results that the caller reads once the dialog has closed. They stay 0 until they
      /// are computed or confirmed.
      /// </summary>
      public decimal QtdeCalculada = 0;
      public decimal dimensaoLargura = 0;
      public decimal dimensaoAltura = 0;
      public decimal dimensaoProfundidade = 0;

      #endregion Atributos

      #region Métodos

      #region Construtoras

      public SaidaUIInformarDimensoes(Produto produto, decimal qtde)
      {
         DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Login.get.User.getTheme());
         InitializeComponent();
         selProduto = produto;
         qtdeInicial = qtde;
         tipoCalculo = (Produto.VENDA_POR_DIMENSAO)produto.VendaPorDimensao;

         // The depth group is shown only for L_A_P products. When it is collapsed its editor is
         // not visible, so Enter navigation skips it.
         grbProfundidade.Visibility = produto.VendaPorDimensao.Equals(Entity.Produto.VENDA_POR_DIMENSAO.L_A_P.toInt()) == true ?
            Visibility.Visible : Visibility.Collapsed;

         fillForm();
         txtQtde.focusAndSelectAll();
      }

      #endregion Construtoras

      #region Form - Details

      private void fillForm()
      {
         // Both quantity editors use the product's quantity mask, so the typed and computed values
         // are formatted alike.
         txtQtde.Mask = selProduto.getMaskQtde;
         txtQtdeCalculada.Mask = selProduto.getMaskQtde;

         txtQtde.EditValue = qtdeInicial;
      }

      #endregion Form - Details

      private void callCalcular()
      {
         // For example, quantity 2, width 1.5 and height 0.8 give 2.4. For an L_A_P product with
         // depth 0.5 the result becomes 1.2.
         QtdeCalculada = txtQtde.getDecimalValue() * txtLargura.getDecimalValue() * txtAltura.getDecimalValue();
         if (tipoCalculo.Equals(Produto.VENDA_POR_DIMENSAO.L_A_P))
            QtdeCalculada *= txtProfundidade.getDecimalValue();

         txtQtdeCalculada.EditValue = QtdeCalculada;
      }

      private void mudaFocoValores(object sender, KeyEventArgs e)
      {
         if (e.Key.Equals(Key.Return))
         {
            // Only LayoutGroups placed directly in layEdit are walked, and only LayoutItems placed
            // directly inside them, so editors nested deeper are never reached.
            foreach (UIElement item in layEdit.Children)
            {
               if (item.GetType() != typeof(DevExpress.Xpf.LayoutControl.LayoutGroup))
                  continue;
               DevExpress.Xpf.LayoutControl.LayoutGroup layout = (DevExpress.Xpf.LayoutControl.LayoutGroup)item;
               foreach (UIElement lay in layout.Children)
               {
                  if (lay.GetType() != typeof(DevExpress.Xpf.LayoutControl.LayoutItem))
                     continue;

                  DevExpress.Xpf.LayoutControl.LayoutItem layItem = (DevExpress.Xpf.LayoutControl.LayoutItem)lay;

                  if (layItem.Content.GetType() == typeof(DevExpress.Xpf.Editors.SpinEdit))
                  {
                     DevExpress.Xpf.Editors.SpinEdit spinEdit = (DevExpress.Xpf.Editors.SpinEdit)layItem.Content;

                     // Focus goes to the first editor in child order whose TabIndex is greater
                     // than the sender's, which is not always the next TabIndex. The cast requires
                     // the sender to be a SpinEdit; otherwise it throws, and the caller's catch
                     // reports that.
                     if (sender != spinEdit && spinEdit.IsVisible && spinEdit.IsEnabled && spinEdit.TabIndex > ((DevExpress.Xpf.Editors.SpinEdit)sender).TabIndex)
                     {
                        spinEdit.focusAndSelectAll();
                        return;
                     }
                  }
               }
            }
            // No later editor qualified, so Enter on the last field confirms the dialog.
            confirmForm();
         }
      }

      /// <summary>
      /// Nothing is recalculated here, so QtdeCalculada keeps the result of the last key-up
      /// calculation.
      /// </summary>
      private void confirmForm()
      {
         dimensaoLargura = txtLargura.getDecimalValue();
         dimensaoAltura = txtAltura.getDecimalValue();
         dimensaoProfundidade = txtProfundidade.getDecimalValue();
         // In WPF, setting DialogResult on a window shown with ShowDialog closes it and makes
         // ShowDialog return true.
         DialogResult = true;
      }

      #region Eventos

      private void btnOK_Click(object sender, RoutedEventArgs e)
      {
         try
         {
            confirmForm();
         }
         catch (Exception _erro)
         {
            bStatus.Content = _erro.getExceptionMessage();
         }
      }

      private void btnCancelar_Click(object sender, System.Windows.RoutedEventArgs e)
      {
         this.Close();
      }

      #endregion Eventos

      #region TextEditors

      private void TxtQtde_KeyUp(object sender, KeyEventArgs e)
      {
         try
         {
            // While the quantity has a validation error the recalculation is skipped, but Enter
            // navigation still runs.
            if (!txtQtde.HasValidationError)
               callCalcular();

            mudaFocoValores(sender, e);
         }
         catch (Exception _erro)
         {
            bStatus.Content = _erro.getExceptionMessage();
         }
      }
      #endregion TextEditors

      #region Eventos de janela

      private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
      {
         try
         {
            // F2 confirms with the values as typed, the same as OK.
            if (e.Key.Equals(Key.F2))
               confirmForm();
         }
         catch (Exception _erro)
         {
            bStatus.Content = _erro.getExceptionMessage();
         }
      }

      #endregion Eventos de janela

      #endregion Métodos
   }
}
