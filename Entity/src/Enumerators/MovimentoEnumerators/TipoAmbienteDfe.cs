/*
 * None holds the default 0, so Producao is 1 and Homologacao 2.
 */
namespace Entity.Enumerators.MovimentoEnumerators {
    public enum TipoAmbienteDfe {
        None,
        Producao,
        Homologacao
    }
}
