using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C310: DOCUMENTOS FISCAIS CANCELADOS – NFCE, CÓDIGO 2.
    /// Este registro tem como finalidade detalhar as informações dos documentos fiscais (NFC Modelo 2 – Cupom fiscal) 
    /// que foram cancelados no dia. Ou seja, detalhar os COO’s das notas fiscais que foram canceladas no dia.
    /// </summary>
    public class RegistroC310
    {
        /// <summary>
        /// Texto fixo contendo “C310”.
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Número do documento fiscal (COO) cancelado.
        /// Preenchimento: Campo num.
        /// </summary>
        public string NUM_DOC_CANC_002 { get; set; }
        /// <summary>
        /// Counts one only when REG_001 holds text. The cancelled number is a string, so there is
        /// no range check against the parent C300.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
