/*
 * Per-branch inventory report filter. It forwards its four constructor arguments, in the same
 * order, to RelEstoqueParameter and declares no properties or defaults of its own.
 */
using Entity.Collections;
using Util.Collections;

namespace Entity.Parameters.Reports.Estoque
{
    public class RelEstoqueInventarioPorFilialParameter : RelEstoqueParameter
    {
        public RelEstoqueInventarioPorFilialParameter(Filial filial,
                                          ClassificacaoCollection classificacaoCollection,
                                          bool inativo, 
                                          Classificacao_Mercadologica classificacaoMercadologica)
           : base(filial, classificacaoCollection, inativo, classificacaoMercadologica) { }
    }
}
