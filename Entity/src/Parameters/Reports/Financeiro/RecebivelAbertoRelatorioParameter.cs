/*
 * Gathers the filters for a report of open receivables. The constructor builds ReportBase from the
 * branch and period and copies each other argument into its property. Ordem is typed by
 * ORDEM_RECEBIVEIS_ABERTO, while the grouping is kept as a number matched against REL_AGRUPAMENTO.
 * Properties can be reassigned after construction.
 */
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.ComponentModel;
using Entity.Collections;

namespace Entity.Parameters.Reports.Financeiro
{
    /// <summary>
    /// Most filters are kept exactly as passed, so null arguments stay null. Only DiaBase and
    /// GrupoCliente are always created here.
    /// </summary>
    public class RecebivelAbertoRelatorioParameter : ParameterReportBase
    {
        /// <summary>
        /// NONE is 0, so an unassigned Ordem is NONE. The values run NOTA 1, DATA_EMISSAO 2,
        /// DATA_VENCIMENTO 3, CODIGO 4 and NOME 5, and every alias below reuses one of them.
        /// </summary>
        public enum ORDEM_RECEBIVEIS_ABERTO
        {
            [Description("Nenhum")]
            NONE,
            [Description("Nota")]
            NOTA,
            [Description("Data de emissão")]
            DATA_EMISSAO,
            [Description("Data de vencimento")]
            DATA_VENCIMENTO,
            [Description("Código")]
            CODIGO,
            [Description("Nome")]
            NOME,
            [Description("Código")]
            ORDEM_COD_CLIENTE = CODIGO,
            [Description("Data de emissão")]
            ORDEM_EMISSAO = DATA_EMISSAO,
            [Description("Nome")]
            ORDEM_NOME_CLIENTE = NOME,
            [Description("Nota")]
            ORDEM_NOTA_FISCAL = NOTA,
            [Description("Data de vencimento")]
            ORDEM_VENCIMENTO = DATA_VENCIMENTO,
            /// <summary>
            /// Each alias carries the same Description as the member it equals, so a Description
            /// read by value gives the same text whichever name was used.
            /// </summary>
            [Description("Nome")] Cliente = NOME,
            [Description("Data de emissão")] Emissao = DATA_EMISSAO,
            [Description("Data de vencimento")] Vencimento = DATA_VENCIMENTO,
            /// <summary>
            /// The explicit 6 and 7 follow NOME (5), so they clash with no earlier value.
            /// </summary>
            [Description("Plano de contas")] Plano_conta = 6,
            [Description("Dia base")] DiaBase = 7,
        }

        /// <summary>
        /// Starts at 1, so an Agrupamento value of 0 matches no member.
        /// </summary>
        public enum REL_AGRUPAMENTO
        {
            /// <summary>
            /// POR_VENCIMENTO is 1 and the rest count up to POR_PLANO_CONTAS at 7.
            /// </summary>
            POR_VENCIMENTO = 1,
            POR_EMISSAO,
            POR_CLIENTE,
            POR_CLIENTE_RESUMIDO,
            POR_DIA_BASE,
            POR_VENDEDOR,
            POR_PLANO_CONTAS,
            /// <summary>
            /// REL_AGRUPAMENTO.DiaBase equals POR_DIA_BASE (5), while
            /// ORDEM_RECEBIVEIS_ABERTO.DiaBase is 7, so the two same-named members are not
            /// interchangeable.
            /// </summary>
            VENCIMENTO = POR_VENCIMENTO,
            DiaBase = POR_DIA_BASE,
        }

        public string Tipo { get; set; }
        public Cli_For Cliente { get; set; }
        public Funcionario Vendedor { get; set; }
        public string Situacao { get; set; }
        /// <summary>
        /// Held as a plain int rather than REL_AGRUPAMENTO, so any integer is accepted here.
        /// </summary>
        public int Agrupamento { get; set; }
        /// <summary>
        /// No constructor parameter feeds this; it starts as a new default IntRange and is set
        /// afterwards if needed.
        /// </summary>
        public Util.Collections.IntRange DiaBase { get; set; }
        public AdministradoraCartao AdministradoraCartao { get; set; }
        /// <summary>
        /// The caller's list itself is stored, not a copy, so later changes to that list show here.
        /// </summary>
        public List<string> TiposParcelamento { get; set; }
        /// <summary>
        /// Kept as a plain int with no range check.
        /// </summary>
        public int TipoCartao { get; set; }
        public bool IncluiInativo { get; set; }
        public PlanoConta1 PlanoConta { get; set; }
        public ORDEM_RECEBIVEIS_ABERTO Ordem { get; set; }
        public Cidades Cidade { get; set; }
        /// <summary>
        /// Not a constructor parameter; starts as a new empty Grupo_Mala_Direta and is set
        /// afterwards.
        /// </summary>
        public Grupo_Mala_Direta GrupoCliente { get; set; }

        /// <summary>
        /// Cliente comes last in the argument list, though its property is declared second, so
        /// positional calls must keep this order.
        /// </summary>
        public RecebivelAbertoRelatorioParameter(Entity.Filial filial, Util.Collections.DateRange dateRange,
            Funcionario vendedor, AdministradoraCartao administradoraCartao, string situacao,
            int agrupamento, string tipo, List<string> tiposParcelamento, int tipoCartao,
            bool incluiInativo, PlanoConta1 planoConta, ORDEM_RECEBIVEIS_ABERTO ordem, Cidades cidade,Cli_For cliente)
        {
            ReportBase = new ReportBaseColletion(filial, dateRange);
            Vendedor = vendedor;
            AdministradoraCartao = administradoraCartao;
            Situacao = situacao;
            Agrupamento = agrupamento;
            Tipo = tipo;
            TiposParcelamento = tiposParcelamento;
            TipoCartao = tipoCartao;
            IncluiInativo = incluiInativo;
            Cliente = cliente;
            DiaBase = new Util.Collections.IntRange();
            PlanoConta = planoConta;
            Ordem = ordem;
            Cidade = cidade;
            GrupoCliente = new Grupo_Mala_Direta();
        }
    }

}
