/*
 * Check outcomes, each tagged with a one-letter Description code (N, C, P, F); None is the default
 * 0 with an empty code.
 */
namespace Entity.Enumerators.MovimentoProdutoEnumerators {
    public enum CoresConferencia {
        [System.ComponentModel.Description("")]
        None,
        [System.ComponentModel.Description("N")]
        NaoConfere,
        [System.ComponentModel.Description("C")]
        Confere,
        [System.ComponentModel.Description("P")]
        Passou,
        [System.ComponentModel.Description("F")]
        Faltou
    }
}
