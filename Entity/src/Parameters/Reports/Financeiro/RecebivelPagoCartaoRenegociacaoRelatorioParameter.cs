/*
 * Filter for card receivables paid through renegociação. The eight constructor arguments go to
 * RecebivelPagoRelatorioParameter in the same order, the date range arrives there as
 * dataMovimentacao, and no member is added here.
 */
using System;
using static Entity.Financeiro_Conta;
using Util.Collections;
using Entity.Collections;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RecebivelPagoCartaoRenegociacaoRelatorioParameter : RecebivelPagoRelatorioParameter
    {
        public RecebivelPagoCartaoRenegociacaoRelatorioParameter(
            String tipo,
            Filial filial,
            Cli_For cliente,
            Funcionario vendedor,
            DateRange daterange,
            String situacao,
            PlanoConta1 planoConta,
            Cidades cidade) 
            : base(
                  tipo, 
                   filial, 
                   cliente, 
                   vendedor, 
                   daterange, 
                   situacao, 
                   planoConta, 
                   cidade)
        {

        }
    }
}
