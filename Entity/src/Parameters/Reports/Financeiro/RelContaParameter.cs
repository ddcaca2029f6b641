/*
 * Abstract base holding the shared filters of account reports: account type, date filter kind,
 * parties, plan and cost center, card data, delivery status, sort, DFe model, CFOP and client
 * group. Its constructor takes the branch, date range, supplier, plano de conta and centro de
 * custo, wraps the first two in a ReportBaseColletion and sets every other filter to a default.
 * RelContaPagaQuitacaoParameter and RelContaPagaRenegociacaoParameter only forward these five
 * arguments.
 */
using System;
using Entity;
using static Entity.Financeiro_Conta;
using System.ComponentModel;
using Entity.Collections;
using Util.Collections;


namespace Entity.Parameters.Reports.Financeiro
{
    public abstract class RelContaParameter : ParameterReportBase
    {
        #region Filtro
        /// <summary>
        /// TIPO comes into scope through using static Entity.Financeiro_Conta; FILTRO_DATA is the
        /// enum nested below.
        /// </summary>
        public TIPO TipoFinanceiroConta { get; set; }

        public FILTRO_DATA TipoFiltroData { get; set; }

        public Cli_For Fornecedor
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

        public string Parcelamento
        {
            get; set;
        }

        public FILTRO_CARTAO TipoCartao
        {
            get;set;
        }

        /// <summary>
        /// EntreguesNaoCobradas is an alias of Entregue (2) and shares its Description.
        /// </summary>
        public enum EntregueNaoEntregue
        {
            [Description("Todos")]
                Todos= 0,
            [Description("Não entregue")]
                NaoEntregue = 1,
            [Description("Entregue")]
                Entregue = 2,
            [Description("Entregue")]
            EntreguesNaoCobradas = Entregue,
        }
        public EntregueNaoEntregue SituacaoEntrega
        {
            get; set;
        }

        /// <summary>
        /// DATA_BAIXA aliases DATA_QUITACAO (4) with the same Description, and NONE is the explicit
        /// 0 member that the constructor picks.
        /// </summary>
        public enum ORDEM
        {
            [Description("Nenhum")]
            NONE = 0,
            [Description("Fornecedor")]
            FORNECEDOR = 1,
            [Description("Emissão")]
            DATA_EMISSAO = 2,
            [Description("Vencimento")]
            DATA_VENCIMENTO = 3,
            [Description("Quitacao")]
            DATA_QUITACAO = 4,
            [Description("Valor")]
            VALOR = 5,
            [Description("Quitacao")] DATA_BAIXA = DATA_QUITACAO,
        }

        public ORDEM Ordem
        {
            get; set;
        }

        /// <summary>
        /// 0 para todos/55 NFe/65 NFCe
        /// </summary>
        public int ModeloDfe
        {
            get; set;
        }

        public Cfop Cfop
        {
            get; set;
        }

        /// <summary>
        /// No member is 0, and each value from 1 to 5 has up to three names; for example, QUITACAO,
        /// Pagamento and DATA_QUITACAO are all 2, so a switch can hold only one of them. Unlike the
        /// other enums here, it carries no Description attributes.
        /// </summary>
        public enum FILTRO_DATA
        {

            EMISSAO = 1,
            QUITACAO = 2,
            VENCIMENTO = 3,
            DIA_BASE = 4,
            COMPETENCIA = 5,
            Competencia = COMPETENCIA,
            DiaBaseCredito = DIA_BASE,
            Pagamento = QUITACAO,
            Vencimento = VENCIMENTO,

            CONTA_EMISSAO = EMISSAO,
            DATA_COMPETENCIA = COMPETENCIA,
            DATA_QUITACAO = QUITACAO,
        }

        public Grupo_Mala_Direta GrupoCliente
        {
            get; set;
        }

        #endregion

        public RelContaParameter(Filial filial,
                                DateRange dateRange,
                                Cli_For fornecedor,
                                PlanoConta1 planoConta,
                                CentroCusto centroCusto)
        {
            ReportBase = new ReportBaseColletion(filial,
                                                 dateRange);

            // A fresh instance defaults to payable accounts filtered by quitação date, so callers
            // wanting another account type or date basis overwrite these two.
            TipoFinanceiroConta = TIPO.CONTA_PAGAR;

            TipoFiltroData = FILTRO_DATA.QUITACAO;

            Fornecedor = fornecedor;

            // Vendedor, DiaBase, AdminCartao, Cfop and GrupoCliente get new instances, and
            // Situacao and Parcelamento get empty strings, so none of them starts null.
            // fornecedor, planoConta and centroCusto are stored as passed.
            Vendedor = new Funcionario();

            Situacao = string.Empty;

            DiaBase = new Util.Collections.IntRange();

            PlanoConta = planoConta;

            CentroCusto = centroCusto;

            AdminCartao = new AdministradoraCartao();

            Parcelamento = string.Empty;

            TipoCartao = FILTRO_CARTAO.TODOS;

            SituacaoEntrega = EntregueNaoEntregue.Todos;

            Ordem = ORDEM.NONE;

            ModeloDfe = 0;

            Cfop = new Cfop();

            GrupoCliente = new Grupo_Mala_Direta();
        }
    }
}
