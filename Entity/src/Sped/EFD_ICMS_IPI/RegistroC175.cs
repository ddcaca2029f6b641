using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C175: OPERAÇÕES COM VEÍCULOS NOVOS
    /// </summary>
    public class RegistroC175
    {
        /// <summary>
        /// Texto fixo contendo “C175”
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Indicador de tipo de operação com o veículo: 
        /// 0 – Venda 
        /// 1 – Saída para faturamento futuro 
        /// 2 – Faturamento de veículo anteriormente remetido com fim específico de exportação 
        /// 3 – Faturamento de veículo anteriormente remetido para venda à ordem 
        /// 4 – Faturamento de veículo anteriormente remetido para venda para concessionária
        /// </summary>
        public string IND_VEIC_OPER_002 { get; set; }
        /// <summary>
        /// CNPJ do estabelecimento destinatário/adquirente 
        /// Preenchimento: 
        /// -Se IND_VEIC_OPER = “0”: no caso de venda, informar o CNPJ do estabelecimento destinatário/adquirente, ou, se não houver, informar o CNPJ do estabelecimento emitente. 
        /// -Se IND_VEIC_OPER = “1,2,4”: informar o CNPJ do estabelecimento destinatário/adquirente. 
        /// -Se IND_VEIC_OPER = “3”: informar o CNPJ do estabelecimento emitente.
        /// </summary>
        public string CNPJ_003 { get; set; }
        /// <summary>
        /// Sigla da Unidade da Federação do estabelecimento destinatário/adquirente. 
        /// Preenchimento: 
        /// -Se IND_VEIC_OPER = “0”: no caso de venda, informar a UF do estabelecimento destinatário/adquirente, ou, se não houver, informar a UF do estabelecimento emitente. 
        /// -Se IND_VEIC_OPER = “1,2,4”: informar a UF do estabelecimento destinatário/adquirente. 
        /// -Se IND_VEIC_OPER = “3”: informar a UF do estabelecimento emitente
        /// </summary>
        public string UF_004 { get; set; }
        /// <summary>
        /// Chassi do veículo
        /// </summary>
        public string CHASSI_VEIC_005 { get; set; }
        /// <summary>
        /// Counts one only when REG_001 is filled. The indicator, CNPJ and UF are strings with no
        /// cross-check against the filling rules listed for each operation type. The count does not
        /// look at any of these fields.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
