using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C171: ARMAZENAMENTO DE COMBUSTÍVEIS
    /// </summary>
    public class RegistroC171
    {
        /// <summary>
        /// Texto fixo contendo “C171”
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Número do tanque onde foi realizado o armazenamento do combustível.
        /// </summary>
        public string NUM_TANQUE_002 { get; set; }
        /// <summary>
        /// Quantidade armazenada no tanque.
        /// Preenchimento: Campo num. Deverá ser a quantidade com todas as casas decimais = 3 (centésimo de litro), 
        /// sem arredondamento.
        /// </summary>
        public string QTDE_003 { get; set; }
        /// <summary>
        /// Counts one only when REG_001 is set. QTDE_003 is a string, so keeping three decimals
        /// without rounding is up to the caller. An empty tag yields zero.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
