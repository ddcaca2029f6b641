/*
 * Holds the messages for this online-store integration: missing OAuth client id, secret,
 * authorization code, access token or user id, a sync running or disabled, a response with no
 * store id, a failed request and an unsupported object type.
 */
namespace ConstantManager.Exceptions
{
    public class NuvemShopExceptionConstant
    {
        public const string IdObrigatorio = "Não foi possível identificar o client id.";
        public const string SecretObrigatorio = "Não foi possível identificar o client secret.";
        public const string CodeObrigatorio = "Não foi possível identificar o authorization code.";
        public const string SincroniaExecucao = "Uma sincronia do NuvemShop já está em execução no momento.";
        public const string SyncNuvemShopDesativado = "A sincronia do NuvemShop está desativada.";
        public const string AccessTokenObrigatorio = "Não foi possível identificar o AccessToken do NuvemShop.";
        public const string UserIdObrigatorio = "Não foi possível identificar o UserId do NuvemShop.";
        /// <summary>
        /// Shown when the integration's response lacks its own id; the text asks the user to
        /// contact support.
        /// </summary>
        public const string IdNuvemShopNulo = "A integração não está retornando com o valor do Id NuvemShop, por favor entrar em contato com o suporte.";
        public const string FlahaEnvioRequisicao = "Houve uma falha no envio da requisição.";
        public const string ObjetoNaoSuportado = "Tipo de objeto não suportado.";
    }
}
