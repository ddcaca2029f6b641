using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C116: INFORMAÇÃO PARA VALIDAÇÃO DA GERAÇÃO DE ICMS ST NAS OPERAÇÕES COM CUPOM FISCAL 
    /// ELETRÔNICO, NFC-E, NF-E, NOTA FISCAL DE TELECOMUNICAÇÕES E NOTA FISCAL CONSUMIDOR EMITIDA EM 
    /// SERVIÇO DE TRANSPORTE (CTE).
    /// </summary>
    public class RegistroC116
    {
        /// <summary>
        /// Texto fixo contendo “C116”
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.1.1.
        /// </summary>
        public string COD_MOD_002 { get; set; }
        /// <summary>
        /// Número de série do equipamento SAT ao qual o documento fiscal foi vinculado.
        /// </summary>
        public string NR_SAT_003 { get; set; }
        /// <summary>
        /// Chave de acesso referenciada, conforme Portarias Conjuntas RFB/Sufis no que se refere a Nota Fiscal Eletrônica e RFB/SECINS que dispões sobre o CT-e
        /// </summary>
        public string CHV_CFE_004 { get; set; }
        /// <summary>
        /// Número do cupom fiscal eletrônico referenciado.
        /// </summary>
        public string NUM_CFE_005 { get; set; }
        /// <summary>
        /// Data da emissão do documento fiscal.
        /// </summary>
        public string DT_DOC_006 { get; set; }
        /// <summary>
        /// Counts one only when REG_001 holds text; otherwise zero. The access key, the SAT serial
        /// and the issue date are all plain strings, so length and date format are not checked
        /// here. A record with only its data fields filled and no tag drops out of the totals.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
