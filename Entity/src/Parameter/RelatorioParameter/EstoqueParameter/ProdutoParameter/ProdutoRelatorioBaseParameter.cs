/*
 * Base parameters for product reports. The constructor stores branch, product, classification
 * collection and mercadological classification exactly as passed, and sets the ordering to NONE.
 */
using Entity.Collections;
using System.ComponentModel;
using Util;
using Util.Extensions;

namespace Entity.Parameter.RelatorioParameter.EstoqueParameter.ProdutoParameter
{
    public class ProdutoRelatorioBaseParameter : Entity.Parameters.Reports.ParameterReportBase
    {
        public Filial Filial { get; set; }
        public Produto Produto { get; set; }
        public ClassificacaoCollection ClassificacaoCollection { get; set; }
        public Entity.Classificacao_Mercadologica ClassificacaoMercadologica { get; set; }
        public ORDER OrderBy { get; set; }
        /// <summary>
        /// PRODUTO is an alias of NOME, both with value 2, so the two cannot be told apart once
        /// stored; NONE is 0 and has an empty description.
        /// </summary>
        public enum ORDER
        {
            [Description("")] NONE = 0,
            [Description("Codigo")] CODIGO = 1,
            [Description("Nome")] NOME = 2,
            [Description("Nome")]
            PRODUTO = NOME,
        }
        /// <summary>
        /// Filial is kept in this class's own property; this constructor does not assign
        /// ReportBase.
        /// </summary>
        public ProdutoRelatorioBaseParameter(Filial filial, Produto produto, ClassificacaoCollection classificacaoCollection, Classificacao_Mercadologica classificacaoMercadologica, ClasseImposto classeImposto)
        {
            this.Filial = filial;
            this.Produto = produto;
            this.ClassificacaoCollection = classificacaoCollection;
            this.ClassificacaoMercadologica = classificacaoMercadologica;
            this.OrderBy = ORDER.NONE;
        }

    }
}
