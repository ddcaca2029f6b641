/*
 * Filter for card receivables settled, grouped by vendor. All eight constructor arguments pass
 * unchanged and in order to RecebivelPagoRelatorioParameter, and the class adds no state, so its
 * card type, parcelamento and overdue filters start at the base defaults.
 */
using System;
using static Entity.Financeiro_Conta;
using Util.Collections;
using Entity.Collections;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RecebivelPagoCartaoQuitVendedorRelatorioParameter : RecebivelPagoRelatorioParameter
    {
        public RecebivelPagoCartaoQuitVendedorRelatorioParameter(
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
