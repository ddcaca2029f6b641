/*
 * Says whether a block carries data: 0 for a block with data, 1 for a block without.
 */
using System.ComponentModel;
namespace Entity.Enumerators {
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
        /// <summary>
        /// Every member from here on is an alias of one of the two values above, with that value's
        /// Description. Parsing or switching on them therefore yields only 0 or 1. A switch cannot
        /// list two aliases of the same value as separate cases, because they are duplicate labels.
        /// </summary>
        [Description("Bloco com dados informados")]
        COM_DADOS_BLOCO = BlocoComDadosInformado,
        [Description("Bloco com dados informados")]
        ComDados = BlocoComDadosInformado,
        [Description("Bloco com dados informados")]
        COM_DADOS = BlocoComDadosInformado,
        [Description("Bloco com dados informados")]
        BlocoComDados = BlocoComDadosInformado,
        [Description("Bloco sem dados informados")]
        BlocoSemDados = BlocoSemDadosInformado,
        [Description("Bloco sem dados informados")]
        SemDados = BlocoSemDadosInformado,
        [Description("Bloco sem dados informados")]
        SEM_DADOS_BLOCO = BlocoSemDadosInformado,
        [Description("Bloco sem dados informados")]
        SemDadosPeriodo = BlocoSemDadosInformado,
        [Description("Bloco sem dados informados")]
        INICIO_DO_PERIODO = BlocoSemDadosInformado,
       
    }
}
