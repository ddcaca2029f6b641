/*
 * Filter for the products-to-buy stock report. It passes the branch, classification collection,
 * inactive flag and Classificacao_Mercadologica to RelEstoqueParameter and keeps nothing else.
 */
using Entity.Collections;
using Util.Collections;

namespace Entity.Parameters.Reports.Estoque
{
    public class RelEstoqueProdutoComprarParameter : RelEstoqueParameter
    {
        public RelEstoqueProdutoComprarParameter(Filial filial, ClassificacaoCollection classificacaoCollection,
                                 bool inativo, Classificacao_Mercadologica classificacaoMercadologica) 
            : base(filial, classificacaoCollection, inativo, classificacaoMercadologica)
        {

        }
    }
}
