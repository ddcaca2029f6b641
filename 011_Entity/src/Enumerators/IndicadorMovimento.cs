using System.ComponentModel;
namespace Entity.Enumerators {
    /// <summary>
    /// The numeric value is the block movement indicator that is written out. Zero means the block
    /// has data.
    /// </summary>
    public enum IndicadorMovimento {

        /// <summary>
        /// 0 – Bloco com dados informados
        /// </summary>
        [Description("Bloco com dados informados")]
        BlocoComDadosInformado = 0,

        /// <summary>
        /// 1 – Bloco sem dados informados;
        /// </summary>
        [Description("Bloco sem dados informados")]
        BlocoSemDadosInformado = 1,
       
    }
}
