using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C160: DOCUMENTOS FISCAIS II – ITENS DO DOCUMENTO (CÓDIGO 01, 1B, 04 e 55)
    /// Este registro tem como finalidade complementar as informações da nota fiscal, registradas em layout de documento fiscal modelo 
    /// 1 ou 1-A, 04 e 55. Para cada ocorrência do Registro C100, que detalha as informações do documento fiscal, informar as ocorrências 
    /// relacionadas do Registro C160, quando houver, para complementar as informações de sua respectiva nota fiscal.
    /// </summary>
    public class RegistroC160
    {
        /// <summary>
        /// Texto fixo contendo “C160”
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Código do participante (campo 02 do Registro 0150).
        /// </summary>
        public string COD_PART_002 { get; set; }
        /// <summary>
        /// Placa de identificação do veículo automotor quando a prestação do serviço de transporte 
        /// for feita em veículo próprio ou de propriedade de terceiro. 
        /// ou Lista de Conhecimentos, quando a prestação for através de redespacho de outra empresa, 
        /// informando as respectivas Chaves de acesso do CT-e.
        /// </summary>
        public string VEIC_ID_003 { get; set; }
        /// <summary>
        /// Quantidade de volumes transportados. Formato: Campo numérico.
        /// </summary>
        public string QTD_VOL_004 { get; set; }
        /// <summary>
        /// Peso bruto em quilograma apurado por ocasião do despacho. Formato: Campo numérico.
        /// </summary>
        public string PESO_BRT_005 { get; set; }
        /// <summary>
        /// Peso líquido em quilograma correspondente à diferença entre os pesos bruto e a tara do veículo. Campo numérico.
        /// </summary>
        public string PESO_LIQ_006 { get; set; }
        /// <summary>
        /// Sigla da Unidade da Federação onde o veículo está licenciado. 
        /// ( * ) Somente para a prestação de serviço de transporte, Modelo 7 e 8.
        /// </summary>
        public string UF_ID_007 { get; set; }
        /// <summary>
        /// Counts one line only when REG_001 is set; otherwise zero. Volumes and gross and net
        /// weights are strings, so nothing here checks that net weight is not above gross. The
        /// record has no children, so the count is zero or one.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
