/*
 * Holds photo messages: none selected, an unreadable URL, a save error, and a file above the 250
 * KB limit, a figure that appears only in the text.
 */
namespace ConstantManager.Exceptions
{
    public class FotoExceptionConstant
    {
        public const string FOTO_OBJETO_INVALIDO = "Por favor, selecione uma foto.";
        public const string FOTO_ERRO_CARREGAR = "Url inválida! Por favor, tente novamente ou selecione uma imagem.";
        public const string FOTO_MUITO_GRANDE = "Imagem muito grande. O tamanho máximo permitido é 250kb.";
        public const string FOTO_ERRO_SAVE = "Erro ao salvar.";
    }
}
