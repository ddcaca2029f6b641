using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Complemento da Operação de Importação.
    /// </summary>
    public class RegistroC120
    {
        /// <summary>
        /// Texto fixo contendo "C120"
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Código indicador do tipo de documento de importação: 0- Documento de Importação; 1- DSI.
        /// Valores válidos: [0,1]
        /// </summary>
        public string COD_DOC_IMP_002 { get; set; }

        /// <summary>
        /// Número do documento de Importação: Nos casos de importação direta, informar o número da Declaração de Importação (DI). Nos casos de importação por conta e ordem de terceiros, informar o número da Declaração de Importação de Terceiros (DI-T). Nos casos de importação por encomenda, informar o número da Declaração de Importação da Encomendante (DI-E).
        /// </summary>
        public string NUM_DOC_IMP_003 { get; set; }

        /// <summary>
        /// Valor do PIS/PASEP- Importação.
        /// </summary>
        public decimal VL_PIS_IMP_004 { get; set; }

        /// <summary>
        /// Valor da COFINS- Importação.
        /// </summary>
        public decimal VL_COFINS_IMP_005 { get; set; }

        /// <summary>
        /// Numerário de acordo com o regime Aduaneiro Atual (RAW)
        /// </summary>
        public decimal NUM_ACD_RAW_006 { get; set; }

        /// <summary>
        /// A leaf record counted as one line when REG_001 is filled; the decimal fields carry no
        /// weight in the count.
        /// </summary>
        public int QuantRegistros
        {
            get { return REG_001.isEmpty() ? 0 : 1; }
        }

    }
}
