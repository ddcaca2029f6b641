/*
 * Defines five request kinds, numbered implicitly from zero in declaration order.
 */
namespace ApiScanntech.Enums
{
    public enum REQUEST_TYPE
    {
        ENVIAR_MOVIMENTO,
        ENVIAR_FECHAMENTO_DIARIO,
        SOLICITACAO_REENVIO_FECHAMENTO_DIARIO,
        SOLICITACAO_REENVIO_MOVIMENTO,
        LIST_NOVAS_PROMOCOES
    }
}
