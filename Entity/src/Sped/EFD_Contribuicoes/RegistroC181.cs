using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Nota Fiscal Eletrônica (Código 55) - Detalhamento da consolidação por CFOP, CST e por alíquotas do PIS/PASEP
    /// </summary>
    public class RegistroC181
    {
        /// <summary>
        /// Texto fixo contendo "C181"
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente ao PIS.
        /// </summary>
        public string CST_PIS_002 { get; set; }

        /// <summary>
        /// Código Fiscal de Operação e Prestação
        /// </summary>
        public string CFOP_003 { get; set; }

        /// <summary>
        /// Valor total do item (mercadorias ou serviços)
        /// </summary>
        public decimal VL_ITEM_004 { get; set; }

        /// <summary>
        /// Valor total do desconto
        /// </summary>
        public decimal VL_DESC_005 { get; set; }

        /// <summary>
        /// Valor da base de cálculo de PIS
        /// </summary>
        public decimal VL_BC_PIS_006 { get; set; }

        /// <summary>
        /// Alíquota do PIS (em percentual)
        /// </summary>
        public decimal ALIQ_PIS_007 { get; set; }

        /// <summary>
        /// Quantidade - Base de Cálculo PIS.
        /// </summary>
        public decimal? QUANT_BC_PIS_008 { get; set; } //Deve ser numerico e positivo

        /// <summary>
        /// Alíquota do PIS (em reais)
        /// </summary>
        public string ALIQ_PIS_QUANT_009 { get; set; }//Deve ser numerico e positivo

        /// <summary>
        /// Valor do PIS
        /// </summary>
        public decimal VL_PIS_010 { get; set; }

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
