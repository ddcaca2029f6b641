using System.ComponentModel;

namespace Util.Enumerators
{
    /// <summary>
    /// Which date of a record a report or search filters by.
    /// </summary>
    public enum TipoData
    {
        [Description("Emissão")]
        EMISSAO = 0,
        Emissao = EMISSAO,
        [Description("Data de entrada")]
        DataEntrada = 1,
        [Description("Data de saída")]
        DataSaida = 2,
        [Description("Competência fiscal de entrada")]
        CompetenciaFiscalEntrada = 3
    }
}
