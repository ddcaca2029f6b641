using System;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C181: CONVERSÃO NOS REGIMES DE SUBSTITUIÇÃO E DE ANTECIPAÇÃO TRIBUTÁRIA – ITENS (COD 2)
    /// </summary>
    public class RegistroC181
    {
        /// <summary>
        /// Texto fixo contendo “C181”.
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Código do motivo da restituição — Tabela 5.8.
        /// </summary>
        public string COD_MOT_REST_COMPL_002 { get; set; }
        /// <summary>
        /// Quantidade — Restituição de substituição tributária - base de cálculo ICMS convertido — Conv.
        /// </summary>
        public string QUANT_CONV_003 { get; set; }
        /// <summary>
        /// Unidade de medida comum — cf. ajuste Conv01/17.
        /// </summary>
        public string UNID_004 { get; set; }
        /// <summary>
        /// Código do modelo do documento fiscal de saída (campo 02 do registro 0460).
        /// </summary>
        public string COD_MOD_SAIDA_005 { get; set; }
        /// <summary>
        /// Série do docto. de saída. Campo 20, alfanumérico. Preenchimento: preencher somente se o campo 02 for preenchido.
        /// </summary>
        public string SERIE_SAIDA_006 { get; set; }
        /// <summary>
        /// Número de ordem seqüencial do ECF no documento de saída, atribuído pelo fabricante.
        /// </summary>
        public string ECF_FAB_SAIDA_007 { get; set; }
        /// <summary>
        /// Nº do documento de saída. Campo numérico de 9 posições. Preenchimento: preencher somente se o campo 02 for preenchido.
        /// </summary>
        public string NUM_DOC_SAIDA_008 { get; set; }
        /// <summary>
        /// Chave do Documento Eletrônico correspondente ao documento fiscal de saída.
        /// </summary>
        public string CHV_DFE_SAIDA_009 { get; set; }
        /// <summary>
        /// Data do docto. de saída. Campo de 8 posições tipo data. Preenchimento: preencher somente se o campo 02 for preenchido.
        /// </summary>
        public string DT_DOC_SAIDA_010 { get; set; }
        /// <summary>
        /// Nº do Item do documento de saída. Campo de 3 posições numéricas. Preenchimento: preencher somente se o campo 02 for preenchido.
        /// </summary>
        public string NUM_ITEM_SAIDA_011 { get; set; }
        /// <summary>
        /// Valor unitário do produto nas operações de saída (convencionais) — Conv. Preenchimento: preencher com o valor constante no 
        /// registro c170 ou na saída a consumidor. Retirar o ICMS-ST.
        /// </summary>
        public string VL_UNIT_CONV_SAIDA_012 { get; set; }
        /// <summary>
        /// Valor unitário do produto nas operações de saída convencionais do estoque (base de cálculo + ICMS op). Converter em unidade pelo próprio 
        /// c) do estabelecimento — tabela 5.8 da NT 2017.001 - cod 01. Preenchimento: siga ajuste Sinief nº 2/17.
        /// </summary>
        public string VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA_013 { get; set; }
        /// <summary>
        /// Valor unitário do ICMS-ST do estoque de saída, computado na última operação de saída com relação ao campo 05 — Confaz.
        /// </summary>
        public string VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA_014 { get; set; }
        /// <summary>
        /// Valor unitário do FCP-ICMS-ST do estoque de saída, computado na última operação de saída com relação ao campo 05 — Confaz. Se não houver, informar ‘0’.
        /// </summary>
        public string VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA_015 { get; set; }
        /// <summary>
        /// Valor unitário das saídas informadas no campo 05, equivalente a ICMS que seria cobrado em operação própria. Converter no confaz — tabela 5.8.
        /// </summary>
        public string VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA_016 { get; set; }
        /// <summary>
        /// Valor unitário da ICMS op. própria cf. tabela do confaz — cf. ajuste SINIEF nº 2/17
        /// </summary>
        public string VL_UNIT_ICMS_OP_CONV_SAIDA_017 { get; set; }
        /// <summary>
        /// Valor do ICMS-ST unitário a ser restituído pelo Confaz - cf. ajuste nº 2/17
        /// </summary>
        public string VL_UNIT_ICMS_ST_CONV_REST_018 { get; set; }
        /// <summary>
        /// Valor unitário da FCP-ICMS-ST a ser restituída pelo Confaz - cf. ajuste nº 2/17 — Se não houver, informar ‘0’
        /// </summary>
        public string VL_UNIT_FCP_ST_CONV_REST_019 { get; set; }
        /// <summary>
        /// Valor unitário do ICMS-ST a ser suportado pelo destinatário em decorrência da operação de saída com que se refere o campo 05 — Confaz
        /// </summary>
        public string VL_UNIT_ICMS_ST_CONV_COMPL_020 { get; set; }
        /// <summary>
        /// Valor unitário do FCP-ICMS-ST a ser suportado pelo destinatário em decorrência da operação de saída com que se refere o campo 05 — Confaz. Se não houver, informar ‘0’.
        /// </summary>
        public string VL_UNIT_FCP_ST_CONV_COMPL_021 { get; set; }
        /// <summary>
        /// Counts one only when REG_001 is filled, otherwise zero. C170 keeps these records in a
        /// list, so an item may contribute several. Conditional filling rules in the field
        /// descriptions, such as filling series and date only when field 02 is filled, are not
        /// enforced here. Amounts that must read '0' when absent are strings. An unset field stays
        /// null rather than '0', so the caller must set it.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
