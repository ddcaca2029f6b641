/*
 * Holds Portuguese user messages, as public static strings, for denied screen access, saving,
 * deleting and running a function.
 */
namespace BLL
{
    public class FrasesValidacoes
    {
        public static string CannotAccess = "Este usuário não pode acessar essa tela.";
        public static string CannotGravar = "Este usuário não pode gravar nessa tela.";
        public static string CannotApagar = "Este usuário não pode apagar nessa tela.";
        public static string CannotPermitir = "Este usuário não pode executar essa função.";
    }
}
