using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C177: INFORMAÇÃO DO SELO DE CONTROLE DO IPI
    /// </summary>
    public class RegistroC177
    {
        /// <summary>
        /// Texto fixo contendo “C177”
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Código do Selo de Controle IPI aplicado ao produto.
        /// </summary>
        public string COD_SELO_IPI_002 { get; set; }
        /// <summary>
        /// Quantidade do Selo de Controle IPI aplicado ao produto.
        /// </summary>
        public string QT_SELO_IPI_003 { get; set; }
        /// <summary>
        /// Counts one only when REG_001 is set. C170 always creates one blank instance of this
        /// class, which adds zero until its tag is filled.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
