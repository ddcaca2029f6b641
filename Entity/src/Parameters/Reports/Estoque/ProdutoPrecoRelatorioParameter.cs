/*
 * Holds the filter and sort choices of product price reports, and the price-change, price-list and
 * promotion parameter classes derive from it without adding anything. The constructor takes only
 * the price table and gives every other property a default: an empty date range, code order, fresh
 * empty filter objects and false flags. Callers then overwrite the properties they need before the
 * object reaches the report.
 */
using Entity.Collections;
using System.ComponentModel;
using Util.Collections;

namespace Entity.Parameters.Reports.Estoque
{
    public class ProdutoPrecoRelatorioParameter : ParameterReportBase
    {
        /// <summary>
        /// Several names share each value: CODIGO, Codigo, Referencia and PADRAO are all 1, and
        /// Nome and DESCRICAO both equal NOME (2). Aliases carry the same Description text, so
        /// reading it through any name gives the same label. Because the values coincide, a switch
        /// cannot list two aliases as separate cases, and ToString on a shared value may return any
        /// of its names.
        /// </summary>
        public enum ORDEM_REL
        {
            [Description("Código")]
            CODIGO = 1,
            [Description("Nome")]
            NOME = 2,
            [Description("Data")]
            DATA_ALTERACAO = 3,
            [Description("Código")]
            Codigo = CODIGO,
            [Description("Código")]
            Referencia = CODIGO,
            [Description("Código")]
            PADRAO = CODIGO,
            [Description("Nome")]
            Nome = NOME,
            [Description("Nome")]
            DESCRICAO = NOME,
            [Description("Data")]
            DataPromocao = DATA_ALTERACAO,
            [Description("Data")]
            DataReajuste = DATA_ALTERACAO,
        }

        public DateRange Data
        {
            get;set;
        }

        public bool QtdePositiva
        {
            get; set;
        }

        public bool Estoque
        {
            get; set;
        }

        public ORDEM_REL OrderBy
        {
            get; set;
        }

        public TabelaPreco TabelaPreco
        {
            get; set;
        }

        public Funcionario FuncionarioAlteracao
        {
            get;set;
        }

        public Produto ProdutoSearched
        {
            get;set;
        }
        
        public ClassificacaoCollection Classificacao
        {
            get;set;
        }

        public Classificacao_Mercadologica ClassificacaoMercadologica
        {
            get; set;
        }

        public bool ProdutosDeBalanca
        {
            get; set;
        }

        public bool ProdutosInativos
        {
            get; set;
        }

        public bool ProdutosBloqueadoVenda
        {
            get;set;
        }

        public bool ProdutosBloqueadoMovimento
        {
            get; set;
        }

        public ClasseImposto ClasseImposto
        {
            get; set;
        }

        public Unidades Unidades
        {
            get; set;
        }

        public bool ProdutosFabricados
        {
            get; set;
        }

        public bool Insumo
        {
            get; set;
        }

        public bool Adicionais
        {
            get; set;
        }

        public bool Kit
        {
            get; set;
        }

        public bool Combinado
        {
            get; set;
        }
        public bool Desagregado
        {
            get; set;
        }

        public bool Ecommerce
        {
            get; set;
        }

        public Area_Impressao AreaImpressao
        {
            get; set;
        }

        /// <summary>
        /// Reference-type filters get new, empty instances rather than null, so they are non-null
        /// after construction; tabelaPreco is stored as passed, with no check.
        /// </summary>
        public ProdutoPrecoRelatorioParameter(TabelaPreco tabelaPreco)
        {
            Data = new DateRange();
            // QtdePositiva is the only flag that starts true; every product-kind and status flag
            // below begins false.
            QtdePositiva = true;
            Estoque = false;
            OrderBy = ORDEM_REL.CODIGO;
            TabelaPreco = tabelaPreco;
            FuncionarioAlteracao = new Funcionario();
            ProdutoSearched = new Produto();
            Classificacao = new ClassificacaoCollection();
            ClassificacaoMercadologica = new Classificacao_Mercadologica();

            ProdutosDeBalanca = false;
            ProdutosInativos = false;
            ProdutosBloqueadoVenda = false;
            ProdutosBloqueadoMovimento = false;
            ClasseImposto = new ClasseImposto();
            Unidades = new Unidades();
            ProdutosFabricados = false;
            Insumo = false;
            Adicionais = false;
            Kit = false;
            Combinado = false;
            Desagregado = false;
            Ecommerce = false;

            AreaImpressao = new Area_Impressao();
        }
    }
}
