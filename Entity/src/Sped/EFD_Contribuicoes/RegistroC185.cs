using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Nota Fiscal Eletrônica (Código 55) - Detalhamento da consolidação por CFOP e por alíquotas do PIS/PASEP
    /// </summary>
    public class RegistroC185
    {
        /// <summary>
        /// Texto fixo contendo "C185"
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente ao Cofins
        /// </summary>
        public string CST_COFINS_002 { get; set; }

        /// <summary>
        /// Código Fiscal de Operação e Prestação.
        /// </summary>
        public string CFOP_003 { get; set; }

        /// <summary>
        /// Valor total do item (mercadorias ou serviços).
        /// </summary>
        public decimal VL_ITEM_004 { get; set; }

        /// <summary>
        /// Valor total do desconto.
        /// </summary>
        public decimal VL_DESC_005 { get; set; }

        /// <summary>
        /// Valor da base de cálculo de COFINS.
        /// </summary>
        public decimal VL_BC_COFINS_006 { get; set; }

        /// <summary>
        /// Alíquota de COFINS (em percentual).
        /// </summary>
        public decimal ALIQ_COFINS_007 { get; set; }

        /// <summary>
        /// Quantidade - Base de Cálculo COFINS.
        /// </summary>
        public decimal? QUANT_BC_COFINS_008 { get; set; }

        /// <summary>
        /// Alíquota de COFINS (em reais).
        /// </summary>
        public string ALIQ_COFINS_QUANT_009 { get; set; }

        /// <summary>
        /// Valor da COFINS.
        /// </summary>
        public decimal VL_COFINS_010 { get; set; }

        /// <summary>
        /// Código da conta analítica contábil debitada/creditada.
        /// </summary>
        public string COD_CTA_011 { get; set; }

        /// <summary>
        /// A leaf record counted as one line only when REG_001 is filled.
        /// </summary>
        public int QuantRegistros
        {
            get { return REG_001.isEmpty() ? 0 : 1; }
        }

    }
}
