using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C170: ITENS DO DOCUMENTO (CÓDIGO 01, 1B,04 e 55)
    /// </summary>
    public class RegistroC170
    {
        /// <summary>
        /// Texto fixo contendo "C170"
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Número sequencial do item no documento fiscal: número que identifica sequencialmente a 
        /// ordem dos itens contidos no documento fiscal.
        /// </summary>
        public int NUM_ITEM_002 { get; set; }
        /// <summary>
        /// Código do item (campo 02 do Registro 0200)
        /// </summary>
        public string COD_ITEM_003 { get; set; }
        /// <summary>
        /// 2 Descrição complementar (livre). Complemento adicional ao campo _MOT ITEM (00 – Outros).
        /// </summary>
        public string DESCR_COMPL_004 { get; set; }
        /// <summary>
        /// Quantidade do item: informar de acordo com a unidade de medida informada no campo UNID.
        /// </summary>
        public decimal QTD_005 { get; set; }
        /// <summary>
        /// Unidade do item. Fonte Registro 0190
        /// </summary>
        public string UNID_006 { get; set; }
        /// <summary>
        /// Valor do item
        /// </summary>
        public decimal VL_ITEM_007 { get; set; }
        /// <summary>
        /// Valor do desconto comercial.
        /// </summary>
        public decimal VL_DESC_008 { get; set; }
        /// <summary>
        /// Movimentação física do ITEM/PRODUTO: 
        /// 0 – SIM 
        /// 1 - NÃO
        /// </summary>
        public int IND_MOV_009 { get; set; }
        /// <summary>
        /// Código da Situação Tributária referente ao ICMS, conforme a Tabela indicada no 
        /// item 4.3.1. Fonte Tabela "CST_ICMS"
        /// </summary>
        public string CST_ICMS_010 { get; set; }
        /// <summary>
        /// Código Fiscal de Operação e Prestação
        /// </summary>
        public int CFOP_011 { get; set; }
        /// <summary>
        /// Código da natureza da operação (Campo 02 do Reg. 0400)
        /// </summary>
        public int COD_NAT_012 { get; set; }
        /// <summary>
        /// Valor da base de cálculo do ICMS
        /// </summary>
        public decimal VL_BC_ICMS_013 { get; set; }
        /// <summary>
        /// Alíquota do ICMS
        /// </summary>
        public decimal ALIQ_ICMS_014 { get; set; }
        /// <summary>
        /// Valor do ICMS
        /// </summary>
        public decimal VL_ICMS_015 { get; set; }
        /// <summary>
        /// Valor da base de cálculo referente à substituição tributária.
        /// </summary>
        public decimal VL_BC_ICMS_ST_016 { get; set; }
        /// <summary>
        /// Alíquota do ICMS da substituição tributária na unidade da federação de destino
        /// </summary>
        public decimal ALIQ_ST_017 { get; set; }
        /// <summary>
        /// Valor do ICMS referente à substituição tributária.
        /// </summary>
        public decimal VL_ICMS_ST_018 { get; set; }
        /// <summary>
        /// Indicador de período de apuração do IPI: 
        /// 0 – Mensal; 
        /// 1 – Decendial.
        /// </summary>
        public int IND_APUR_019 { get; set; }
        /// <summary>
        /// Código da Situação Tributária referente ao IPI, conforme a Tabela indicada no item 4.3.2
        /// </summary>
        public string CST_IPI_020 { get; set; }
        /// <summary>
        /// Código de Enquadramento Legal do IPI, conforme tabela indicada no item 4.5.3
        /// </summary>
        public string COD_ENQ_021 { get; set; }
        /// <summary>
        /// Valor da base de cálculo do IPI.
        /// </summary>
        public decimal VL_BC_IPI_022 { get; set; }
        /// <summary>
        /// Alíquota do IPI.
        /// </summary>
        public decimal ALIQ_IPI_023 { get; set; }
        /// <summary>
        /// Valor do IPI.
        /// </summary>
        public decimal VL_IPI_024 { get; set; }
        /// <summary>
        /// Código da Situação Tributária referente ao PIS – Regime NÃO CUMULATIVO, conforme a Tabela indicada no item 4.3.3, 
        /// 4.3.4 e 4.3.5, conforme o caso.
        /// </summary>
        public string CST_PIS_025 { get; set; }
        /// <summary>
        /// Valor da base de cálculo do PIS – Regime NÃO CUMULATIVO.
        /// </summary>
        public decimal VL_BC_PIS_026 { get; set; }
        /// <summary>
        /// Alíquota do PIS (em percentual) - Regime NÃO CUMULATIVO
        /// </summary>
        public decimal ALIQ_PIS_027 { get; set; }
        /// <summary>
        /// Quantidade - Base de cálculo do PIS.
        /// </summary>
        public decimal QUANT_BC_PIS_028 { get; set; }
        /// <summary>
        /// Alíquota do PIS (em reais)
        /// </summary>
        public decimal ALIQ_PIS_029 { get; set; }
        /// <summary>
        /// Valor do PIS - Regime NÃO CUMULATIVO
        /// </summary>
        public decimal VL_PIS_030 { get; set; }
        /// <summary>
        /// Código da Situação Tributária referente a COFINS – Regime NÃO CUMULATIVO, conforme a Tabela indicada no item 4.3.6, 
        /// no item 4.3.7 ou no item 4.3.8, conforme o caso.
        /// </summary>
        public string CST_COFINS_031 { get; set; }
        /// <summary>
        /// Valor da base de cálculo da COFINS – REGIME NÃO CUMULATIVO
        /// </summary>
        public decimal VL_BC_COFINS_032 { get; set; }
        /// <summary>
        /// Alíquota do COFINS (em percentual) – REGIME NÃO CUMULATIVO
        /// </summary>
        public decimal ALIQ_COFINS_033 { get; set; }
        /// <summary>
        /// Quantidade - Base de cálculo COFINS
        /// </summary>
        public decimal QUANT_BC_COFINS_034 { get; set; }
        /// <summary>
        /// Alíquota de COFINS (em reais)
        /// </summary>
        public decimal ALIQ_COFINS_035 { get; set; }
        /// <summary>
        /// Valor da COFINS – REGIME NÃO CUMULATIVO
        /// </summary>
        public decimal VL_COFINS_036 { get; set; }
        /// <summary>
        /// Código da conta analítica contábil debitada/creditada
        /// </summary>
        public string COD_CTA_037 { get; set; }
        /// <summary>
        /// Valor do abatimento não tributado e não comercial. 
        /// Ex: suframa
        /// </summary>
        public decimal VL_ABAT_NT_038 { get; set; }
        /// <summary>
        /// Informações dos tanques de combustível. Utilizado apenas para o combustível em questão.
        /// </summary>
        public List<RegistroC171> C171 { get; set; }
        /// <summary>
        /// Operações com ISSQN
        /// </summary>
        public RegistroC172 C172 { get; set; }
        /// <summary>
        /// Operações com medicamentos
        /// </summary>
        public List<RegistroC173> C173 { get; set; }
        /// <summary>
        /// Armazenagem do produto
        /// </summary>
        public List<RegistroC174> C174 { get; set; }
        /// <summary>
        /// Informações do veículo.
        /// </summary>
        public List<RegistroC175> C175 { get; set; }
        /// <summary>
        /// Ressarcimento de ICMS em operações com substituição tributária (Código 01, 55)
        /// </summary>
        public List<RegistroC176> C176 { get; set; }
        /// <summary>
        /// Informação de selo de controle de IPI.
        /// </summary>
        public RegistroC177 C177 { get; set; }
        /// <summary>
        /// Informação da quantidade pad.
        /// </summary>
        public RegistroC178 C178 { get; set; }
        /// <summary>
        /// ICMS devido a título de substituição tributária nas operações interestaduais com destino a consumidor final não contribuinte do ICMS, realizadas por microempresa, empresa de pequeno porte ou equiparados, com ou sem suporte em documento fiscal
        /// </summary>
        public RegistroC179 C179 { get; set; }
        /// <summary>
        /// Preenchimento do registro C180
        /// </summary>
        public RegistroC180 C180 { get; set; }
        /// <summary>
        /// Operação com ICMS ST recolhido para UF diversa do destinatário do documento fiscal e ou para a UF diversa da UF do remetente na condição de "consumidor final" não contribuinte
        /// </summary>
        public List<RegistroC181> C181 { get; set; }
        /// <summary>
        /// Valor de redução da base de cálculo
        /// </summary>
        public decimal VL_RED_BC { get; set; }

        /// <summary>
        /// The constructor fills every child list and every single child with an empty instance, so
        /// QuantRegistros never meets a null. Each single child (C172, C177, C178, C179, C180)
        /// starts with an empty REG_001, so it counts as zero until its tag is set. Replacing any
        /// of these with null from outside makes the count throw for a filled item.
        /// </summary>
        public RegistroC170()
        {
            // C171 is a list because one item can be spread across several tanks.
            C171 = new List<RegistroC171>();
            // C172 is a single object, not a list, so it adds at most one line per item.
            C172 = new RegistroC172();
            C173 = new List<RegistroC173>();
            C174 = new List<RegistroC174>();
            C175 = new List<RegistroC175>();
            C176 = new List<RegistroC176>();
            C177 = new RegistroC177();
            C178 = new RegistroC178();
            C179 = new RegistroC179();
            C180 = new RegistroC180();
            C181 = new List<RegistroC181>();
        }

        /// <summary>
        /// Counts this item plus every filled child record, single or listed. A blank REG_001
        /// yields zero for the whole branch, so filled children under an unfilled item are never
        /// counted. Example: a filled item with two filled C171, a filled C172 and one filled C176
        /// gives 1 + 2 + 1 + 1 = 5; the blank default C177 to C180 add zero. Numeric fields here
        /// are decimal or int, so an unset item still holds zeros; the tag alone decides whether it
        /// counts.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 +
            C171.Sum(i => i.QuantRegistros) +
            C172.QuantRegistros +
            C173.Sum(i => i.QuantRegistros) +
            C174.Sum(i => i.QuantRegistros) +
            C175.Sum(i => i.QuantRegistros) +
            C176.Sum(i => i.QuantRegistros) +
            C177.QuantRegistros +
            C178.QuantRegistros +
            C179.QuantRegistros +
            C180.QuantRegistros +
            C181.Sum(i => i.QuantRegistros);
    }
}
