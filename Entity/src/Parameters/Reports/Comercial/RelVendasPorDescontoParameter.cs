/*
 * Holds operation, seller, cashier and cancellation-reason filters for discount sales reports. The
 * constructor puts branch and date range into ReportBase and gives each filter a fresh empty
 * instance, which the subclasses inherit unchanged.
 */
using Entity.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendasPorDescontoParameter : ParameterReportBase
    {
        public Operacao Operacao { get; set; }
        public Funcionario Vendedor { get; set; }
        public Funcionario Operador__Caixa { get; set; }
        public MotivoCancelamento Motivo { get; set; }
        public RelVendasPorDescontoParameter(Entity.Filial filial, Util.Collections.DateRange dateRange)
        {
            ReportBase = new ReportBaseColletion(filial, dateRange);
            Operacao = new Operacao();
            Vendedor = new Funcionario();
            Operador__Caixa = new Funcionario();
            Motivo = new MotivoCancelamento();
        }
    }
}
