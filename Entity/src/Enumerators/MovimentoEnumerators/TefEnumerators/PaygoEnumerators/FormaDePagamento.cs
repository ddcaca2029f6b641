/*
 * Values are distinct powers of two, so combinations like Cartao | Cheque = 5 stay unambiguous.
 */
namespace Entity.Enumerators.MovimentoEnumerators.TefEnumerators.PaygoEnumerators {
    public enum FormaDePagamento {
        Cartao = 1,
        Dinheiro = 2,
        Cheque = 4,
        CarteiraDigital = 8
    }
}
