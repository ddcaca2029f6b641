/*
 * Progress texts for importing destination manifests, plus the NSU number format.
 */
namespace ConstantManager.Messages
{
    public class ManifestoDestinatarioMessageConstant
    {
        /// <summary>
        /// A custom numeric format of fifteen zeros, so 42.ToString(FORMATO_NSU) gives
        /// '000000000000042' and pads an NSU to fifteen digits.
        /// </summary>
        public const string FORMATO_NSU = "000000000000000";
        public const string VERIFICANDO_ULTIMO_NSU = "Verificando último NSU sincronizado...";
        public const string RETORNANDO_ULTIMOS_MANIFESTOS = "Retornando últimos manifestos...";
        /// <summary>
        /// Ends with a colon and no space, so the starting NSU appended after it needs its own
        /// separator.
        /// </summary>
        public const string IMPORTANDO_DOCUMENTOS = "Importando documentos. NSU inicial:";
        public const string FINALIZANDO_IMPORTACAO_MANISFETOS = "Finalizando processo de importação dos manifestos...";
        public const string ENVIANDO_CIENCIA_OPERACAO = "Enviando ciência das operações dos manifestos";
        public const string EFETUANDO_DOWNLOAD_XML = "Efetuando o download dos arquivos XML";
    }
}
