using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C141: VENCIMENTO DA FATURA (CÓDIGO 06), NOTA FISCAL/CONTA DE ENERGIA ELÉTRICA (CÓDIGO 66), NOTA FISCAL/CONTA DE 
    /// SERVIÇO DE COMUNICAÇÃO (CÓDIGO 21) E NOTA FISCAL/CONTA DE SERVIÇO DE COMUNICAÇÃO (CÓDIGO 22). Este registro tem como 
    /// finalidade detalhar as informações referentes ao vencimento de cada parcela da nota fiscal. Para cada ocorrência do Registro C140, 
    /// informar as ocorrências relacionadas do Registro C141.
    /// </summary>
    public class RegistroC141
    {
        /// <summary>
        /// Texto fixo contendo “C141”
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Campo preenchido com informação da parcela correspondente (Ex: 1, 2, 3, 4).
        /// </summary>
        public string NUM_PARC_002 { get; set; }
        /// <summary>
        /// Data de vencimento de cada fatura.
        /// Preenchimento: Campo num 
        /// Formato: DDMMAAAA
        /// </summary>
        public string DT_VCTO_003 { get; set; }
        /// <summary>
        /// Valor de cada fatura.
        /// Preenchimento: Campo txt. Se Nota Fiscal modelo 21, 22, 66 for regime de caixa, emitida por instituição do sistema financeiro, 
        /// de capitalização ou de seguros, de que trata o Convênio SINIEF s/nº, de 15 de dezembro de 1970, nos leasing não informar os 
        /// valores daí advindos, mas tão somente as contraprestações. Preenchimento do Campo txt(15,2): no caso de documentos relativos à 
        /// energia elétrica, a empresa poderá desconsiderar eventual ajuste para a mais no vencimento da fatura em vigor, caso o valor do 
        /// ajuste seja inferior a R$2,00. Quando a Nota Fiscal modelo 21 ou modelo 22 for regime de caixa, emitida por instituição do 
        /// sistema financeiro, de capitalização ou de seguros, de que trata o Convênio SINIEF s/nº, de 15 de dezembro de 1970, não 
        /// informar o valor daí advindo, mas a contraprestação.
        /// </summary>
        public string VL_PARC_004 { get; set; }
        /// <summary>
        /// Counts one only when REG_001 holds text, otherwise zero. Instalment number, due date and
        /// value are strings, with no numeric or DDMMAAAA check here. A C141 is counted by its
        /// parent C140 only when that parent's own tag is filled. A filled C141 under a blank C140
        /// therefore adds nothing to the totals.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
