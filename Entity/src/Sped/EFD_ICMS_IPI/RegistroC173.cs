using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C173: OPERAÇÕES COM MEDICAMENTOS
    /// </summary>
    public class RegistroC173
    {
        /// <summary>
        /// Texto fixo contendo "C173"
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Número do lote de fabricação/partida/série e de medicamentos. Este número deve ser 
        /// identificado na parte externa das embalagens
        /// </summary>
        public string LOTE_MED_002 { get; set; }
        /// <summary>
        /// Quantidade de produto nesse lote de fabricação/partida/série e de medicamento
        /// </summary>
        public string QTD_ITEM_003 { get; set; }
        /// <summary>
        /// Data de fabricação do medicamento. A data deverá seguir o formato DDMMAAAA, 
        /// onde DD é o dia, MM é o mês e AAAA é o ano completo
        /// </summary>
        public string DT_FAB_004 { get; set; }
        /// <summary>
        /// Data de validade do medicamento. A data deverá seguir o formato DDMMAAAA, 
        /// onde DD é o dia, MM é o mês e AAAA é o ano completo
        /// </summary>
        public string DT_VAL_005 { get; set; }
        /// <summary>
        /// Código Nacional de Identificação do Medicamento 
        /// (consultar coluna Identificação do Medicamento do arquivo xls fornecido)
        /// </summary>
        public string IND_MED_006 { get; set; }
        /// <summary>
        /// Tipo do produto: 0 – Similar 1- Genérico 2- Ético
        /// </summary>
        public string TP_PROD_007 { get; set; }
        /// <summary>
        /// Valor máximo permitido para comercialização do medicamento 
        /// (consultar coluna PMC 0% do arquivo xls fornecido)
        /// </summary>
        public string VL_TAB_MAX_008 { get; set; }
        /// <summary>
        /// Counts one only when REG_001 is set, otherwise zero. The lot quantity, the manufacture
        /// and expiry dates and the maximum price are strings. This class does not check the
        /// DDMMAAAA format or that expiry comes after manufacture. Several of these records may sit
        /// under one C170 item, one per lot.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
