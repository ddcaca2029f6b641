/*
 * Turns the grid's requested sort order into an ORDER BY list, mapping each sorted property
 * through MovimentoBLL.getCustomOrderByName and returning an empty string when nothing is sorted.
 */
using System;
using System.ComponentModel;
using Util.Extensions;
using DevExpress.Xpf.Data;

namespace BLL.GridConfig
{
    public class GridMovimentoConfigBLL
    {
        public static string customOrderBy(FetchRowsEventArgs e)
        {
            if (e.SortOrder.Length.isGreaterThanZero())
            {
                string result = String.Empty;

                foreach (SortDefinition item in e.SortOrder)
                {
                    string campo_ordenacao = MovimentoBLL.getCustomOrderByName(item.PropertyName);
                    // The first item gets no comma, so sorting on A ascending then B descending
                    // yields "a ASC, b DESC", with a and b being the mapped names.
                    string separador = string.IsNullOrEmpty(result) ? string.Empty : ", ";
                    result += item.Direction == ListSortDirection.Ascending ? separador + campo_ordenacao + " ASC" : separador + campo_ordenacao + " DESC";
                }
                return result;
            }
            else
                return string.Empty;
        }
    }
}
