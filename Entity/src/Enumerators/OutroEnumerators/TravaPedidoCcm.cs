/*
 * Lock flag coded "0" or "1"; SIM aliases Travado, sharing value 1 and code.
 */
namespace Entity.Enumerators.OutroEnumerators {
    public enum TravaPedidoCcm {
        [System.ComponentModel.Description("0")]
        NaoTravado,
        [System.ComponentModel.Description("1")]
        Travado,
        [System.ComponentModel.Description("1")]
        SIM = Travado
    }
}
