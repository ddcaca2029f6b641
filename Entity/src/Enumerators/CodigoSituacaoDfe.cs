/*
 * Names the situation of a fiscal document with ten codes, 0 to 9, each with a Portuguese
 * Description, followed by many alias names that map other spellings onto those same ten codes.
 * Each alias repeats the Description of the member it points to, so a description read through any
 * name of a value gives the same text. Because several names share a value, turning a value back
 * into a name may return any of them, so compare by value, not by name.
 */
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

        /// <summary>
        /// Substituido is the highest code, 9; no member or alias is defined above it.
        /// </summary>
        [Description("Documento Fiscal Substiuído")]
        Substituido = 9,
        /// <summary>
        /// Aliases start here and none adds a new code. Counting Cancelada further down, value 2
        /// answers to seven names in all.
        /// </summary>
        [Description("Documento cancelado")]
        CANCELADA = Cancelado,
        [Description("Documento cancelado")]
        CANCELADO = Cancelado,
        [Description("Documento cancelado")]
        Autorizada_Cancelada = Cancelado,
        [Description("Documento cancelado")]
        Emitida_Cancelada = Cancelado,
        [Description("Documento cancelado")]
        Denegada_Cancelada = Cancelado,
        /// <summary>
        /// Both spellings of the extemporaneous cancellation point to 3.
        /// </summary>
        [Description("Escrituração extemporânea de documento cancelado")]
        CANCELADO_EXTEMPORANEO = CanceladoExtemporaneo,
        [Description("Escrituração extemporânea de documento cancelado")]
        CANCELADA_EXTEMPORANEA = CanceladoExtemporaneo,
        [Description("NF-e, NFC-e ou CT-e - denegado")]
        DENEGADO = Denegado,
        [Description("NF-e, NFC-e ou CT-e - denegado")]
        DENEGADA = Denegado,
        [Description("NF-e, NFC-e ou CT-e - Numeração inutilizada")]
        INUTILIZADO = Inutilizado,
        [Description("NF-e, NFC-e ou CT-e - Numeração inutilizada")]
        INUTILIZADA = Inutilizado,
        [Description("Documento regular")]
        REGULAR = Regular,
        /// <summary>
        /// The digits in these names are not their values: _00_Document_Regular is 0, while
        /// _05_Extemporaneo below is 1.
        /// </summary>
        [Description("Documento regular")]
        _00_Document_Regular = Regular,
        [Description("Escrituração extemporânea de documento regular")]
        RegularExtempestiva = RegularExtemporaneo,
        [Description("Escrituração extemporânea de documento regular")]
        _05_Extemporaneo = RegularExtemporaneo,
        [Description("Documento cancelado")]
        Cancelada = Cancelado,
        [Description("NF-e, NFC-e ou CT-e - denegado")]
        _02_Denegados = Denegado,
        /// <summary>
        /// Denegations inside and outside the delivery period both become 4, so the two cannot be
        /// told apart once held in this type.
        /// </summary>
        [Description("NF-e, NFC-e ou CT-e - denegado")]
        DenegadaDentroPerioPermitidoEntrega = Denegado,
        [Description("NF-e, NFC-e ou CT-e - denegado")]
        DenegadaForaPerioPermitidoEntrega = Denegado,
        [Description("NF-e, NFC-e ou CT-e - Numeração inutilizada")]
        Inutilizada = Inutilizado,

       
    }
}
