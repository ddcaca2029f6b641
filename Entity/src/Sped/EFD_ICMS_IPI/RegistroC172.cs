using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C172: OPERAÇÕES COM ISSQN
    /// </summary>
    public class RegistroC172
    {
        /// <summary>
        /// Texto fixo contendo “C172”
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Valor da base de cálculo do ISSQN.
        /// </summary>
        public string VL_BC_ISSQN_002 { get; set; }
        /// <summary>
        /// Alíquota do ISSQN.
        /// </summary>
        public string ALIQ_ISSQN_003 { get; set; }
        /// <summary>
        /// Valor do ISSQN.
        /// </summary>
        public string VL_ISSQN_004 { get; set; }
        /// <summary>
        /// Counts one only when REG_001 holds text. C170 always creates one empty instance of this
        /// class. That default adds zero until its tag is filled.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
