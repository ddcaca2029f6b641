/*
 * Builds the DevExpress grid columns for the outgoing movements (Saídas) view from a saved field
 * configuration, using Movimento property names as field names. When the configuration has fields,
 * the grid's columns are cleared and rebuilt. A hidden Ide column is added first if no configured
 * field is Ide, then one column per configured field in configuration order, with header, field
 * name, width, alignment and sort flag taken from that field. The situation-image field is drawn
 * as a small image through a cell template parsed from XAML at run time.
 */
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using Entity;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using Util;
using Util.Extensions;

namespace BLL.GridConfig
{
    public class GridSaidasConfigBLL
    {
        public static void configureGrid(Entity.Configs.MovimentoConfig configFields, GridControl gridControl)
        {
            // With no configured fields, nothing is cleared and the grid keeps its current
            // columns.
            if (configFields.Fields.Any())
            {
                gridControl.Columns.Clear();

                // Ide is added as a hidden, unsortable column 50 wide only when the configuration
                // does not list it itself, so it never appears twice.
                if (!configFields.Fields.Any(i => i.Nome.Equals(Tool.GETNAME(() => new Movimento().Ide))))
                {
                    gridControl.Columns.Add(new GridColumn()
                    {
                        FieldName = Tool.GETNAME(() => new Movimento().Ide) ?? "",
                        Tag = Tool.GETNAME(() => new Movimento().Ide) ?? "",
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
                        Header = i.getHeaderTextMovimento(),
                        FieldName = i.getFieldNameSaidasView(),
                        Tag = i.Nome,
                        Width = new GridColumnWidth(System.Convert.ToDouble(i.Tamanho)),
                        HorizontalHeaderContentAlignment = i.Alinhamento.Equals(LayoutImpressaoField.ALINHAMENTO.ESQUERDA.toInt()) ? HorizontalAlignment.Left : HorizontalAlignment.Right,
                        AllowSorting = i.getAllowSortSaidasView()
                    };

                    // Only the column bound to getImageSituacaoSource is drawn as an image instead
                    // of text.
                    if (column.FieldName.Equals(Tool.GETNAME(() => new Movimento().getImageSituacaoSource)))
                    {
                        // The template centres a 16x16 Image whose Source binds to the cell's
                        // Value; the element is named PART_Editor.
                        string template = "<DataTemplate><Border Background=\"Transparent\" HorizontalAlignment=\"Center\"><Image Source=\"{Binding Value}\" Name=\"PART_Editor\" HorizontalAlignment=\"Center\" Margin=\"0\" VerticalAlignment=\"Center\" Stretch=\"Fill\" Width=\"16\" Height=\"16\"/> </Border></DataTemplate> ";
                        ParserContext context = new ParserContext();
                        // Mapping the empty prefix to the WPF presentation namespace lets the
                        // unprefixed elements in the template string resolve when parsed.
                        context.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                        column.CellTemplate = (DataTemplate)XamlReader.Parse(template, context);
                    }

                    gridControl.Columns.Add(column);
                    // Content alignment is left for ESQUERDA and right for any other Alinhamento
                    // value, matching the header.
                    column.ActualEditSettings.HorizontalContentAlignment = i.Alinhamento.Equals(LayoutImpressaoField.ALINHAMENTO.ESQUERDA.toInt()) ? EditSettingsHorizontalAlignment.Left : EditSettingsHorizontalAlignment.Right;
                }
            }
        }
    }
}
