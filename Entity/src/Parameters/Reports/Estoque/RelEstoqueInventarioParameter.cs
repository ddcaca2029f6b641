/*
 * Inventory report filter whose constructor forwards the branch, Classificacao collection,
 * inactive flag and Classificacao_Mercadologica unchanged to RelEstoqueParameter, adding no state.
 */
using Entity.Collections;
using Util.Collections;

namespace Entity.Parameters.Reports.Estoque 
{
    public class RelEstoqueInventarioParameter : RelEstoqueParameter
    {
        public RelEstoqueInventarioParameter(Filial filial,
                                          ClassificacaoCollection classificacaoCollection,
                                          bool inativo, Classificacao_Mercadologica classificacaoMercadologica)
           : base(filial, classificacaoCollection, inativo, classificacaoMercadologica) { }
    }
}
