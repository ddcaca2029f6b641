/*
 * Filter for receivables paid after their due date. The constructor forwards all eight arguments,
 * in the same order, to RecebivelPagoRelatorioParameter, where the date range arrives as
 * dataMovimentacao and every other filter keeps the base defaults.
 */
using System;
using static Entity.Financeiro_Conta;
using Util.Collections;
using Entity.Collections;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RecebivelPagoAposVencimentoRelatorioParameter : RecebivelPagoRelatorioParameter
    {
        public RecebivelPagoAposVencimentoRelatorioParameter(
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
