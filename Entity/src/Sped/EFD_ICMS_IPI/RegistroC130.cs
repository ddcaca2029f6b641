using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C130: ISSQN, IRRF E DEMAIS RETENÇÕES DOCUMENTO
    /// </summary>
    public class RegistroC130
    {
        /// <summary>
        /// Texto fixo contendo “C130”
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Valor dos serviços não-tributados pelo ICMS
        /// </summary>
        public string VL_SERV_NT_002 { get; set; }
        /// <summary>
        /// Valor da base de cálculo do ISSQN
        /// </summary>
        public string VL_BC_ISSQN_003 { get; set; }
        /// <summary>
        /// Valor do ISSQN
        /// </summary>
        public string VL_ISSQN_004 { get; set; }
        /// <summary>
        /// Valor da base de cálculo do IRRF
        /// </summary>
        public string VL_BC_IRRF_005 { get; set; }
        /// <summary>
        /// Valor do IRRF
        /// </summary>
        public string VL_IRRF_006 { get; set; }
        /// <summary>
        /// Valor da base de cálculo da retenção da Previdência Social
        /// </summary>
        public string VL_BC_PREV_007 { get; set; }
        /// <summary>
        /// Valor da retenção da Previdência Social
        /// </summary>
        public string VL_PREV_008 { get; set; }

        /// <summary>
        /// Counts one only when REG_001 holds text; a blank tag gives zero. All retention bases and
        /// amounts are strings and are not summed or checked against one another here. The count
        /// never exceeds one because this record has no child records.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
