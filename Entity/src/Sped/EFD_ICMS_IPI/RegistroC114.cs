using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C114: CUPOM FISCAL REFERENCIADO
    /// </summary>
    public class RegistroC114
    {
        /// <summary>
        /// Texto fixo contendo "C114"
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.1.1
        /// </summary>
        public string COD_MOD_002 { get; set; }
        /// <summary>
        /// Número de ordem seqüencial do ECF, atribuído pelo fabricante.
        /// </summary>
        public string ECF_FAB_003 { get; set; }
        /// <summary>
        /// Número de ordem seqüencial do ECF por usuário.
        /// </summary>
        public string ECF_CX_004 { get; set; }
        /// <summary>
        /// Número do documento inicial 
        /// Preenchimento: Campo num 
        /// -Para as Notas Fiscais de venda a consumidor – Modelo 2, informar o Número do COO inicial (último utilizado na redução Z). 
        /// -Para os Cupons Fiscais Emitidos por ECF / Cupons Fiscais de Venda e Cupons Fiscais – PDV / Bilhete de Passagem emitido por ECF (Modelo 2D) / Bilhete de Passagem emitido por ECF (Modelo 2E) – Informar o Número do COO final (último utilizado na redução Z) e GNF que acobertou a venda.
        /// </summary>
        public string NUM_DOC_005 { get; set; }
        /// <summary>
        /// Número do documento final 
        /// Preenchimento: Campo num 
        /// Para as Notas Fiscais de venda a consumidor – Modelo 2, informar o Número do COO final (último utilizado na Redução Z).
        /// </summary>
        public string NUM_DOC_006 { get; set; }
        /// <summary>
        /// The record counts as one only when REG_001 has text; a blank tag gives zero. NUM_DOC_005
        /// and NUM_DOC_006 hold the first and last document numbers as strings. Nothing here checks
        /// that the first is not greater than the last, or that both are numeric. Filling either
        /// number without the tag still leaves the record out of the totals.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
