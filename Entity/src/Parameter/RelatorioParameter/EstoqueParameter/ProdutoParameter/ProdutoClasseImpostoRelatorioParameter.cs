/*
 * Adds an operation code, a state code and a tax class to the product report base parameters,
 * passing the shared filters to ProdutoRelatorioBaseParameter.
 */
using Entity.Collections;
namespace Entity.Parameter.RelatorioParameter.EstoqueParameter.ProdutoParameter
{
    public class ProdutoClasseImpostoRelatorioParameter : ProdutoRelatorioBaseParameter
    {
        public int Operacao { get; set; }
        public string Uf { get; set; }
        public ClasseImposto ClasseImposto { get; set; }
        /// <summary>
        /// operacao, uf and classeImposto are stored as given, with no check on range, format or
        /// null.
        /// </summary>
        public ProdutoClasseImpostoRelatorioParameter(Filial filial, Produto produto, ClassificacaoCollection classificacaoCollection, Classificacao_Mercadologica classificacaoMercadologica, int operacao, string uf, ClasseImposto classeImposto) : base(filial, produto, classificacaoCollection, classificacaoMercadologica, classeImposto)
        {
            this.Operacao = operacao;
            this.Uf = uf;
            this.ClasseImposto = classeImposto;
        }
    }
}
