/*
 * Parameters for the tax-situation sales report; the constructor only forwards branch and date
 * range to RelVendaParameter.
 */
using Entity.Collections;
using Entity.Parameters.Reports.Comercial;
using Util.Collections;
using Util.Enumerators;

namespace Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorProdutoParameter
{
    public class VendaSituacaoTributariaRelatorioParameter : RelVendaParameter
    {
        public VendaSituacaoTributariaRelatorioParameter(Filial filial, DateRange dateRange) : base(filial, dateRange)
        {
        }
    }
}
