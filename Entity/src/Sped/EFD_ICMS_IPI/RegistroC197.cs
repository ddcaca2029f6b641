using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C197: Outras Obrigações Tributárias, Ajustes e Informações de valores provenientes de 
    /// Documento Fiscal.
    /// </summary>
    public class RegistroC197
    {
        /// <summary>
        /// Texto fixo contendo “C197”.
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Código do ajuste (campo 02 do Reg. 0220)
        /// </summary>
        public string COD_AJ_002 { get; set; }
        /// <summary>
        /// 2 Descrição complementar (livre).
        /// </summary>
        public string DESCR_COMPL_AJ_003 { get; set; }
        /// <summary>
        /// Código do item (campo 02 do Reg. 0200), quando aplicável.
        /// </summary>
        public string COD_ITEM_004 { get; set; }
        /// <summary>
        /// Valor da base de cálculo do ICMS
        /// </summary>
        public string VL_BC_ICMS_005 { get; set; }
        /// <summary>
        /// Alíquota do ICMS
        /// </summary>
        public string ALIQ_ICMS_006 { get; set; }
        /// <summary>
        /// Valor, resultante da aplicação da alíquota caso seja operação aritmética de multiplicação do movto_c197.
        /// </summary>
        public decimal VL_ICMS_007 { get; set; }
        /// <summary>
        /// Outros valores do ajuste.
        /// </summary>
        public string VL_OUTROS_008 { get; set; }
        /// <summary>
        /// Counts one only when REG_001 is set. VL_ICMS_007 is decimal while the other values are
        /// strings, so an unset record holds 0 there. That value does not affect the count.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
