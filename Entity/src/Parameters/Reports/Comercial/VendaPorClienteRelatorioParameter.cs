/*
 * Passes branch and date range to VendaPorClienteRelatorioBaseParameter, whose namespace is
 * imported inside this one, and adds nothing.
 */
namespace Entity.Parameters.Reports.Comercial
{
    using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorClienteParameter;
    using Util.Collections;
    public class VendaPorClienteRelatorioParameter : VendaPorClienteRelatorioBaseParameter
    {
        public VendaPorClienteRelatorioParameter(Filial filial, DateRange dateRange) : base(filial, dateRange) { }
    }
}
