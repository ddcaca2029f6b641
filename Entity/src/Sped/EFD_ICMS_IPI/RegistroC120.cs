using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C120: INFORMAÇÃO COMPLEMENTAR DA DECLARAÇÃO DE IMPORTAÇÃO (CÓDIGO 05).
    /// </summary>
    public class RegistroC120
    {
        /// <summary>
        /// Texto fixo contendo “C120”
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Código do documento de importação: 
        /// 0 - Declaração de Importação 
        /// 1 - Declaração Simplificada de Importação 
        /// 2 - Declaração de Admissão Temporária
        /// </summary>
        public string COD_DOC_IMP_002 { get; set; }
        /// <summary>
        /// Número do Documento “DI”, “DSI” ou “DA”
        /// </summary>
        public string NUM_DOC_IMP_003 { get; set; }
        /// <summary>
        /// Valor do PIS pago em documento de arrecadação
        /// </summary>
        public string PIS_IMP_004 { get; set; }
        /// <summary>
        /// Valor do COFINS pago em documento de arrecadação
        /// </summary>
        public string COFINS_IMP_005 { get; set; }
        /// <summary>
        /// Número do Ato Concessório de Drawback, quando houver.
        /// </summary>
        public string NUM_ACDRAW_006 { get; set; }
        /// <summary>
        /// Counts one line only when REG_001 is filled, otherwise zero. PIS and COFINS amounts are
        /// strings, so their decimal formatting must be done before they are assigned. This record
        /// has no children, so its count is at most one.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
