/*
 * Forwards branch and date range to VendaProdutoPorPlataformaRelatorioBaseParameter, imported from
 * another namespace, and declares no filters of its own.
 */
using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorPlataformaParameter;
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class VendaProdutoPorPlataformaRelatorioParameter : VendaProdutoPorPlataformaRelatorioBaseParameter
    {
        public VendaProdutoPorPlataformaRelatorioParameter(Filial filial, DateRange dateRange) : base(filial, dateRange) { }
    }
}
