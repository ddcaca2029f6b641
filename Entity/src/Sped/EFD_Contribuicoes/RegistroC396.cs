using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Item detail kept under C395, carrying PIS and COFINS values side by side in one record.
    /// </summary>
    public class RegistroC396
    {
        /// <summary>
        /// Texto fixo contendo "C396"
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Código do item(campo 02 do Registro 0200).
        /// </summary>
        public string COD_ITEM_002 { get; set; }

        /// <summary>
        /// Valor total do item (mercadorias ou serviços), código 07 da tabela indicada
        /// no item 4.3.7.
        /// </summary>
        public decimal VL_ITEM_003 { get; set; }

        /// <summary>
        /// Valor total do desconto.
        /// </summary>
        public decimal VL_DESC_004 { get; set; }

        /// <summary>
        /// Código da Natureza da Base de Cálculo dos Créditos, conforme Tabela
        /// indicada no item 4.3.7.
        /// </summary>
        public string NAT_BC_CRED_005 { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente ao PIS/Pasep, conforme a Tabela
        /// indicada no item 4.3.3.
        /// </summary>
        public string CST_PIS_006 { get; set; }

        /// <summary>
        /// Valor da base de cálculo de PIS.
        /// </summary>
        public decimal VL_BC_PIS_007 { get; set; }

        /// <summary>
        /// Alíquota de PIS (em percentual).
        /// </summary>
        public decimal ALIQ_PIS_008 { get; set; }

        /// <summary>
        /// Valor do PIS.
        /// </summary>
        public decimal VL_PIS_009 { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente à COFINS, conforme a Tabela indicada
        /// no item 4.3.4.
        /// </summary>
        public string CST_COFINS_010 { get; set; }

        /// <summary>
        /// Valor da base de cálculo de COFINS.
        /// </summary>
        public decimal VL_BC_COFINS_011 { get; set; }

        /// <summary>
        /// Alíquota de COFINS (em percentual).
        /// </summary>
        public decimal ALIQ_COFINS_012 { get; set; }

        /// <summary>
        /// Valor da COFINS.
        /// </summary>
        public decimal VL_COFINS_013 { get; set; }

        /// <summary>
        /// Código de conta analítica contábil debitada/creditada.
        /// </summary>
        public string COD_CTA_014 { get; set; }

        /// <summary>
        /// A leaf record counted as one line only when REG_001 is filled.
        /// </summary>
        public int QuantRegistros
        {
            get { return REG_001.isEmpty() ? 0 : 1; }
        }

    }
}
