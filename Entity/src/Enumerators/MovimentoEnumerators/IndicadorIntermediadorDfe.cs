/*
 * Operation without an intermediary is 0; through a site or third parties is 1.
 */
namespace Entity.Enumerators.MovimentoEnumerators {
    public enum IndicadorIntermediadorDfe {
        OperacaoSemIntermediador,
        OperacaoEmSiteOuTerceiros
    }
}
