using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C174: ARMAZENAMENTO DE PRODUTOS
    /// </summary>
    public class RegistroC174
    {
        /// <summary>
        /// Texto fixo contendo “C174”
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Indicador de operação de armazenagem ou retirada do produto: 
        /// 0 – Armazenagem 
        /// 1 – Retirada
        /// </summary>
        public string IND_ARM_002 { get; set; }
        /// <summary>
        /// Número de identificação atribuída pelo armazém.
        /// </summary>
        public string NUM_ARM_003 { get; set; }
        /// <summary>
        /// Descrição complementar (livre)
        /// </summary>
        public string DESCR_COMPL_004 { get; set; }
        /// <summary>
        /// Counts one line only when REG_001 holds text; a blank tag gives zero. The storage
        /// indicator is a string, so values other than those listed above are not rejected here.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
