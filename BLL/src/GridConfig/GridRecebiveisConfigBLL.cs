/*
 * Builds the DevExpress grid columns for the receivables view from a saved field configuration,
 * using Financeiro_Conta property names as field names. When the configuration has fields, the
 * existing columns are replaced: an Ide column is added first if the configuration lacks one, then
 * one column per configured field, in configuration order. Each column takes its header, field
 * name, width, alignment and sort flag from that field. The plan-of-accounts brush field also gets
 * a cell style that colours the cell.
 */
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using Entity;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Util;
using Util.Extensions;

namespace BLL.GridConfig
{
    public class GridRecebiveisConfigBLL
    {
        public static void configureGrid(Entity.Configs.MovimentoConfig configFields, GridControl gridControl)
        {
            // An empty configuration returns early and leaves whatever columns the grid already
            // has.
            if (configFields.Fields.Any())
            {
                gridControl.Columns.Clear();

                // The grid keeps an Ide column even when the configuration omits it; this one is
                // hidden, 50 wide and not sortable.
                if (!configFields.Fields.Any(i => i.Nome.Equals(Tool.GETNAME(() => new Financeiro_Conta().Ide))))
                {
                    gridControl.Columns.Add(new GridColumn()
                    {
                        FieldName = Tool.GETNAME(() => new Financeiro_Conta().Ide) ?? "",
                        Tag = Tool.GETNAME(() => new Financeiro_Conta().Ide) ?? "",
                        Width = 50,
                        HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                        AllowSorting = DevExpress.Utils.DefaultBoolean.False,
                        Visible = false
                    });
                }

                foreach (var i in configFields.Fields)
                {
                    var column = new GridColumn()
                    {
                        Header = i.getHeaderTextFinanceiro(),
                        FieldName = i.getFieldNameFinanceiroView(),
                        Tag = i.Nome,
                        Width = new GridColumnWidth(System.Convert.ToDouble(i.Tamanho)),
                        HorizontalHeaderContentAlignment = i.Alinhamento.Equals(LayoutImpressaoField.ALINHAMENTO.ESQUERDA.toInt()) ? HorizontalAlignment.Left : HorizontalAlignment.Right,
                        AllowSorting = i.getAllowSortSaidasView()
                    };

                    // Only the column bound to Plano_Conta.getBrush gets this style, which binds
                    // each cell's background to the brush of its row's Plano_Conta.
                    if (column.FieldName.Equals(Tool.GETNAME(() => new Financeiro_Conta().Plano_Conta.getBrush)))
                    {
                        var style = new Style();
                        style.TargetType = typeof(LightweightCellEditor);
                        style.Setters.Add(new Setter(LightweightCellEditor.BackgroundProperty, new Binding("RowData.Row.Plano_Conta.getBrush")));

                        column.CellStyle = style;
                    }

                    gridControl.Columns.Add(column);
                    // Cell content alignment follows the same ESQUERDA-or-right rule as the header
                    // and is set through ActualEditSettings once the column is in the grid.
                    column.ActualEditSettings.HorizontalContentAlignment = i.Alinhamento.Equals(LayoutImpressaoField.ALINHAMENTO.ESQUERDA.toInt()) ? EditSettingsHorizontalAlignment.Left : EditSettingsHorizontalAlignment.Right;
                }
            }
        }
    }
}
