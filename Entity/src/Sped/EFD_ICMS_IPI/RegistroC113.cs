using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C113: INFORMAÇÃO DOS DOCUMENTOS FISCAIS REFERENCIADOS, EXCETO OS DOCUMENTOS 
    /// FISCAIS DE AQUISIÇÃO REFERENTES À PRESTAÇÃO DE SERVIÇO DE TRANSPORTE
    /// </summary>
    public class RegistroC113
    {
        /// <summary>
        /// Texto fixo contendo "C113"
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Indicador do tipo do documento fiscal: 
        /// 0- Entrada 
        /// 1- Saída
        /// </summary>
        public int IND_OPER_002 { get; set; }
        /// <summary>
        /// Indicador do emitente do documento fiscal: 
        /// 0- Emissão própria 
        /// 1- Terceiros
        /// </summary>
        public int IND_EMIT_003 { get; set; }
        /// <summary>
        /// Código do participante (campo 02 do Registro 0150): 
        /// Preenchimento: Campo txt 
        /// -Se IND_EMIT = “0”, informar o COD_PART do destinatário no registro C100. 
        /// -Se IND_EMIT = “1”, informar o COD_PART do emitente no registro C100.
        /// </summary>
        public string COD_PART_004 { get; set; }
        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.1.1: 
        /// Preenchimento: Informar o código correspondente ao modelo de documento fiscal.
        /// </summary>
        public int COD_MOD_005 { get; set; }
        /// <summary>
        /// Série do documento fiscal 
        /// Preenchimento: Campo txt 
        /// Todas as séries utilizadas devem estar informadas.
        /// </summary>
        public int SER_006 { get; set; }
        /// <summary>
        /// Subsérie do documento fiscal 
        /// Preenchimento: Campo txt
        /// </summary>
        public int SUB_007 { get; set; }
        /// <summary>
        /// Número do documento fiscal 
        /// Preenchimento: Campo num. 
        /// Informar o número do documento fiscal referenciado.
        /// </summary>
        public int NUM_DOC_008 { get; set; }
        /// <summary>
        /// Data da emissão do documento fiscal 
        /// Preenchimento: Campo num 
        /// Informar a data da emissão do documento fiscal.
        /// </summary>
        public System.DateTime DT_DOC_009 { get; set; }
        /// <summary>
        /// Chave do Documento Eletrônico
        /// </summary>
        public string CHV_DOCe_010 { get; set; }
        /// <summary>
        /// Counts one line only when REG_001 is filled; otherwise zero. Unlike most records in this
        /// block, the indicators, model, series, subseries and number are typed as int, and the
        /// date as DateTime. That means an unset instance still carries zero values and
        /// DateTime.MinValue rather than empty fields. So the emptiness of REG_001, not these
        /// fields, decides whether the record counts.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
