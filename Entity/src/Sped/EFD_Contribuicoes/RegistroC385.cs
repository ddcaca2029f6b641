using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Registro analítico do resumo diário dos documentos fiscais (código 2D) relativos à ECF.
    /// </summary>
    public class RegistroC385
    {
        /// <summary>
        /// Texto fixo contendo "C385"
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente ao COFINS, conforme a Tabela indicada no item 4.3.4.
        /// </summary>
        public string CST_COFINS_002 { get; set; }

        /// <summary>
        /// Código do item (campo 02 do Registro 0200).
        /// </summary>
        public string COD_ITEM_003 { get; set; }

        /// <summary>
        /// Valor total do item (mercadorias ou serviços).
        /// </summary>
        public decimal VL_ITEM_004 { get; set; }

        /// <summary>
        /// Valor da base de cálculo de COFINS.
        /// </summary>
        public decimal VL_BC_COFINS_005 { get; set; }

        /// <summary>
        /// Alíquota de COFINS (em percentual).
        /// </summary>
        public decimal ALIQ_COFINS_006 { get; set; }

        /// <summary>
        /// Quantidade - Base de Cálculo COFINS.
        /// </summary>
        public decimal QUANT_BC_COFINS_007 { get; set; }

        /// <summary>
        /// Alíquota da COFINS (em reais)
        /// </summary>
        public decimal ALIQ_COFINS_QUANT_008 { get; set; }

        /// <summary>
        /// Valor do COFINS.
        /// </summary>
        public decimal VL_COFINS_009 { get; set; }

        /// <summary>
        /// Código de conta analítica contábil debitada/creditada.
        /// </summary>
        public int COD_CTA_010 { get; set; }

        /// <summary>
        /// A leaf record counted as one line only when REG_001 is filled.
        /// </summary>
        public int QuantRegistros
        {
            get { return REG_001.isEmpty() ? 0 : 1; }
        }

    }
}
