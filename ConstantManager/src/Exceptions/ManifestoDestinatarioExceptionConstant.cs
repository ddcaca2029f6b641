namespace ConstantManager.Exceptions
{
    /// <summary>
    /// Constants de exceção para o manifesto do destinatario
    /// </summary>
    public class ManifestoDestinatarioExceptionConstant
    {
        /// <summary>
        /// Chave de acesso da nota inválida.
        /// </summary>
        public const string CHAVE_INVALIDA = "Chave de acesso da nota inválida.";
        /// <summary>
        /// Selecione um manifesto.
        /// </summary>
        public const string SELECIONE_MANIFESTO = "Selecione um manifesto.";
        /// <summary>
        /// Selecione apenas um manifesto.
        /// </summary>
        public const string SELECIONE_UNICO = "Selecione apenas um manifesto.";
        /// <summary>
        /// Sincronia em execução
        /// </summary>
        public const string SINCRONIA_MDE_EM_EXECUCAO = "Uma sincronia do manifesto do destinatário já está em execução no momento.";
        /// <summary>
        /// Sincronia desativada
        /// </summary>
        public const string SYNC_MDE_DESATIVADO = "A sincronia do manifesto do destinatário está desativada.";
    }
}
