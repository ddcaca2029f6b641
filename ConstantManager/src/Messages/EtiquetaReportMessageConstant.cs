/*
 * Three fixed texts for the label-file screen: a reminder to load the label file after creating or
 * editing it, and two notices for when it fails.
 */
namespace ConstantManager.Messages
{
    public class EtiquetaReportMessageConstant
    {
        public const string CARREGAR_ARQUIVO = "Não se esqueça de carregar o arquivo da etiqueta após criação ou edição";
        public const string IMPOSSIVEL_CARREGAR_ARQUIVO = "Não foi possível carregar o arquivo";
        public const string SelecionarArquivoEdicao = "Não foi possível editar o arquivo, selecione um modelo para edição";
    }
}
