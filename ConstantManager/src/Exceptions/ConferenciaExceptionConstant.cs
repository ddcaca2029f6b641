/*
 * Holds the messages for the product check (conferência), whose texts describe a start, check and
 * finish order: finishing before checking, missing permission to finish or redo, a check already
 * done or in progress, and services in transfers.
 */
namespace ConstantManager.Exceptions
{
    public class ConferenciaExceptionConstant
    {
        public const string SituacaoDiferenteDeConferindo = "Não é possível finalizar uma conferência antes de conferir!";
        public const string UsuarioNaoTemPermissaoParaFinalizar = "Usuário não tem permissão para finalizar conferência!";
        public const string SemPermissaoParaRefazer = "Sem permissão para refazer conferência!";
        public const string JaConferido = "Conferência já foi feita!";
        public const string ConferenciaEmAndamento = "Conferência em andamento!";
        public const string InicieAConferenciaAntes = "Inicia a conferência antes!";
        public const string ConferenciaInvalida = "Conferência de produtos inválida.";
        public const string ServicoEmTransferencia = "Não é possível adicionar serviço em transferências";

    }

}
