/*
 * Adds no members to RecebivelAbertoRelatorioParameter; it is a distinct type holding exactly the
 * base's state.
 */
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using Entity.Collections;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RecebivelAbertoPorDiaBaseRelatorioParameter : RecebivelAbertoRelatorioParameter
    {
        /// <summary>
        /// Forwards all fourteen arguments unchanged and in the same order, so a change to the base
        /// signature needs the same change here.
        /// </summary>
        public RecebivelAbertoPorDiaBaseRelatorioParameter(Entity.Filial filial, Util.Collections.DateRange dateRange,
            Funcionario vendedor, AdministradoraCartao administradoraCartao, string situacao,
            int agrupamento, string tipo, List<string> tipoParcelamento, int tipoCartao,
            bool incluiInativo, PlanoConta1 planoConta, ORDEM_RECEBIVEIS_ABERTO ordem, Cidades cidade,Cli_For cliente)
            : base(filial, dateRange, vendedor, administradoraCartao, situacao,
                agrupamento, tipo, tipoParcelamento, tipoCartao, incluiInativo, planoConta, ordem, cidade, cliente)
        {

        }
    }
}
