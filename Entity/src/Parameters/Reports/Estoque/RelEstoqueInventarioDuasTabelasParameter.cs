/*
 * Inventory report filter for the two-tables form. The constructor hands the branch,
 * classification collection, inactive flag and Classificacao_Mercadologica straight to
 * RelEstoqueParameter and adds no state of its own.
 */
using Entity.Collections;
using Util.Collections;

namespace Entity.Parameters.Reports.Estoque
{
    public class RelEstoqueInventarioDuasTabelasParameter : RelEstoqueParameter
    {
        public RelEstoqueInventarioDuasTabelasParameter(Filial filial,
                                          ClassificacaoCollection classificacaoCollection,
                                          bool inativo, 
                                          Classificacao_Mercadologica classificacaoMercadologica)
           : base(filial, classificacaoCollection, inativo, classificacaoMercadologica) { }
    }
}
