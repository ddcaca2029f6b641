using System.ComponentModel;

namespace Entity.Enumerators {
    /// <summary>
    /// Fiscal document situation codes. The numeric values are the codes that get written, so keep
    /// them as they are.
    /// </summary>
    public enum CodigoSituacaoDfe {

        [Description("Documento regular")]
        Regular = 0,

        [Description("Escrituração extemporânea de documento regular")]
        RegularExtemporaneo = 1,

        [Description("Documento cancelado")]
        Cancelado = 2,

        [Description("Escrituração extemporânea de documento cancelado")]
        CanceladoExtemporaneo = 3,

        [Description("NF-e, NFC-e ou CT-e - denegado")]
        Denegado = 4,

        [Description("NF-e, NFC-e ou CT-e - Numeração inutilizada")]
        Inutilizado = 5,

        [Description("Documento Fiscal Complementar")]
        Complementar = 6,

        [Description("Escrituração extemporânea de documento complementar")]
        Desefetivado = 7,

        [Description("Documento Fiscal emitido com base em Regime Especial ou Norma Específica")]
        RegimeEspecial = 8,

        [Description("Documento Fiscal Substiuído")]
        Substituido = 9

       
    }
}
