using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C186: RESTITUIÇÃO, RESSARCIMENTO E COMPLEMENTAÇÃO DA RESTITUIÇÃO E DO 
    /// RESSARCIMENTO DE ICMS CONVERTIDOS
    /// </summary>
    public class RegistroC186
    {
        /// <summary>
        /// Texto fixo contendo “C186”.
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// No item do documento fiscal (campo 02 do registro 0460). Preenchimento: Manter atual.
        /// </summary>
        public string NUM_ITEM_002 { get; set; }
        /// <summary>
        /// Código do item (campo 02 do Reg. 0200)
        /// </summary>
        public string COD_ITEM_003 { get; set; }
        /// <summary>
        /// Código da Situação Tributária referente ao ICMS, conforme a Tabela indicada no item 4.3.1. 
        /// Preenchimento: Manter atual.
        /// </summary>
        public string CST_ICMS_004 { get; set; }
        /// <summary>
        /// Código fiscal de operação e prestação do item. 
        /// Preencher com o CFOP de ressarcimento correspondente a operação de saída nova (revisar 
        /// equivalência com a operação anterior e código de ressarcimento novo) ou de acordo com 
        /// tabela disponibilizada pelas unidades federativas conforme Nota Técnica.
        /// </summary>
        public string CFOP_005 { get; set; }
        /// <summary>
        /// Código do motivo da restituição - Tabela 5.8
        /// </summary>
        public string COD_MOT_REST_COMPL_006 { get; set; }
        /// <summary>
        /// Quantidade ICMS convertido retido nas operações. Preenchimento: Manter atual.
        /// </summary>
        public string QUANT_CONV_007 { get; set; }
        /// <summary>
        /// Unidade de medida comum 
        /// Preenchimento: Manter atual.
        /// </summary>
        public string UNID_008 { get; set; }
        /// <summary>
        /// Código do modelo do documento fiscal de entrada (campo 02 do registro 0460). 
        /// Preenchimento: Manter atual.
        /// </summary>
        public string COD_MOD_ENTRADA_009 { get; set; }
        /// <summary>
        /// Série do docto. de entrada. Campo 20, alfanumérico. Preenchimento: preencher somente se o campo 02 for preenchido.
        /// </summary>
        public string SERIE_ENTRADA_010 { get; set; }
        /// <summary>
        /// Nº do docto. de entrada. Campo numérico de 9 posições. Preenchimento: preencher somente se o campo 02 for preenchido.
        /// </summary>
        public string NUM_DOC_ENTRADA_011 { get; set; }
        /// <summary>
        /// Chave do Documento Eletrônico correspondente ao documento fiscal de entrada.
        /// </summary>
        public string CHV_DFE_ENTRADA_012 { get; set; }
        /// <summary>
        /// Data do docto. de entrada. Campo de 8 posições tipo data. Preenchimento: preencher somente se o campo 02 for preenchido.
        /// </summary>
        public string DT_DOC_ENTRADA_013 { get; set; }
        /// <summary>
        /// Nº do Item do documento de entrada. Campo de 3 posições numéricas. Preenchimento: preencher somente se o campo 02 for preenchido.
        /// </summary>
        public string NUM_ITEM_ENTRADA_014 { get; set; }
        /// <summary>
        /// Valor unitário do produto - operações convencionais - (Conv01/17).
        /// </summary>
        public string VL_UNIT_CONV_ENTRADA_015 { get; set; }
        /// <summary>
        /// Valor unitário da ICMS op. própria cf. tabela do confaz - "cf. ajuste SINIEF nº 2/17."
        /// </summary>
        public string VL_UNIT_ICMS_OP_CONV_ENTRADA_016 { get; set; }
        /// <summary>
        /// Valor unitário da BC do ICMS-ST - Preenchimento: Manter atual.
        /// </summary>
        public string VL_UNIT_BC_ICMS_ST_CONV_ENTRADA_017 { get; set; }
        /// <summary>
        /// Valor unitário ICMS-ST cf. tabela do confaz "cf. ajuste SINIEF nº 2/17."
        /// </summary>
        public string VL_UNIT_ICMS_ST_CONV_ENTRADA_018 { get; set; }
        /// <summary>
        /// Valor unitário do FCP-ST convencionais de acordo com tabela do CONFAZ - Cf. ajuste SINIEF 02/17
        /// </summary>
        public string VL_UNIT_FCP_ST_CONV_ENTRADA_019 { get; set; }
        /// <summary>
        /// Counts one only when REG_001 is set. The entry document fields are strings. The rule to
        /// fill series, number and date only when field 02 is filled is not enforced here. Like
        /// C185, this record is not held by any parent class shown here, so its line must be
        /// counted where it is gathered. The count is zero or one, never more.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
