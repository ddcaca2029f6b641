using System;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C185: CONVERSÃO NOS REGIMES DE SUBSTITUIÇÃO E DE ANTECIPAÇÃO TRIBUTÁRIA – ITENS (COD 2)
    /// OBSERVAÇÕES: FINALIDADE DESTE REGISTRO NO SPED É PERMITIR AO CONVÊNIO ICMS CELEBRADO E RATIFICADO PELOS ESTADOS E 
    /// DISTRITO FEDERAL MANTER INFORMAÇÕES PERSONALIZADAS E CUSTOMIZADAS COM RELAÇÃO ÀS SAÍDAS INFORMADAS NO 
    /// REGISTRO C181
    /// </summary>
    public class RegistroC185
    {
        /// <summary>
        /// Texto fixo contendo “C185”
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// No item do documento fiscal (campo 02 do registro 0460) Preenchimento: Manter atual.
        /// </summary>
        public string NUM_ITEM_002 { get; set; }
        /// <summary>
        /// Código do Item - (campo 02 do Reg. 0200)
        /// </summary>
        public string COD_ITEM_003 { get; set; }
        /// <summary>
        /// Código da Situação Tributária referente ao ICMS, conforme a Tabela indicada no item 4.3.1. 
        /// Preenchimento: Manter atual
        /// </summary>
        public string CST_ICMS_004 { get; set; }
        /// <summary>
        /// Código fiscal de operação e prestação do item – do registro REGISTRO C170 e REGISTRO C176
        /// </summary>
        public string CFOP_005 { get; set; }
        /// <summary>
        /// Código do motivo da restituição - Tabela 5.8
        /// </summary>
        public string COD_MOT_REST_COMPL_006 { get; set; }
        /// <summary>
        /// Quantidade — Restituição de substituição tributária - base de cálculo ICMS convertido — Conv.
        /// </summary>
        public string QUANT_CONV_007 { get; set; }
        /// <summary>
        /// Unidade de medida comum — cf. ajuste Conv01/17.
        /// </summary>
        public string UNID_008 { get; set; }
        /// <summary>
        /// Valor unitário do produto nas operações de saída - convencionais do C181.
        /// </summary>
        public string VL_UNIT_CONV_009 { get; set; }
        /// <summary>
        /// Valor unitário equivalente ao ICMS que seria cobrado em operação própria. Converter no confaz - tabela 5.8.
        /// </summary>
        public string VL_UNIT_ICMS_NA_OPERACAO_CONV_010 { get; set; }
        /// <summary>
        /// Valor unitário da ICMS op. própria cf. tabela do confaz - "cf. ajuste SINIEF nº 2/17."
        /// </summary>
        public string VL_UNIT_ICMS_OP_CONV_011 { get; set; }
        /// <summary>
        /// Valor unitário ICMS op na aquisição do seu estoque. Converter no confaz, tabela 5.8
        /// </summary>
        public string VL_UNIT_ICMS_OP_ESTOQUE_CONV_012 { get; set; }
        /// <summary>
        /// Valor unitário do ICMS-ST do estoque cf equivalente 5.8 - "cf. ajuste SINIEF nº 2/17."
        /// </summary>
        public string VL_UNIT_ICMS_ST_ESTOQUE_CONV_013 { get; set; }
        /// <summary>
        /// VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV Valor unitário do FCP-ICMS-ST do estoque de saída, computado 
        /// na última operação de entrada com relação ao campo VL_UNIT_CONV már.
        /// </summary>
        public string VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_014 { get; set; }
        /// <summary>
        /// Valor unitário do ICMS-ST CONFAZ - restituição confaz - cf. ajuste SINIEF 02/17.
        /// </summary>
        public string VL_UNIT_ICMS_ST_CONV_REST_015 { get; set; }
        /// <summary>
        /// Valor unitário do FCP-ST CONFAZ - restituição. Preenchimento: Se não houver, informar ‘0’.
        /// </summary>
        public string VL_UNIT_FCP_ST_CONV_REST_016 { get; set; }
        /// <summary>
        /// Valor unitário do ICMS-ST complementar do confaz - cf. ajuste SINIEF 02/17.
        /// </summary>
        public string VL_UNIT_ICMS_ST_CONV_COMPL_017 { get; set; }
        /// <summary>
        /// Valor unitário do FCP-ST complementar confaz - cf. ajuste SINIEF 02/17. Se não houver, informar ‘0’.
        /// </summary>
        public string VL_UNIT_FCP_ST_CONV_COMPL_018 { get; set; }
        /// <summary>
        /// Counts one line only when REG_001 holds text; otherwise zero. Every field, including the
        /// CFOP and quantities, is a string, so no numeric checks happen here. Unlike C170's
        /// children, no parent class in block C shown here holds this record, so its count must be
        /// added by whoever collects it. The FCP fields that must read '0' when absent start as
        /// null and must be set explicitly.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
