/*
 * Filter for the products-to-expire stock report. All four constructor arguments go unchanged to
 * RelEstoqueParameter, and the class adds no members.
 */
using Entity.Collections;
using Util.Collections;

namespace Entity.Parameters.Reports.Estoque
{
    public class RelEstoqueProdutoVencerParameter : RelEstoqueParameter
    {
        public RelEstoqueProdutoVencerParameter(Filial filial, ClassificacaoCollection classificacaoCollection,
                                bool inativo, Classificacao_Mercadologica classificacaoMercadologica)
            : base(filial, classificacaoCollection, inativo, classificacaoMercadologica) { }
    }
}
