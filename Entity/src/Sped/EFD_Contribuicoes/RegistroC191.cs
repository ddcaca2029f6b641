using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Notas Fiscais Eletrônicas de Venda a Consumidor - Detalhamento da consolidação por situação PIS/PASEP, CFOP e por alíquotas do PIS/PASEP.
    /// </summary>
    public class RegistroC191
    {
        /// <summary>
        /// Texto fixo contendo "C191"
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Número do CPF ou CNPJ do participante (campo 04 do Registro 0150)
        /// relacionado no documento fiscal. No caso de informação de exportação direta,
        /// informar o número do CNPJ da empresa comercial exportadora (trading).
        /// </summary>
        public string CNPJ_CPF_PART_002 { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente ao PIS, conforme a Tabela indicada no item 4.3.3.
        /// </summary>
        public int CST_PIS_003 { get; set; }

        /// <summary>
        /// Código Fiscal de Operação e Prestação do agrupamento de itens.
        /// </summary>
        public string CFOP_004 { get; set; }

        /// <summary>
        /// Valor total do item (mercadorias ou serviços).
        /// </summary>
        public decimal VL_ITEM_005 { get; set; }

        /// <summary>
        /// Valor total do desconto.
        /// </summary>
        public decimal VL_DESC_006 { get; set; }

        /// <summary>
        /// Valor da base de cálculo do PIS.
        /// </summary>
        public decimal VL_BC_PIS_007 { get; set; }

        /// <summary>
        /// Alíquota do PIS (em percentual).
        /// </summary>
        public decimal ALIQ_PIS_008 { get; set; }

        /// <summary>
        /// Quantidade - Base de Cálculo PIS.
        /// </summary>
        public decimal QUANT_BC_PIS_009 { get; set; }

        /// <summary>
        /// Alíquota do PIS (em reais).
        /// </summary>
        public decimal ALIQ_PIS_QUANT_010 { get; set; }

        /// <summary>
        /// Valor do PIS.
        /// </summary>
        public decimal VL_PIS_011 { get; set; }

        /// <summary>
        /// Código de conta analítica contábil debitada/creditada.
        /// </summary>
        public int COD_CTA_012 { get; set; }

        /// <summary>
        /// A leaf record counted as one line only when REG_001 is filled.
        /// </summary>
        public int QuantRegistros
        {
            get { return REG_001.isEmpty() ? 0 : 1; }
        }

    }
}
