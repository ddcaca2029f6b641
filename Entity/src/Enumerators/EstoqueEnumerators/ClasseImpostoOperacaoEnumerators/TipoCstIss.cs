/*
 * ISS situations numbered 1 to 7; TipoCstIssWebservice gives the same names other numbers.
 */
namespace Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators {
    public enum TipoCstIss {
        Isento = 1,
        Imune = 2,
        NaoIncidencia = 3,
        NaoTributavel = 4,
        Retido = 5,
        TributavelDentroMunicipio = 6,
        TributavelForaMunicipio = 7
    }
}
