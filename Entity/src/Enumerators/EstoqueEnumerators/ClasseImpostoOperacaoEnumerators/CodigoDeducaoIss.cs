/*
 * ISS deduction codes; SemDeducoes is zero and OutrasDeducoes is 99, so the values are not
 * contiguous.
 */
namespace Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators {
    public enum CodigoDeducaoIss {
        SemDeducoes = 0,
        Materiais = 1,
        SubempreitadaMaoDeObra = 2,
        Servicos = 3,
        ProducaoExterna = 4,
        AlimentacaoBebidas = 5,
        ReembolsoDespesas = 6,
        RepasseConsorciado = 7,
        RepassePlanoSaude = 8,
        OutrasDeducoes = 99
    }
}
