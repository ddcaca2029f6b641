using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C115: INFORMAÇÃO COMPLEMENTAR DE DOCUMENTOS FISCAIS REFERENCIADOS, EXCETO DOCUMENTOS 
    /// FISCAIS DE AQUISIÇÃO REFERENTES À PRESTAÇÃO DE SERVIÇO DE TRANSPORTE
    /// </summary>
    public class RegistroC115
    {
        /// <summary>
        /// Texto fixo contendo “C115”
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Indicador de carga e descarga: 
        /// 0- Carga 
        /// 1- Descarga
        /// </summary>
        public string IND_CARGA_OPER_002 { get; set; }
        /// <summary>
        /// CNPJ do Recinto Alfandegado onde ocorreu operação de carga ou descarga da embarcação ou aeronave
        /// </summary>
        public string CNPJ_COL_003 { get; set; }
        /// <summary>
        /// Inscrição Estadual do Recinto Alfandegado onde ocorreu operação de carga ou descarga da embarcação ou aeronave
        /// </summary>
        public string IE_COL_004 { get; set; }
        /// <summary>
        /// CPF do Recinto Alfandegado onde ocorreu operação de carga ou descarga da embarcação ou aeronave
        /// </summary>
        public string CPF_COL_005 { get; set; }
        /// <summary>
        /// Código IBGE do município do Recinto Alfandegado onde ocorreu a operação de carga ou descarga da embarcação ou aeronave.
        /// </summary>
        public string COD_MUN_COL_006 { get; set; }
        /// <summary>
        /// CNPJ do destinatário constante no Manifesto/Itinerário/Romaneio de Carga ou comprovante de entrega de mercadoria em meio de transporte matriz
        /// </summary>
        public string CNPJ_ENTG_007 { get; set; }
        /// <summary>
        /// Inscrição Estadual do destinatário constante no Manifesto/Itinerário/Romaneio de Carga ou comprovante de entrega de mercadoria em meio de transporte matriz
        /// </summary>
        public string IE_ENTG_008 { get; set; }
        /// <summary>
        /// CPF do destinatário constante no Manifesto/Itinerário/Romaneio de Carga ou comprovante de entrega de mercadoria em meio de transporte matriz
        /// </summary>
        public string CPF_ENTG_009 { get; set; }
        /// <summary>
        /// Código Município (tabela IBGE) do destinatário constante no Manifesto/Itinerário/Romaneio de Carga ou comprovante de entrega de mercadoria em meio de transporte matriz
        /// </summary>
        public string COD_MUN_ENTG_010 { get; set; }
        /// <summary>
        /// Adds one to the file totals only when REG_001 is set; an empty tag means zero regardless
        /// of the other fields. The CNPJ, IE and CPF fields for the customs area and for the
        /// recipient are all plain strings. No rule in this class enforces that only one of CNPJ or
        /// CPF is given per party, or checks their digit formats. The count does not depend on any
        /// of them.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
