using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Documentos de Importação Relativos ao Ressarcimento de PIS/PASEP e COFINS na Aquisição de Bens ou Serviços Importados.
    /// </summary>
    public class RegistroC199
    {
        /// <summary>
        /// Texto fixo contendo "C199"
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Código indicador do tipo de documento de importação:
        /// 0- Documento de Importação
        /// 1- DSI
        /// </summary>
        public int COD_DOC_IMP_002 { get; set; }

        /// <summary>
        /// Número do documento de Importação:
        /// Nos casos de importação direta, informar o número da Declaração de Importação (DI).
        /// Nos casos de importação por conta e ordem de terceiros, informar o número da Declaração de Importação de Terceiros (DI-T).
        /// Nos casos de importação por encomenda, informar o número da Declaração de Importação da Encomendante (DI-E). 
        /// </summary>
        public string NUM_DOC_IMP_003 { get; set; }

        /// <summary>
        /// Valor do PIS/PASEP–Importação
        /// </summary>
        public decimal VL_PIS_IMP_004 { get; set; }

        /// <summary>
        /// Valor da COFINS–Importação
        /// </summary>
        public decimal VL_COFINS_IMP_005 { get; set; }

        /// <summary>
        /// Numerário de acordo com o Regime Aduaneiro Atual (RAW).
        /// </summary>
        public string NUM_ACDRAW_006 { get; set; }

        /// <summary>
        /// A leaf record counted as one line only when REG_001 is filled.
        /// </summary>
        public int QuantRegistros
        {
            get { return REG_001.isEmpty() ? 0 : 1; }
        }

    }
}
