using System;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C180: CONVERSÃO NOS REGIMES DE SUBSTITUIÇÃO E DE ANTECIPAÇÃO TRIBUTÁRIA – ITENS (COD 1)
    /// </summary>
    public class RegistroC180
    {
        /// <summary>
        /// Texto fixo contendo “C180”.
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Código do responsável pela retenção – Tabela 5.8
        /// </summary>
        public string COD_RESP_RET_002 { get; set; }
        /// <summary>
        /// Quantidade retida nas operações - Base de Cálculo ICMS conversão CONFAZ.
        /// </summary>
        public string QUANT_CONV_003 { get; set; }
        /// <summary>
        /// Unidade de medida comum — cf. ajuste Conv01/17.
        /// </summary>
        public string UNID_004 { get; set; }
        /// <summary>
        /// Valor unitário do produto nas operações convencionais.
        /// </summary>
        public string VL_UNIT_CONV_005 { get; set; }
        /// <summary>
        /// Valor unitário do produto nas operações convencionais do estoque (base de cálculo + ICMS op). Converter em unidade pelo próprio c)do estabelecimento — tabela 5.8 da NT 2017.001 - cod 01.
        /// </summary>
        public string VL_UNIT_ICMS_OP_CONV_006 { get; set; }
        /// <summary>
        /// Valor unitário da base de cálculo do ICMS-ST.
        /// </summary>
        public string VL_UNIT_BC_ICMS_ST_CONV_007 { get; set; }
        /// <summary>
        /// Valor unitário ICMS-ST cf. tabela do confaz.
        /// </summary>
        public string VL_UNIT_ICMS_ST_CONV_008 { get; set; }
        /// <summary>
        /// Valor unitário do FCP-ST cf. tabela do confaz — cf. ajuste Conv01/17
        /// </summary>
        public string VL_UNIT_FCP_ST_CONV_009 { get; set; }

        /// <summary>
        /// These two fields have no description here; like the others they are strings and do not
        /// affect the count.
        /// </summary>
        public string COD_DA_010 { get; set; }
        public string NUM_DA_011 { get; set; }
        /// <summary>
        /// Counts one only when REG_001 holds text. C170 holds exactly one instance of this class,
        /// so each item contributes at most one C180 line. The default blank instance adds zero.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
