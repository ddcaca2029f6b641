/*
 * Confirmation texts for loan movements and for adding movements to or removing them from a
 * settlement. FECHAR_ACERTO_SEM_EFETIVAR is the only question among them, asked before closing a
 * loan that is not yet effectuated.
 */
namespace ConstantManager.Messages
{
    public class MovimentoEmprestimoMessageConstant
    {
        public const string EMPRESTIMO_EFETIVADO_COM_SUCESSO = "Movimento empréstimo efetivado com sucesso.";
        /// <summary>
        /// The '(s)' suffixes let one text serve one movement or many.
        /// </summary>
        public const string MOVIMENTO_REMOVIDO_DO_ACERTO = "Movimento(s) removido(s) do acerto.";
        public const string MOVIMENTO_INCLUIDO_NO_ACERTO = "Movimento(s) incluido(s) no acerto.";
        public const string MOVIMENTO_SALVO_COM_SUCESSO = "Movimento de venda/compra salvo com sucesso.";
        public const string MOVIMENTO_DEVOLUCAO_SALVO_COM_SUCESSO = "Movimento de venda/compra salvo com sucesso.";
        public const string FECHAR_ACERTO_SEM_EFETIVAR = "O empréstimo atual ainda não foi efetivado. Deseja realmente fecha-lo?";
        public const string MedicaoEmprestimoSalvoComSucesso = "Medição do empréstimo salvo com sucesso.";
    }
}
