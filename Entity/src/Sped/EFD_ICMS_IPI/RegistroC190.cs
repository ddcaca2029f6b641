using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C190: REGISTRO ANALÍTICO DO DOCUMENTO (CÓDIGO 01, 1B, 04 E 55)
    /// </summary>
    public class RegistroC190
    {
        /// <summary>
        /// Texto fixo contendo "C190".
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Código da situação tributária, conforme a Tabela indicada no item 4.3.1
        /// </summary>
        public string CST_ICMS_002 { get; set; }
        /// <summary>
        /// Código fiscal de operação e prestação
        /// </summary>
        public int CFOP_003 { get; set; }
        /// <summary>
        /// Alíquota do ICMS
        /// </summary>
        public decimal ALIQ_ICMS_004 { get; set; }
        /// <summary>
        /// Valor da operação na combinação de CST_ICMS, CFOP, e alíquota do ICMS.
        /// </summary>
        public decimal VL_OPR_005 { get; set; }
        /// <summary>
        /// Parte do valor da operação (campo 05), correspondente à base de cálculo do ICMS.
        /// </summary>
        public decimal VL_BC_ICMS_006 { get; set; }
        /// <summary>
        /// Valor do ICMS
        /// </summary>
        public decimal VL_ICMS_007 { get; set; }
        /// <summary>
        /// Valor da base de cálculo referente à substituição tributária.
        /// </summary>
        public decimal VL_BC_ICMS_ST_008 { get; set; }
        /// <summary>
        /// Valor do ICMS Retido por Substituição Tributária.
        /// </summary>
        public decimal VL_ICMS_ST_009 { get; set; }
        /// <summary>
        /// Parte do valor da operação (campo 05), que não integra a base de cálculo do ICMS.
        /// </summary>
        public decimal VL_RED_BC_010 { get; set; }
        /// <summary>
        /// Por combinação de CST_ICMS, CFOP e alíquota, o valor de IPI vinculado a operações dos itens.
        /// </summary>
        public decimal VL_IPI_011 { get; set; }
        /// <summary>
        /// Código de observação do lançamento fiscal
        /// </summary>
        public string COD_OBS_012 { get; set; }
        /// <summary>
        /// Counts one only when REG_001 holds text. The values are decimal, so an unset record
        /// still holds zeros and is told apart from a filled one only by its tag. Nothing here
        /// checks that VL_BC_ICMS_006 plus VL_RED_BC_010 stays within VL_OPR_005.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
