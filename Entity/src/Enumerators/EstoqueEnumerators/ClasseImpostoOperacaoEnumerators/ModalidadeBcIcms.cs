/*
 * ICMS base modality; Mva is zero, hence the default value.
 */
namespace Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators {

    public enum ModalidadeBcIcms {
        Mva = 0,
        Pauta = 1,
        PrecoTabelado = 2,
        ValorOperacao = 3
    }
}
