/*
 * Sets up a DevExpress product grid and handles two of its events. configureGrid builds columns
 * from a product search layout. It adds hidden Ide and Codigo columns when the layout lacks them
 * and reports through a ref flag whether the stock-composition column is present. With an empty
 * layout it adds fixed Ide, Código and Nome columns instead. customOrderBy turns the grid's sort
 * list into an ORDER BY style string. customColumnDisplayText fills the "Precos__" columns by
 * finding each row's product in a caller-supplied set and reading its price for one price table.
 */
using DevExpress.Xpf.Grid;
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Util;
using Util.Extensions;

namespace BLL.GridConfig
{
    public class GridProdutoConfigBLL
    {
        /// <summary>
        /// Columns are appended and existing ones are never cleared, so calling this twice on the
        /// same grid duplicates columns. estoqueComposicao is changed only when the layout has
        /// fields.
        /// </summary>
        public static void configureGrid(Produto_Search_Config configTela, ref bool estoqueComposicao, GridControl grid)
        {
            if (configTela.Fields.Any())
            {
                // The flag starts false and turns true only if some configured field's Nome
                // matches getStrEstoqueComposicao.
                estoqueComposicao = false;
                if (!configTela.Fields.Any(i => i.Nome.Equals(Tool.GETNAME((Produto j) => j.Ide))))
                {
                    grid.Columns.Add(new GridColumn()
                    {
                        FieldName = Tool.GETNAME((Produto j) => j.Ide),
                        Tag = Tool.GETNAME((Produto j) => j.Ide),
                        Width = 50,
                        HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                        AllowSorting = DevExpress.Utils.DefaultBoolean.True,
                        Visible = false
                    });
                }
                // Codigo, like Ide, is added hidden only when the layout does not already include
                // it.
                if (!configTela.Fields.Any(i => i.Nome.Equals(Tool.GETNAME((Produto j) => j.Codigo))))
                {
                    grid.Columns.Add(new GridColumn()
                    {
                        FieldName = Tool.GETNAME((Produto j) => j.Codigo),
                        Tag = Tool.GETNAME((Produto j) => j.Codigo),
                        Width = 50,
                        HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                        AllowSorting = DevExpress.Utils.DefaultBoolean.True,
                        Visible = false
                    });
                }
                foreach (LayoutImpressaoField c in configTela.Fields)
                {
                    var col = new GridColumn()
                    {
                        Header = LayoutImpressaoFieldBLL.getHeader_Text(c),
                        FieldName = c.newGetField_Name(),
                        Tag = c.Nome,
                        Width = double.Parse(c.Tamanho.ToString()),
                        HorizontalHeaderContentAlignment = c.Alinhamento.Equals(0) ? System.Windows.HorizontalAlignment.Left : System.Windows.HorizontalAlignment.Right,
                        AllowSorting = c.getAllowSort(),
                        Visible = LayoutImpressaoFieldBLL.columnVisible(c)
                    };
                    grid.Columns.Add(col);
                    col.ActualEditSettings.HorizontalContentAlignment = c.Alinhamento.Equals(0) ? DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left : DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                    if (c.Nome.Equals(Tool.GETNAME((Produto i) => i.getStrEstoqueComposicao)))
                    {
                        estoqueComposicao = true;
                    }
                }
            }
            else
            {
                // With no layout, three fixed columns are used: Ide is hidden and sortable, while
                // Código (120 wide) and Nome (490 wide) are visible and cannot be sorted.
                grid.Columns.Add(new GridColumn()
                {
                    Header = "Ide",
                    FieldName = Tool.GETNAME((Produto i) => i.Ide),
                    Tag = "Ide",
                    Width = double.Parse("120"),
                    AllowSorting = DevExpress.Utils.DefaultBoolean.True,
                    Visible = false
                });
                grid.Columns.Add(new GridColumn()
                {
                    Header = "Código",
                    FieldName = Tool.GETNAME((Produto i) => i.Codigo),
                    Tag = "Codigo",
                    Width = double.Parse("120"),
                    AllowSorting = DevExpress.Utils.DefaultBoolean.False
                });
                grid.Columns.Add(new GridColumn()
                {
                    Header = "Nome",
                    FieldName = Tool.GETNAME((Produto i) => i.Nome),
                    Tag = "Nome",
                    Width = double.Parse("490"),
                    AllowSorting = DevExpress.Utils.DefaultBoolean.False
                });
            }
        }

        public static string customOrderBy(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            // With no sort definitions the result is an empty string.
            if (e.SortOrder.Length.isGreaterThanZero())
            {
                String sortOrder = String.Empty;
                foreach (DevExpress.Xpf.Data.SortDefinition s in e.SortOrder)
                {
                    String columnName = ProdutoBLL.getCustomOrderByName(s.PropertyName);
                    String aux = String.IsNullOrEmpty(sortOrder) ? string.Empty : ", ";
                    // The separator is added only once sortOrder is non-empty. For example, two
                    // definitions that map to A ascending and B descending give "A ASC, B DESC".
                    sortOrder += (s.Direction == System.ComponentModel.ListSortDirection.Ascending ? aux + columnName + " ASC" : aux + columnName + " DESC");
                }
                return sortOrder;
            }
            else
                return string.Empty;
        }

        public static void customColumnDisplayText(DevExpress.Xpf.Grid.CustomColumnDisplayTextEventArgs e, GridControl gridControl, HashSet<Produto> lo)
        {
            // Only columns whose FieldName starts with "Precos__" are rewritten; every other
            // column keeps the grid's own display text.
            if (e.Column.FieldName.ToString().StartsWith("Precos__"))
            {
                // The start index is found in FieldName, one character past the start of "__", and
                // is then applied to the Tag string; the remaining text is read as a price table
                // Guid.
                String ide = e.Column.Tag.ToString().Substring(e.Column.FieldName.ToString().IndexOf("__") + 1);
                // The product is identified by the display text of the row's Ide column, so that
                // column must exist, which is why configureGrid always ensures one.
                var ideProduto = gridControl.GetCellDisplayText(e.RowHandle, Tool.GETNAME((Produto i) => i.Ide)).toGuid();
                var prodLinq = lo.Where(i => i.Ide.Equals(ideProduto)).FirstOrDefault() ?? new Produto();
                // An unknown product or a missing price for that table falls back to a new object,
                // so the cell shows a default ProdutoPreco's Preco formatted with the product's
                // getMaskValor.
                e.DisplayText = (prodLinq.Precos.FirstOrDefault(i => i.TabelaPreco__Ide.Equals(ide.toGuid())) ?? new ProdutoPreco()).Preco.ToString(prodLinq.getMaskValor);
            }
        }
    }
}
