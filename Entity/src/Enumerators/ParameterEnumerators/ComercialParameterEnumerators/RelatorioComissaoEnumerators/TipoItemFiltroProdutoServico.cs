/*
 * Filter item types; None is 0, Produto 1, Servico 2.
 */
namespace Entity.Enumerators.ParameterEnumerators.ComercialParameterEnumerators.RelatorioComissaoEnumerators {
    public enum TipoItemFiltroProdutoServico {
        None,
        Produto,
        Servico,
    }
}
