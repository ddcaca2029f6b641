/*
 * ICMS-ST base modalities numbered 0 to 5, with Tabelado as default zero.
 */
namespace Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators {
    public enum ModalidadeBcIcmsSt {
        Tabelado = 0,
        ListaNegativa = 1,
        ListaPositiva = 2,
        ListaNeutra = 3,
        Mva = 4,
        Pauta = 5
    }
}
