using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Nota Fiscal (código 01), Nota Fiscal Avulsa (código 1B) e Nota Fiscal de Produtor (código 04) - Itens do Documento
    /// </summary>
    public class RegistroC170
    {
        /// <summary>
        /// Texto fixo contendo "C170"
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Número sequencial do item no documento fiscal
        /// </summary>
        public int NUM_ITEM_002 { get; set; }

        /// <summary>
        /// Código do item (campo 02 do Registro 0200)}
        /// </summary>
        public string COD_ITEM_003 { get; set; }

        /// <summary>
        /// Descrição complementar do item como adotado no documento fiscal
        /// </summary>
        public string DESCR_COMPL_004 { get; set; }

        /// <summary>
        /// Quantidade do item.
        /// </summary>
        public decimal QTD_005 { get; set; }

        /// <summary>
        /// Unidade do item (Campo 02 do registro 0190)
        /// </summary>
        public string UNID_006 { get; set; }

        /// <summary>
        /// Valor total do item (mercadorias ou serviços).
        /// </summary>
        public decimal VL_ITEM_007 { get; set; }

        /// <summary>
        /// Valor total do desconto comercial
        /// </summary>
        public decimal VL_DESC_008 { get; set; }

        /// <summary>
        /// Movimentação Física do ITEM/PRODUTO:
        /// 0- SIM
        /// 1- NÃO
        /// </summary>
        public int IND_MOV_009 { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente ao ICMS, conforme a Tabela indicada no item 4.3.1.
        /// </summary>
        public string CST_ICMS_010 { get; set; }

        /// <summary>
        /// Código Fiscal de Operação e Prestação
        /// </summary>
        public string CFOP_011 { get; set; }

        /// <summary>
        /// Natureza da Operação (campo 02 do registro 0400)
        /// </summary>
        public string COD_NAT_012 { get; set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS.
        /// </summary>
        public decimal VL_BC_ICMS_013 { get; set; }

        /// <summary>
        /// Alíquota do ICMS.
        /// 
        /// </summary>
        public decimal ALIQ_ICMS_014 { get; set; }

        /// <summary>
        /// Valor do ICMS creditado/debitado.
        /// </summary>
        public decimal VL_ICMS_015 { get; set; }

        /// <summary>
        /// Valor da base de cálculo referente à substituição tributária do ICMS.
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
        /// Indicador de Apuração do IPI:
        /// 0- por UI 
        /// 1- por NF
        /// </summary>
        public int IND_APUR_019 { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente ao IPI.
        /// </summary>
        public string CST_IPI_020 { get; set; }

        /// <summary>
        /// Código de Enquadramento Legal do IPI
        /// </summary>
        public string COD_ENQ_021 { get; set; }

        /// <summary>
        /// Valor da Base de Cálculo do IPI.
        /// </summary>
        public decimal VL_BC_IPI_022 { get; set; }

        /// <summary>
        /// Alíquota do IPI.
        /// </summary>
        public decimal ALIQ_IPI_023 { get; set; }

        /// <summary>
        /// Valor do IPI creditado/debitado.
        /// </summary>
        public decimal VL_IPI_024 { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente ao PIS.
        /// </summary>
        public string CST_PIS_025 { get; set; }

        /// <summary>
        /// Valor da base de cálculo de PIS.
        /// </summary>
        public decimal VL_BC_PIS_026 { get; set; }

        /// <summary>
        /// Alíquota do PIS (em percentual).
        /// </summary>
        public decimal ALIQ_PIS_027 { get; set; }

        /// <summary>
        /// Quantidade - Base de Cálculo PIS.
        /// </summary>
        public decimal? QUANT_BC_PIS_028 { get; set; }

        /// <summary>
        /// Alíquota do PIS (em reais).
        /// </summary>
        public decimal? ALIQ_PIS_QUANT_029 { get; set; }

        /// <summary>
        /// Valor do PIS.
        /// </summary>
        public decimal VL_PIS_030 { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente à COFINS.
        /// </summary>
        public string CST_COFINS_031 { get; set; }

        /// <summary>
        /// Valor da base de cálculo da COFINS.
        /// </summary>
        public decimal VL_BC_COFINS_032 { get; set; }

        /// <summary>
        /// Alíquota da COFINS (em percentual).
        /// </summary>
        public decimal ALIQ_COFINS_033 { get; set; }

        /// <summary>
        /// Quantidade - Base de Cálculo COFINS.
        /// </summary>
        public decimal? QUANT_BC_COFINS_034 { get; set; }

        /// <summary>
        /// Alíquota da COFINS (em reais).
        /// </summary>
        public decimal? ALIQ_COFINS_QUANT_035 { get; set; }

        /// <summary>
        /// Valor da COFINS.
        /// </summary>
        public decimal VL_COFINS_036 { get; set; }

        /// <summary>
        /// Código da conta analítica contábil debitada/creditada.
        /// </summary>
        public string COD_CTA_037 { get; set; }

        /// <summary>
        /// A leaf record: one item line when REG_001 is filled, zero otherwise, whatever the
        /// amounts hold.
        /// </summary>
        public int QuantRegistros
        {
            get { return REG_001.isEmpty() ? 0 : 1; }
        }

    }
}
