/*
 * Web service ISS situations, 1 to 6; a numeric cast from TipoCstIss mismatches names.
 */
namespace Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators {
    public enum TipoCstIssWebservice {
        TributavelDentroMunicipio = 1,
        TributavelForaMunicipio = 2,
        Isento = 3,
        Imune = 4,
        SuspensoAcaoJudicial = 5,
        SuspensoAcaoAdministrativa = 6
    }
}
