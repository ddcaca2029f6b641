/*
 * Filter for card receivables paid by quitação. Its constructor only relays the type, branch,
 * client, vendor, date range, situation, plano de conta and city to
 * RecebivelPagoRelatorioParameter, which sets up every other filter.
 */
using System;
using static Entity.Financeiro_Conta;
using Util.Collections;
using Entity.Collections;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RecebivelPagoCartaoQuitacaoRelatorioParameter : RecebivelPagoRelatorioParameter
    {
        public RecebivelPagoCartaoQuitacaoRelatorioParameter(
            string tipo,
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
