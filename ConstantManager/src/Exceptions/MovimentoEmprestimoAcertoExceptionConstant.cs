namespace ConstantManager.Exceptions
{
    /// <summary>
    /// Messages for a loan settlement. A pending quantity below zero is rejected, and every
    /// settlement must point to an existing loan movement.
    /// </summary>
    public class MovimentoEmprestimoAcertoExceptionConstant
    {
        /// <summary>
        /// A qtde pendente não pode ser negativa.
        /// </summary>
        public const string QTDE_PENDENTE_NEGATIVA = "A qtde pendente não pode ser negativa.";

        /// <summary>
        /// Não existe movimento empréstimo vinculado ao acerto.
        /// </summary>
        public const string MOVIMENTO_EMPRESTIMO_NAO_ENCONTRADO = "Não existe movimento empréstimo vinculado ao acerto.";
    }
}
