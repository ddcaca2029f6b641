/*
 * Filter for receivables paid through renegociação. Its constructor relays all eight arguments in
 * order to RecebivelPagoRelatorioParameter, and it adds nothing, so CentroCusto, AdminCartao,
 * TiposParcelamento and DiaBase keep the empty values set there.
 */
using System;
using static Entity.Financeiro_Conta;
using Util.Collections;
using Entity.Collections;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RecebivelPagoRenegociacaoRelatorioParameter : RecebivelPagoRelatorioParameter
    {
        public RecebivelPagoRenegociacaoRelatorioParameter(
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
