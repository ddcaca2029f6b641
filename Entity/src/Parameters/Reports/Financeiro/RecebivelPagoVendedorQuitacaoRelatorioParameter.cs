/*
 * Filter for receivables paid by quitação, per vendor. The type, branch, client, vendor, date
 * range, situation, plano de conta and city go unchanged to RecebivelPagoRelatorioParameter, and
 * every other filter keeps its base default.
 */
using System;
using static Entity.Financeiro_Conta;
using Util.Collections;
using Entity.Collections;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RecebivelPagoVendedorQuitacaoRelatorioParameter : RecebivelPagoRelatorioParameter
    {
        public RecebivelPagoVendedorQuitacaoRelatorioParameter(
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
