/*
 * Sales-by-product parameters. Besides forwarding branch and date range, the class adds a static
 * helper that builds the sort-order choices for a combo box.
 */
using System.Collections.Generic;
using Util;
using Util.Collections;
using Util.CustomClasses;
using Util.Extensions;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendaProdutoParameter : RelVendaParameter
    {
        public RelVendaProdutoParameter(Filial filial, DateRange dateRange) : base(filial , dateRange) { }

        /// <summary>
        /// Returns a new list on each call, with four entries in the order QTDE, VALOR, CODIGO,
        /// NOME. Each entry shows the enum's description text. Its Value holds the enum's integer
        /// as a string, not the member name.
        /// </summary>
        public static List<ItemCombobox> getOrdemCombobox()
        {
            return new List<ItemCombobox>()
            {
                new ItemCombobox()
                {
                    Text = ORDEM_REL_VENDA.QTDE.toStringDescription(),
                    Value = ORDEM_REL_VENDA.QTDE.toInt().ToString()
                },
                new ItemCombobox()
                {
                    Text = ORDEM_REL_VENDA.VALOR.toStringDescription(),
                    Value = ORDEM_REL_VENDA.VALOR.toInt().ToString()
                },
                new ItemCombobox()
                {
                    Text = ORDEM_REL_VENDA.CODIGO.toStringDescription(),
                    Value = ORDEM_REL_VENDA.CODIGO.toInt().ToString()
                },
                new ItemCombobox()
                {
                    Text = ORDEM_REL_VENDA.NOME.toStringDescription(),
                    Value = ORDEM_REL_VENDA.NOME.toInt().ToString()
                }
            };
        }
    }
}
