/*
 * Which date filters entries: Gravacao 0, Emissao 1, Recebimento 2.
 */
namespace Entity.Enumerators.SintegraEnumerators {
    public enum FiltroDataEntrada {
        Gravacao,
        Emissao,
        Recebimento
    }
}
