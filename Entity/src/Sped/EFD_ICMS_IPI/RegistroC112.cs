using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C112: INFORMAÇÃO DAS GUIAS DE ARRECADAÇÃO REFERENTES À OPERAÇÃO (CÓDIGO 02)
    /// </summary>
    public class RegistroC112
    {
        /// <summary>
        /// Texto fixo contendo "C112"
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Código da receita referente ao tributo, de acordo com codificação própria da unidade 
        /// da federação de destino da mercadoria, a ser divulgado no Portal de SPED Fiscal. 
        /// Formato N1
        /// </summary>
        public string COD_DA_002 { get; set; }
        /// <summary>
        /// Sigla da unidade da federação onde foi emitida a guia de arrecadação. 
        /// Geralmente se refere ao recolhimento do DIFAL do ICMS co-participação. 
        /// Preenchimento: Informar a sigla da unidade da federação. 
        /// Formato: C2
        /// </summary>
        public string UF_003 { get; set; }
        /// <summary>
        /// Número do documento de arrecadação. 
        /// Preenchimento: Informar o número do documento de arrecadação.
        /// </summary>
        public string NUM_DA_004 { get; set; }
        /// <summary>
        /// Código de autenticação do pagamento do DA. 
        /// Preenchimento: Informar o código de autenticação do DA, se houver
        /// </summary>
        public string COD_AUT_005 { get; set; }
        /// <summary>
        /// Valor constante no documento de arrecadação. 
        /// Preenchimento: Informar o valor referente ao documento de arrecadação.
        /// </summary>
        public string VL_DA_006 { get; set; }
        /// <summary>
        /// Data de vencimento do documento de arrecadação. 
        /// Formato: DDMMAAAA
        /// </summary>
        public string DT_VCTO_007 { get; set; }
        /// <summary>
        /// Data do pagamento do documento de arrecadação. 
        /// Formato: DDMMAAAA
        /// </summary>
        public string DT_PGTO_008 { get; set; }
        /// <summary>
        /// Counts this record as one line of the file only when REG_001 holds text; an empty or
        /// unset tag makes the record count as zero, so a record left blank adds nothing to the
        /// block totals. This record has no child lists, so the count is never more than one. Every
        /// value here is kept as a string, so formatting of amounts and dates such as DDMMAAAA is
        /// up to whoever fills the fields.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
