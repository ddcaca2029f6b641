using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Nota Fiscal de Venda a Consumidor (código 02).
    /// </summary>
    public class RegistroC175
    {
        /// <summary>
        /// Texto fixo contendo "C175"
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Código Fiscal de Operação e Prestação
        /// </summary>
        public string CFOP_002 { get; set; }

        /// <summary>
        /// Valor da operação correspondente às mercadorias ou ao serviço.
        /// </summary>
        public decimal VL_OPR_003 { get; set; }

        /// <summary>
        /// Valor total do desconto
        /// </summary>
        public decimal VL_DESC_004 { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente ao PIS.
        /// </summary>
        public string CST_PIS_005 { get; set; }

        /// <summary>
        /// Valor da base de cálculo de PIS.
        /// </summary>
        public decimal VL_BC_PIS_006 { get; set; }

        /// <summary>
        /// Alíquota do PIS (em percentual).
        /// </summary>
        public decimal ALIQ_PIS_007 { get; set; }

        /// <summary>
        /// Quantidade - Base de Cálculo PIS.
        /// </summary>
        public string QUANT_BC_PIS_008 { get; set; }

        /// <summary>
        /// Alíquota do PIS (em reais).
        /// </summary>
        public string ALIQ_PIS_QUANT_009 { get; set; }

        /// <summary>
        /// Valor do PIS.
        /// </summary>
        public decimal VL_PIS_010 { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente à COFINS.
        /// </summary>
        public string CST_COFINS_011 { get; set; }

        /// <summary>
        /// Valor da base de cálculo da COFINS.
        /// </summary>
        public decimal VL_BC_COFINS_012 { get; set; }

        /// <summary>
        /// Alíquota da COFINS (em percentual).
        /// </summary>
        public decimal ALIQ_COFINS_013 { get; set; }

        /// <summary>
        /// Quantidade - Base de Cálculo COFINS.
        /// </summary>
        public string QUANT_BC_COFINS_014 { get; set; }

        /// <summary>
        /// Alíquota da COFINS (em reais).
        /// </summary>
        public string ALIQ_COFINS_QUANT_015 { get; set; }

        /// <summary>
        /// Valor da COFINS.
        /// </summary>
        public decimal VL_COFINS_016 { get; set; }

        /// <summary>
        /// Código da conta analítica contábil debitada/creditada.
        /// </summary>
        public string COD_CTA_017 { get; set; }
        /// <summary>
        /// Field 18 of the record.
        /// </summary>
        public string INFO_COMPL_018 { get; set; }

        /// <summary>
        /// A leaf record: one line when REG_001 is filled, otherwise zero.
        /// </summary>
        public int QuantRegistros
        {
            get { return REG_001.isEmpty() ? 0 : 1; }
        }

    }
}
