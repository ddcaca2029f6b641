using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C176: RESSARCIMENTO DE ICMS EM OPERAÇÕES COM SUBSTITUIÇÃO TRIBUTÁRIA (CÓDIGO 01, 55)
    /// </summary>
    public class RegistroC176
    {
        /// <summary>
        /// Texto fixo contendo "C176"
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Código do Modelo do documento fiscal que acobertou a última entrada. 
        /// Obrigatório informar seja ST ou não, existindo ou não nota de Entrada. 
        /// Preenchimento: Manter atual Geraf. 
        /// Fonte: Registro 0460
        /// </summary>
        public string COD_MOD_ULT_E_002 { get; set; }
        /// <summary>
        /// Número do documento acostado de entrada. Campo8. Preenchimento: 
        /// Campo deverá ser preenchido apenas nos casos em que exista nota de entrada.
        /// </summary>
        public string NUM_DOC_ULT_E_003 { get; set; }
        /// <summary>
        /// Série do documento acostado de entrada. Campo de 3 posições alfanumérico. Preenchimento: campo deverá ser preenchido apenas nos casos em que exista nota de entrada.
        /// </summary>
        public string SER_ULT_E_004 { get; set; }
        /// <summary>
        /// Data do documento acostado de entrada. Campo de 8 posições tipo data. Preenchimento: campo deverá ser preenchido apenas nos casos em que exista nota de entrada.
        /// </summary>
        public string DT_ULT_E_005 { get; set; }
        /// <summary>
        /// Código do participante do documento acostado de entrada. Campo 60 posições alfanumérico
        /// Preenchimento: Manter atual Geraf 
        /// Fonte: Registro 0150
        /// </summary>
        public string COD_PART_ULT_E_006 { get; set; }
        /// <summary>
        /// Quantidade prevista na nota de entrada. 
        /// Campo 07 posições numérico. Preenchimento: campo deverá ser preenchido apenas nos casos em que exista nota de entrada.
        /// </summary>
        public string QUANT_ULT_E_007 { get; set; }
        /// <summary>
        /// Valor unitário do produto constante da nota de entrada. 
        /// Campo 17 posições numérico. Preenchimento: campo deverá ser preenchido apenas nos casos em que exista nota de entrada.
        /// </summary>
        public string VL_UNIT_ULT_E_008 { get; set; }
        /// <summary>
        /// Valor da Base de Cálculo de ICMS ST unitário constante da nota de entrada. Campo 17 posições numérico.
        /// Preenchimento: campo deverá ser preenchido apenas nos casos em que exista nota de entrada.
        /// </summary>
        public string VL_UNIT_BC_ST_009 { get; set; }
        /// <summary>
        /// Chave da nota fiscal eletrônica do documento acostado de entrada. 
        /// Preenchimento: campo deverá ser preenchido apenas nos casos em que exista nota de entrada
        /// </summary>
        public string CHAVE_NFE_ULT_E_010 { get; set; }
        /// <summary>
        /// Número do item constante no documento acostado de entrada. Preenchimento: vazio na versão atual
        /// </summary>
        public string NUM_ITEM_ULT_E_011 { get; set; }
        /// <summary>
        /// Valor da BC do ICMS unitário constante da nota de entrada. Campo 17 posições numérico.
        /// Preenchimento: campo deverá ser preenchido apenas nos casos em que exista nota de entrada.
        /// </summary>
        public string VL_UNIT_BC_ICMS_ULT_E_012 { get; set; }
        /// <summary>
        /// Alíquota de ICMS n? operação própria da última entrada.
        /// </summary>
        public string ALIQ_ICMS_ULT_E_013 { get; set; }
        /// <summary>
        /// Pauta fiscal contida no documento acostado de entrada. 
        /// Preenchimento: condicionar a informação no caso de substituição tributária a partir da pauta fiscal.
        /// </summary>
        public string VL_UNIT_LIMITE_BC_ICMS_ULT_E_014 { get; set; }
        /// <summary>
        ///  - ICMS op. própria unitário constante na nota de entrada. 
        /// Campo 17 posições numérico. Preenchimento: campo deverá ser preenchido apenas nos casos em que exista nota de entrada.
        /// </summary>
        public string VL_UNIT_ICMS_ULT_E_015 { get; set; }
        /// <summary>
        /// Alíquota do ICMS-ST na última aquisição.
        /// Preenchimento: Alterar campo que era VL_UNIT_ANTECIPADO_TRIB.
        /// </summary>
        public string ALIQ_ST_ULT_E_016 { get; set; }
        /// <summary>
        /// Valor unitário do ressarcimento (ICMS e se houver ICMS FCP).
        /// </summary>
        public string VL_UNIT_RES_017 { get; set; }
        /// <summary>
        /// Código do motivo da restituição. 
        /// Preenchimento: Criar situação "outros" na tabela do anexo único do convênio do CONFAZ.
        /// </summary>
        public string COD_RESP_RET_018 { get; set; }
        /// <summary>
        /// Descrição complementar do motivo do ressarcimento. 
        /// Preenchimento: Nas operações em que o informante não for o emitente do documento fiscal ou o substituto 
        /// referir-se à ação judicial que prevê o ressarcimento do ICMS nas operações com substituição tributária.
        /// </summary>
        public string COD_MOT_RES_019 { get; set; }
        /// <summary>
        /// This field and the six after it carry no description here and are plain strings. Like
        /// every other field of this record, they do not affect the count.
        /// </summary>
        public string CHAVE_NFE_RET_020 { get; set; }
        public string COD_PART_NFE_RET_021 { get; set; }
        public string SER_NFE_RET_022 { get; set; }
        public string NUM_NFE_RET_023 { get; set; }
        public string ITEM_NFE_RET_024 { get; set; }
        public string COD_DA_025 { get; set; }
        public string NUM_DA_026 { get; set; }
        /// <summary>
        /// Counts one only when REG_001 holds text, otherwise zero. All 26 data fields are strings,
        /// so unit values and keys are not parsed or validated in this class. The count stays at
        /// most one however many fields are filled.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
