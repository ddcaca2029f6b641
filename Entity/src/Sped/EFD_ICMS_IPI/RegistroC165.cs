using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C165: OPERAÇÕES COM COMBUSTÍVEIS, LUBRIFICANTES E ÁLCOOL ETÍLICO RECARREGÁVEL 
    /// – ITENS DO DOCUMENTO (CÓDIGO 01, 1B, 04 E 55)
    /// </summary>
    public class RegistroC165
    {
        /// <summary>
        /// Texto fixo contendo “C165”
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Código do participante (campo 02 do Registro 0150) do detentor/transportador do Passe Fiscal. 
        /// Facultativo quando o transportador seja o próprio contribuinte.
        /// </summary>
        public string COD_PART_002 { get; set; }
        /// <summary>
        /// Placa de identificação do veículo automotor utilizado no transporte, fornecida pelo órgão competente do Estado credor do imposto.
        /// </summary>
        public string VEIC_ID_003 { get; set; }
        /// <summary>
        /// Código da autorização fornecido pela unidade federativa detentora do Passe Fiscal de crédito presumido.
        /// </summary>
        public string COD_AUT_004 { get; set; }
        /// <summary>
        /// Número do Passe Fiscal.
        /// </summary>
        public string NR_PASSE_005 { get; set; }
        /// <summary>
        /// Hora da entrada no estabelecimento. 
        /// Formato: HHMMSS
        /// </summary>
        public string HORA_006 { get; set; }
        /// <summary>
        /// Temperatura do Álcool Anidro Combustível ou Álcool Hidratado Combustível (ideal a 20ºC), quando houver a separação do ICMS próprio e do ICMS ST. Para os demais combustíveis e lubrificantes não deverá ser preenchido. Formato: Campo numérico
        /// </summary>
        public string TEMPER_007 { get; set; }
        /// <summary>
        /// Quantidade de volumes transportados. 
        /// Formato: Campo numérico.
        /// </summary>
        public string QTD_VOL_008 { get; set; }
        /// <summary>
        /// Peso bruto em quilograma apurado por ocasião do despacho. 
        /// (Campo não numérico é preenchido apenas nos casos em que exista outra UF (estado) informando o CFOP 1605 ou 2605)
        /// Formato: Campo 06 (ZZZZZZ=0,0000)
        /// </summary>
        public string PESO_BRT_009 { get; set; }
        /// <summary>
        /// Peso líquido em quilograma correspondente à diferença entre os pesos bruto e a tara do veículo.
        /// Formato: Campo 06 (ZZZZZZ=0,0000)
        /// </summary>
        public string PESO_LIQ_010 { get; set; }
        /// <summary>
        /// Nome do Motorista. 
        /// (Campo preenchido apenas nos casos em que exista outra UF (estado) informando o CFOP 1605 ou 2605)
        /// </summary>
        public string NOM_MOT_011 { get; set; }
        /// <summary>
        /// CPF do Motorista. 
        /// (Campo não numérico preenchido apenas nos casos em que exista outra UF (estado) informando o CFOP 1605 ou 2605).
        /// </summary>
        public string CPF_012 { get; set; }
        /// <summary>
        /// Sigla da Unidade da Federação onde o veículo está licenciado 
        /// (Campo não numérico preenchido apenas nos casos em que exista outra UF (estado) informando o CFOP 1605 ou 2605).
        /// </summary>
        public string UF_ID_013 { get; set; }
        /// <summary>
        /// Counts one only when REG_001 holds text; an empty tag means zero. Hour, temperature,
        /// weights and driver CPF are all strings, with no HHMMSS or numeric checks in this class.
        /// The fields noted as filled only for certain CFOP cases are not enforced here; the count
        /// ignores them entirely.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
