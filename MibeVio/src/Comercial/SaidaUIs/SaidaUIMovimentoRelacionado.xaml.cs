/*
 * Shows a list of related movements in a grid and lets the user narrow it by an exit operation, a
 * date range and a sequence number. The operation can be picked in OperacaoSearchUI, or its code
 * typed and resolved through OperacaoBLL. selOperacao holds the current operation, and
 * fillOperacao shows it in the code box and the name label. Filtering, from the search button or
 * Enter, hands the list given at construction and the criteria to MovimentoBaixaParcialBLL and
 * binds the result. Double-clicking a row opens that movement in SaidaUI. Errors appear in the
 * status bar.
 */
using BLL;
using Entity;
using Util;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;
using MibeVio.Configuracoes.OperacaoUIs;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MibeVio.Comercial.SaidaUIs
{
   public partial class SaidaUIMovimentoRelacionado : DevExpress.Xpf.Core.ThemedWindow
   {
      #region Atributos

      /// <summary>
      /// Set once at construction and never replaced. Each filter starts from this full list, and
      /// only the grid's ItemsSource changes.
      /// </summary>
      List<Movimento> selObject;
      /// <summary>
      /// Starts as an empty Operacao. It is reset to a new one whenever a lookup fails or the code
      /// box is empty or non-numeric.
      /// </summary>
      Operacao selOperacao;

      #endregion Atributos

      #region Construtor

      public SaidaUIMovimentoRelacionado(List<Movimento> lo)
      {
         initializeWindow(lo);
      }
      #endregion Construtor

      #region Metodos

      private void initializeWindow(List<Movimento> lo)
      {
         InitializeComponent();
         selOperacao = new Operacao();

         // An empty list makes the constructor throw, so the window is never shown with no items.
         if (lo.isEmpty())
            throw new ExceptionFP("Nenhum item encontrado.");
         selObject = lo;

         gridControl.ItemsSource = selObject;
      }

      private void fillOperacao()
      {
         // A zero code shows as an empty box rather than "0".
         txtOperacao.Text = !selOperacao.Codigo.isZero() ? selOperacao.Codigo.ToString() : txtOperacao.Text = string.Empty;
         lblOperacao__Nome.Label = selOperacao.Nome;
      }

      #endregion Metodos

      #region Eventos

      #region SearchButton

      private void callSearchOperacao(string start_filtro)
      {
         try
         {
            // The search is limited to exit operations and starts from the text already typed in
            // the box.
            using (OperacaoSearchUI operacaoSearch = new OperacaoSearchUI(start_filtro, Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription(), "", false))
            {
               // Only a confirmed dialog replaces selOperacao. Cancelling keeps the previous
               // operation.
               if (operacaoSearch.ShowDialog().Value)
               {
                  selOperacao = operacaoSearch.selectedObject;
                  fillOperacao();
               }
            }
         }
         catch (Exception _erro)
         {
            bStatus.Content = _erro.getExceptionMessage();
         }
      }

      private void searchOperacao_Click(object sender, RoutedEventArgs e)
      {
         callSearchOperacao(txtOperacao.Text);
      }

      private void TxtOperacao_KeyUp(object sender, KeyEventArgs e)
      {
         if (e.Key.Equals(Key.Down))
         {
            callSearchOperacao(txtOperacao.Text);
         }

         // Enter both resolves the typed code and applies the filter. Errors from this lookup are
         // caught here, as in the LostFocus handler.
         if (e.Key.Equals(Key.Return))
         {
            try
            {
               selOperacao = OperacaoBLL.get(txtOperacao.getIntValue(), Operacao.ENTRADA_SAIDA.SAIDA);
               fillOperacao();
               filterMovimentos();
            }
            catch (Exception _erro)
            {
               // If the lookup fails the operation is cleared, and filterMovimentos does not run
               // because it comes after the lookup inside the try.
               selOperacao = new Operacao();
               fillOperacao();
               bStatus.Content = _erro.getExceptionMessage();
            }
         }
      }

      /// <summary>
      /// Resolves the typed code when the box loses focus, without running the filter.
      /// </summary>
      private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
      {
         try
         {
            selOperacao = OperacaoBLL.get(txtOperacao.getIntValue(), Operacao.ENTRADA_SAIDA.SAIDA);
            fillOperacao();
         }
         catch (Exception _erro)
         {
            selOperacao = new Operacao();
            fillOperacao();
            bStatus.Content = _erro.getExceptionMessage();
         }
      }

      #endregion SearchButton

      private void BtnCancelar_Click(object sender, RoutedEventArgs e)
      {
         Close();
      }

      private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
      {
         if (e.Key.Equals(Key.Escape))
            Close();
      }

      private void TableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
      {
         try
         {
            // Takes the Ide column of the selected row, reloads that movement through MovimentoBLL
            // and opens it in a non-modal SaidaUI window.
            SaidaUI saida = new SaidaUI(MovimentoBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow("Ide")));
            saida.Show();
         }
         catch (Exception _erro)
         {
            bStatus.Content = _erro.getExceptionMessage();
         }
      }

      private void GridControl_CustomColumnDisplayText(object sender, DevExpress.Xpf.Grid.CustomColumnDisplayTextEventArgs e)
      {
         // Cell display text for the grid is formatted by shared CommonBLL code.
         CommonBLL.formatGridValues(sender, e);
      }

      /// <summary>
      /// Shared by the date and sequence boxes: only Enter runs the filter.
      /// </summary>
      private void callFilterOnKeyUp(KeyEventArgs e)
      {
         if (e.Key.Equals(Key.Return))
            filterMovimentos();
      }

      private void filterMovimentos()
      {
         try
         {
            DateRange searchDataRange = new DateRange { StartDate = txtSearch_DataIN.getDateTimeValue(), EndDate = txtSearch_DataFN.getDateTimeValue() };
            int codigoOperacao;
            // The operation is re-read from the box text on every filter, so the filter always
            // matches what is typed. For example, "12" looks up exit operation 12, while "" or
            // "ab" gives an empty Operacao.
            selOperacao = txtOperacao.Text.isNotEmpty() && Int32.TryParse(txtOperacao.Text, out codigoOperacao) ?
               OperacaoBLL.get(txtOperacao.getIntValue(), Operacao.ENTRADA_SAIDA.SAIDA) : new Operacao();
            fillOperacao();
            // The sequence comes from txtSearch_Seq, and the dates from the two date boxes built
            // into searchDataRange above.
            gridControl.ItemsSource = MovimentoBaixaParcialBLL.filterMovimentosRelacionados(selObject, selOperacao, searchDataRange, txtSearch_Seq.getIntValue());
         }
         catch (Exception _erro)
         {
            bStatus.Content = _erro.getExceptionMessage();
         }
      }

      private void btnBuscar_Click(object sender, RoutedEventArgs e)
      {
         filterMovimentos();
      }

      private void TxtSearch_DataIN_KeyUp(object sender, KeyEventArgs e)
      {
         callFilterOnKeyUp(e);
      }

      private void TxtSearch_DataFN_KeyUp(object sender, KeyEventArgs e)
      {
         callFilterOnKeyUp(e);
      }

      private void TxtSearch_Seq_KeyUp(object sender, KeyEventArgs e)
      {
         callFilterOnKeyUp(e);
      }

      #endregion Eventos
   }
}
