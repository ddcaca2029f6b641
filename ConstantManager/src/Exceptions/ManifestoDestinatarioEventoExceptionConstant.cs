namespace ConstantManager.Exceptions
{
    /// <summary>
    /// Constants de exceção para o manifesto do destinatario
    /// </summary>
    public class ManifestoDestinatarioEventoExceptionConstant
    {
        /// <summary>
        /// Chave de acesso da nota inválida.
        /// </summary>
        public const string CHAVE_INVALIDA = "Chave de acesso da nota inválida.";
    }
}
