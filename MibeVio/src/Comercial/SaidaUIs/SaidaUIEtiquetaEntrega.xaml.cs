/*
 * Prints labels for a list of movements. The window loads the label models of type Pecas into a
 * combo box. The print button or F3 passes the movements, the label count, the blank-label count
 * and the chosen model to EtiquetaBLL. Printing errors are shown in the status bar instead of
 * being raised.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BLL;
using Entity;

using Util;
using Util.Extensions;

namespace MibeVio.Comercial.SaidaUIs
{
   public partial class SaidaUIEtiquetaEntrega : DevExpress.Xpf.Core.ThemedWindow
   {
      #region Propriedades

      List<EtiquetaReport> selEtiquetas = new List<EtiquetaReport>();
      List<Movimento> selObject;

      #endregion Propriedades

      #region Construtores

      public SaidaUIEtiquetaEntrega(List<Movimento>  obj, Window owner)
      {
         initializeWindow(obj, owner);
      }

      #endregion

      #region Métodos

      private void initializeWindow(List<Movimento>  obj, Window owner)
      {
         App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.AMBOS);
         Owner = owner;
         InitializeComponent();

         selObject = obj;

         // Only Pecas-type models are offered. The same list instance is kept in selEtiquetas and
         // bound as the combo's source.
         selEtiquetas = EtiquetaReportBLL.listByTipo(EtiquetaReport.TIPO.Pecas);
         cbModelo.ItemsSource = selEtiquetas;
      }

      #endregion Métodos

      #region Eventos

      private void callImpressao()
      {
         try
         {
            // The combo's SelectedItem is cast straight to EtiquetaReport, so with no model chosen
            // a null model is passed on.
            EtiquetaBLL.printEtiquetaMovimentos(selObject, txtQtde_Etiqueta.getIntValue(), txtEtiquetas_Branco.getIntValue(), (EtiquetaReport)cbModelo.SelectedItem);
         }
         catch (Exception _erro)
         {
            bStatus.Content = _erro.getExceptionMessage();
         }
      }

      private void btnImprimir_Click(object sender, RoutedEventArgs e)
      {
         callImpressao();
      }

      /// <summary>
      /// F3 is a keyboard shortcut that does the same as the print button.
      /// </summary>
      private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
      {
         if (e.Key.Equals(Key.F3))
            callImpressao();
      }

      #endregion Eventos
   }
}
