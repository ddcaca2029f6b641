/*
 * Builds the columns of a DevExpress grid for accounts payable from a saved movement layout. Each
 * configured field becomes one column, and its header is produced for the pay side (PAGAR). If the
 * layout has no Ide field, a hidden Ide column is added first. If the layout is empty, nothing
 * changes, not even the columns already in the grid.
 */
using DevExpress.Xpf.Grid;
using Entity;
using Entity.Configs;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Util;
using Util.Extensions;

namespace BLL.GridConfig
{
    public class GridContaPagarConfigBLL
    {
        public static void configureGrid(MovimentoConfig configFields, GridControl gridControl)
        {
            // With no configured fields the method returns without touching the grid; otherwise
            // every existing column is removed and the set is rebuilt in the order of
            // configFields.Fields.
            if (configFields.Fields.Any())
            {
                gridControl.Columns.Clear();
                // The Ide column is added hidden, and only when no configured field is already
                // named Ide, so it never appears twice.
                if (!configFields.Fields.Any(i => i.Nome.Equals(Tool.GETNAME((Financeiro_Conta j) => j.Ide))))
                {
                    gridControl.Columns.Add(new GridColumn()
                    {
                        FieldName = Tool.GETNAME((Financeiro_Conta j) => j.Ide) ?? "",
                        Tag = Tool.GETNAME((Financeiro_Conta j) => j.Ide) ?? "",
                        Width = 50,
                        HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                        AllowSorting = DevExpress.Utils.DefaultBoolean.True,
                        Visible = false
                    });
                }
                foreach (LayoutImpressaoField col in configFields.Fields)
                {
                    GridColumn colPrima = new GridColumn();
                    colPrima.Header = col.getHeaderTextFinanceiro(Financeiro_Conta.PAGAR_RECEBER.PAGAR);
                    colPrima.FieldName = col.getFieldNameFinanceiroView();
                    colPrima.Tag = col.Nome;
                    colPrima.Width = new GridColumnWidth(Convert.ToDouble(col.Tamanho));
                    // Alinhamento equal to ESQUERDA.toInt() gives left alignment; every other
                    // value gives right alignment. The same test sets the cell alignment further
                    // down.
                    colPrima.HorizontalHeaderContentAlignment = col.Alinhamento.Equals(LayoutImpressaoField.ALINHAMENTO.ESQUERDA.toInt()) ? HorizontalAlignment.Left : HorizontalAlignment.Right;
                    colPrima.AllowSorting = col.getAllowSortSaidasView();
                    // Only the column bound to Plano_Conta.getBrush gets a cell style, and that
                    // style binds the cell background to the row's own Plano_Conta.getBrush.
                    if (colPrima.FieldName.Equals(Tool.GETNAME((Financeiro_Conta i) => i.Plano_Conta.getBrush)))
                    {
                        Style cellStyle = new Style();
                        cellStyle.TargetType = typeof(LightweightCellEditor);
                        cellStyle.Setters.Add(new Setter(LightweightCellEditor.BackgroundProperty, new Binding("RowData.Row.Plano_Conta.getBrush")));
                        colPrima.CellStyle = cellStyle;
                    }
                    gridControl.Columns.Add(colPrima);
                    // Cell content alignment is set through ActualEditSettings after the column
                    // has been added to the grid.
                    colPrima.ActualEditSettings.HorizontalContentAlignment = col.Alinhamento.Equals(LayoutImpressaoField.ALINHAMENTO.ESQUERDA.toInt()) ? DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left : DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }
            }
        }
    }
}
