/*
 * Carries the filters shared by stock reports: a branch range, the no-sale and registration date
 * ranges, classifications, two price tables, a supplier, quantity limits and two orderings. The
 * constructor stores the branch, classifications, inactive flag and mercadological classification
 * as passed. It gives every other object property a new empty instance, so those are never null
 * after construction. Both ordering enums give several names to the same three numbers.
 */
using Util.Collections;
using Entity.Collections;
using System.ComponentModel;

namespace Entity.Parameters.Reports.Estoque
{
    /// <summary>
    /// Shared filters for stock reports. Filial, classification collection, inactive flag and
    /// mercadological classification come from the caller. The rest start empty.
    /// </summary>
    public class RelEstoqueParameter : ParameterReportBase
    {
        /// <summary>
        /// Aliases share numbers, e.g. POR_DESCRICAO equals NOME (3) and CODIGO_BARRA equals CODIGO
        /// (2). A switch cannot tell an alias from its base member, and case labels for both would
        /// not compile.
        /// </summary>
        public enum ORDEM_REL_ESTOQUE
        {
            [Description("Qtde")]
            QTDE = 1,
            [Description("Codigo")]
            CODIGO = 2,
            [Description("Nome")]
            NOME = 3,
            [Description("Codigo")]
            CODIGO_CRESCENTE = CODIGO,
            [Description("Codigo")]
            POR_CODIGO = CODIGO,
            [Description("Codigo")] CODIGO_BARRA = CODIGO,
            [Description("Qtde")]
            ESTOQUE_DECRESCENTE = QTDE,
            [Description("Qtde")]
            POR_QTDE = QTDE,
            [Description("Nome")]
            POR_DESCRICAO = NOME,
        }

        /// <summary>
        /// DATA_ASC is VALIDADE (1) and DESCRICAO is NOME (3); CODIGO has no alias.
        /// </summary>
        public enum ORDEM_REL_PRODUTO_VENCER
        {
            VALIDADE = 1,
            CODIGO = 2,
            NOME = 3,
            DATA_ASC = VALIDADE,
            DESCRICAO = NOME,
        }

        public Filial Filial
        {
            get; set;
        }

        public Filial FilialFinal
        {
            get; set;
        }

        public DateRange DataSemVenda
        {
            get;set;
        }

        public DateRange DataCadastro
        {
            get; set;
        }

        public ClassificacaoCollection ClassificacaoCollection
        {
            get;set;
        }

        public bool Inativo
        {
            get; set;
        }

        public bool Zerado
        {
            get;set;
        }

        public ORDEM_REL_ESTOQUE OrderBy
        {
            get;set;
        }

        public ORDEM_REL_PRODUTO_VENCER OrderByProdutoVencer
        {
            get; set;
        }

        public TabelaPreco TabelaPreco
        {
            get;set;
        }

        public TabelaPreco TabelaPreco2
        {
            get; set;
        }

        public Cli_For Fornecedor
        {
            get; set;
        }

        public Classificacao_Mercadologica ClassificacaoMercadologica
        {
            get; set;
        }

        /// <summary>
        /// QtdeRange and the nullable QtdeDe/QtdeAte coexist. The bounds start null, meaning no
        /// quantity limit.
        /// </summary>
        public IntRange QtdeRange
        {
            get; set;
        }

        public int? QtdeDe
        {
            get; set;
        }

        public int? QtdeAte
        {
            get; set;
        }

        public RelEstoqueParameter (Filial filial,
                                    ClassificacaoCollection classificacaoCollection,
                                    bool inativo, Classificacao_Mercadologica classificacaoMercadologica)
        {
            // Filial, ClassificacaoCollection and ClassificacaoMercadologica keep whatever the
            // caller passed, so a null argument leaves that property null.
            Filial = filial;

            FilialFinal = new Filial();

            DataSemVenda = new DateRange();

            DataCadastro = new DateRange();

            ClassificacaoCollection = classificacaoCollection;

            Inativo = inativo;

            // Zero-stock products are included by default.
            Zerado = true;

            // Default ordering is by quantity. OrderByProdutoVencer is a separate setting, used by
            // the expiry report.
            OrderBy = ORDEM_REL_ESTOQUE.QTDE;

            OrderByProdutoVencer = ORDEM_REL_PRODUTO_VENCER.VALIDADE;

            TabelaPreco = new TabelaPreco();

            TabelaPreco2 = new TabelaPreco();

            Fornecedor = new Cli_For();

            ClassificacaoMercadologica = classificacaoMercadologica;

            // QtdeRange gets a fresh IntRange while QtdeDe and QtdeAte stay null. These are
            // independent auto-properties, so setting one never updates the others, and a report
            // reads whichever it was written for.
            QtdeRange = new IntRange();

            QtdeDe = null;

            QtdeAte = null;
        }
    }
}
