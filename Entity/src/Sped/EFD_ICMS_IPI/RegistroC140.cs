using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C140: FATURA (CÓDIGO 06), NOTA FISCAL/CONTA DE ENERGIA ELÉTRICA (CÓDIGO 66), NOTA FISCAL 
    /// SERVIÇO DE COMUNICAÇÃO (CÓDIGO 21) E NOTA FISCAL/CONTA DE SERVIÇO DE COMUNICAÇÃO (CÓDIGO 22)
    /// Este registro tem como finalidade detalhar as informações financeiras da nota fiscal e é completado pelo registro C141. 
    /// A principal alteração no layout deste registro ocorreu no campo NUM_TIT, que passou a ter no máximo 60 algarismos, sendo possível agora 
    /// preencher este campo com o número de série dos bens fornecidos no âmbito do leasing.
    /// Observações: 
    /// a) Não confundir as duplicatas deste registro com as duplicatas do registro C100. A duplicata do registro C100 representa valores 
    ///  dos documentos relacionados com a operação tributada pelo ICMS ou IPI. As duplicatas deste registro representam valores dos 
    ///  documentos relacionados com a prestação de serviços de transporte, conta de água, luz, telecomunicação, etc. 
    /// b) A rubrica que identificar a falta do serviço medido (energia, água, etc.), deve ser lançada na EFD Fiscal como um valor negativo. 
    /// Ou seja, a rubrica que identifica a falta tem como sinal “-” (negativo).
    /// 
    /// </summary>
    public class RegistroC140
    {
        /// <summary>
        /// Texto fixo contendo “C140”
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Indicador do emitente do título: 
        /// 0- Emissão própria 
        /// 1- Terceiros
        /// </summary>
        public string IND_EMIT_002 { get; set; }
        /// <summary>
        /// Indicador de Título de Crédito: 
        /// 0 – LETRA DE CÂMBIO; 
        /// 1 – NOTA DE CRÉDITO COMERCIAL; 
        /// 2 – NOTA DE CRÉDITO A EXPORTAÇÃO; 
        /// 3 – NOTA DE CRÉDITO INDUSTRIAL; 
        /// 4 – NOTA DE CRÉDITO RURAL; 
        /// 5 – NOTA PROMISSÓRIA; 
        /// 6 – NOTA PROMISSÓRIA RURAL; 
        /// 7 – DUPLICATA MERCANTIL; 
        /// 8 – DUPLICATA MERCANTIL POR INDICAÇÃO; 
        /// 9 – DUPLICATA DE PRESTAÇÃO DE SERVIÇOS; 
        /// 10 – CÉDULA DE PRODUTO RURAL; 
        /// 11 – WARRANT; 
        /// 12 – WARRANTAGEM EM GARANTIA CEDIDA; 
        /// 13 – WARRANTAGEM EM GARANTIA VINCULADA; 
        /// 14 – CONHECIMENTO DE DÉPOSITO; 
        /// 15 – CERTIFICADO DE DEPÓSITO AGROPECUÁRIO; 
        /// 16 - WARRANTAGEM AGROPECUÁRIO; 
        /// 17 - OUTROS TÍTULOS DE CRÉDITO; 
        /// 99 - DOCUMENTO DE COBRANÇA
        /// </summary>
        public string IND_TIT_003 { get; set; }
        /// <summary>
        /// Descrição do documento de cobrança, quando o campo IND_TIT = 99
        /// </summary>
        public string DESC_TIT_004 { get; set; }
        /// <summary>
        /// Número do Título.
        /// Preenchimento: Campo txt. Quando a nota fiscal modelo 21 ou modelo 22 for regime de caixa, emitida por instituição do 
        /// sistema financeiro, de capitalização ou de seguros, de que trata o Convênio SINIEF s/nº, de 15 de dezembro de 1970, deve 
        /// ser preenchido com o número de série dos bens fornecidos no âmbito da operação de arrendamento
        /// </summary>
        public string NUM_TIT_005 { get; set; }
        /// <summary>
        /// Quantidade total de parcelas (duplicatas) na nota fiscal.
        /// Preenchimento: Campo num. Informar o número total de parcelas existentes na nota fiscal (campo faturas), para que através 
        /// desse valor seja possível estabelecer a "proporção" da nota fiscal.
        /// </summary>
        public string QTD_PARC_006 { get; set; }
        /// <summary>
        /// Valor do título de crédito constante da fatura ou do documento de cobrança. 
        /// Preenchimento do Campo txt(15,2):
        /// Quando a Nota Fiscal modelo 21 ou modelo 22 for regime de caixa, emitida por instituição do sistema financeiro, de capitalização ou 
        /// de seguros, de que trata o Convênio SINIEF s/nº, de 15 de dezembro de 1970, informe o valor do título da operação.
        /// </summary>
        public string VL_TIT_007 { get; set; }
        /// <summary>
        /// RESGISTRO FILHO - REGISTRO C141: VENCIMENTO DA FATURA (CÓDIGO 06), NOTA FISCAL/CONTA DE ENERGIA ELÉTRICA (CÓDIGO 66), NOTA FISCAL/CONTA DE 
        /// SERVIÇO DE COMUNICAÇÃO (CÓDIGO 21) E NOTA FISCAL/CONTA DE SERVIÇO DE COMUNICAÇÃO (CÓDIGO 22)
        /// </summary>
        public List<RegistroC141> C141 { get; set; }

        /// <summary>
        /// The constructor always creates an empty C141 list, so QuantRegistros can call Sum on it
        /// without a null check. If the property is later set to null from outside, the count
        /// throws when REG_001 is filled.
        /// </summary>
        public RegistroC140()
        {
            C141 = new List<RegistroC141>();
        }

        /// <summary>
        /// Counts this invoice line plus each child C141 that has its own tag. When REG_001 is
        /// empty the whole result is zero, and the children are not counted even if they are
        /// filled. Because of the conditional's precedence, the sum only applies on the filled
        /// branch. Example: a filled C140 with three filled C141 and one blank C141 gives 1 + 3 =
        /// 4. The count does not check that QTD_PARC_006 matches the number of C141 records.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + C141.Sum(i => i.QuantRegistros);       
    }
}
