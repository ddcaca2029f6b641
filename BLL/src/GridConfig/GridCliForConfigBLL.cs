/*
 * Builds the column set of a DevExpress grid that lists Cli_For rows. When the screen config has
 * fields, each field becomes one column, in config order, with header, binding, width, alignment
 * and sorting taken from that field, and a hidden Ide column is placed first if no field covers
 * it. With no configured fields, a fixed default layout is used instead. Columns are only ever
 * appended, so anything already on the grid stays in front of them.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Utils;
using Entity.Configs;
using Entity;
using System;
using System.Linq;
using System.Windows;

namespace BLL.GridConfig
{
    public class GridCliForConfigBLL
    {
        public static void configureGrid(Cli_For_Search_Config configTela, GridControl grid)
        {
            if (configTela.Fields.Any())
            {
                // The hidden, sortable Ide column is added only when no configured field is named
                // Ide, so the key column is present without appearing twice.
                if (!configTela.Fields.Any(i => i.Nome.Equals(Util.Tool.GETNAME(() => new Cli_For().Ide))))
                {

                    grid.Columns.Add(new GridColumn()
                    {
                        FieldName = Util.Tool.GETNAME((Cli_For j) => j.Ide),
                        Tag = Util.Tool.GETNAME((Cli_For j) => j.Ide),
                        Width = 50,
                        HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                        AllowSorting = DefaultBoolean.True,
                        Visible = false
                    });
                }
                foreach (LayoutImpressaoField i in configTela.Fields)
                {
                    GridColumn column = new GridColumn();
                    column.Header = LayoutImpressaoFieldBLL.getHeader_Text(i);
                    column.FieldName = i.newGetField_Name();
                    column.Tag = i.Nome;
                    // Tamanho passes through its text form to double.Parse, so a value of 120
                    // gives a width of 120; text that does not parse makes double.Parse throw.
                    column.Width = double.Parse(i.Tamanho.ToString());
                    // Alinhamento 0 means left; any other value, such as 1 or 2, means right.
                    column.HorizontalHeaderContentAlignment = i.Alinhamento.Equals(0) ? HorizontalAlignment.Left : HorizontalAlignment.Right;
                    column.AllowSorting = i.getAllowSort();

                    GridColumn getGridCol = column;
                    grid.Columns.Add(getGridCol);
                    // Cell text follows the same 0-left, otherwise-right rule as the header and is
                    // set on ActualEditSettings after the column joins the grid, the same order
                    // the default Código column uses.
                    getGridCol.ActualEditSettings.HorizontalContentAlignment = i.Alinhamento.Equals(0) ? EditSettingsHorizontalAlignment.Left : EditSettingsHorizontalAlignment.Right;
                }

            }
            else
            {
                // The default layout is a hidden Ide column, then Código, Nome and Fantasia at
                // fixed widths of 60, 300 and 200, then both phone columns; only Ide allows
                // sorting.
                grid.Columns.Add(new GridColumn()
                {
                    Header = "Ide",
                    FieldName = Util.Tool.GETNAME((Cli_For i) => i.Ide),
                    Tag = "Ide",
                    Visible = false,
                    AllowSorting = DefaultBoolean.True
                });
                GridColumn codigo = new GridColumn()
                {
                    Header = "Código",
                    FieldName = Util.Tool.GETNAME((Cli_For i) => i.Codigo),
                    Tag = "Codigo",
                    Width = double.Parse("60"),
                    AllowSorting = DefaultBoolean.False
                };
                grid.Columns.Add(codigo);
                codigo.ActualEditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Left;
                GridColumn nome = new GridColumn()
                {
                    Header = "Nome",
                    FieldName = Util.Tool.GETNAME((Cli_For i) => i.Nome),
                    Tag = "Nome",
                    Width = double.Parse("300"),
                    AllowSorting = DefaultBoolean.False
                };
                grid.Columns.Add(nome);
                GridColumn fantasia = new GridColumn()
                {
                    Header = "Fantasia",
                    FieldName = Util.Tool.GETNAME((Cli_For i) => i.Fantasia),
                    Tag = "Fantasia",
                    Width = double.Parse("200"),
                    AllowSorting = DefaultBoolean.False
                };
                grid.Columns.Add(fantasia);
                // The phone columns get no fixed width; BestFitMode.VisibleRows sizes them from
                // the rows currently shown.
                GridColumn fone1 = new GridColumn()
                {
                    Header = "Fone1",
                    FieldName = Util.Tool.GETNAME((Cli_For i) => i.Fone1),
                    Tag = "Fone1",
                    BestFitMode = DevExpress.Xpf.Core.BestFitMode.VisibleRows,
                    AllowSorting = DefaultBoolean.False
                };
                grid.Columns.Add(fone1);
                GridColumn fone2 = new GridColumn()
                {
                    Header = "Fone2",
                    FieldName = Util.Tool.GETNAME((Cli_For i) => i.Fone2),
                    Tag = "Fone2",
                    BestFitMode = DevExpress.Xpf.Core.BestFitMode.VisibleRows,
                    AllowSorting = DefaultBoolean.False
                };
                grid.Columns.Add(fone2);
            }
        }
    }
}
