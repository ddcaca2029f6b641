/*
 * Holds the filters of paid receivables reports, which the quitação, renegociação, card and vendor
 * variants inherit. The constructor wraps the branch and date range in a new ReportBaseColletion
 * and stores the type, client, vendor, situation, plano de conta and city as passed. It gives the
 * remaining filters starting values.
 */
using System;
using System.Collections.Generic;
using static Entity.Financeiro_Conta;
using Util.Collections;
using Entity.Collections;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RecebivelPagoRelatorioParameter : ParameterReportBase
    {
        /// <summary>
        /// Tipo and Situacao are free strings copied from the caller with no validation.
        /// </summary>
        public String Tipo
        {
            get; set;
        }

        public Cli_For Cliente
        {
            get;set;
        }

        public Funcionario Vendedor
        {
            get; set;
        }

        public String Situacao
        {
            get; set;
        }

        public Util.Collections.IntRange DiaBase
        {
            get; set;
        }

        public PlanoConta1 PlanoConta
        {
            get; set;
        }

        public CentroCusto CentroCusto
        {
            get; set;
        }

        public AdministradoraCartao AdminCartao
        {
            get; set;
        }

        public List<string> TiposParcelamento
        {
            get; set;
        }

        /// <summary>
        /// FILTRO_CARTAO comes from the using static import of Entity.Financeiro_Conta, which
        /// brings that class's nested types into scope.
        /// </summary>
        public FILTRO_CARTAO TipoCartao
        {
            get; set;
        }

        public Boolean FiltrarVencidos
        {
            get; set;
        }

        public Cidades Cidade
        {
            get;set;
        }

        public RecebivelPagoRelatorioParameter(String tipo,
            Filial filial,
            Cli_For cliente,
            Funcionario vendedor,
            DateRange dataMovimentacao,
            String situacao,
            PlanoConta1 planoConta,
            Cidades cidade)
        {
            ReportBase = new ReportBaseColletion(filial,
                                                 dataMovimentacao);

            Tipo = tipo;

            Cliente = cliente;

            Vendedor = vendedor;

            Situacao = situacao;

            PlanoConta = planoConta;

            // DiaBase, CentroCusto and AdminCartao start as new instances and TiposParcelamento as
            // an empty list, so callers can add entries without creating it first.
            DiaBase = new Util.Collections.IntRange();

            CentroCusto = new CentroCusto();

            AdminCartao = new AdministradoraCartao();

            TiposParcelamento = new List<String>();

            TipoCartao = FILTRO_CARTAO.TODOS;

            FiltrarVencidos = false;

            Cidade = cidade;


        }
    }
}
