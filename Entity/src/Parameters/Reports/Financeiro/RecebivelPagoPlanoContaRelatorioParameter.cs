/*
 * Adds no members; the constructor hands its eight arguments unchanged to
 * RecebivelPagoRelatorioParameter, keeping tipo first and daterange fifth.
 */
using DevExpress.XtraReports.UI;
using Entity.Collections;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RecebivelPagoPlanoContaRelatorioParameter : RecebivelPagoRelatorioParameter
    {
        public RecebivelPagoPlanoContaRelatorioParameter(string tipo, Entity.Filial filial, Cli_For cliente, Funcionario vendedor,
            Util.Collections.DateRange daterange, string situacao, PlanoConta1 planoConta, Cidades cidade)
            : base(tipo, filial, cliente, vendedor, daterange, situacao, planoConta, cidade)
        {

        }
    }
}
