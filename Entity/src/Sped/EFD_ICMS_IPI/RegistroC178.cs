using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C178: INFORMAÇÃO DA QUANTIDADE PAD
    /// </summary>
    public class RegistroC178
    {
        /// <summary>
        /// Texto fixo contendo “C178”
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Código da classe de enquadramento do produto.
        /// Fonte: Registro 0200, campo CL_ENQ
        /// </summary>
        public string CL_ENQ_002 { get; set; }
        /// <summary>
        /// Valor por unidade do produto, constante na tabela “Valores Padrão para Quantidade de Matéria-Prima” “VL_UNID”.
        /// </summary>
        public string VL_UNID_003 { get; set; }
        /// <summary>
        /// Valor em unidade (R$) do item 03: Emitir item: 
        /// 16 "U" (unidade de medida de matéria-prima), valor do campo 
        /// QUANT_PAD = VL_UNID * item 06
        /// </summary>
        public string QUANT_PAD_004 { get; set; }
        /// <summary>
        /// Counts one only when REG_001 holds text. QUANT_PAD_004 is a string and is not computed
        /// here from VL_UNID_003. The caller must fill it. The default instance created by C170
        /// counts as zero.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
