/*
 * Holds the Portuguese messages for the chart of accounts, covering the required code and name,
 * the allowed code range, fixed system entries, selecting level 2 or 3 parents, and deletion
 * blocked by dependent records.
 */
namespace ConstantManager.Exceptions
{
    public class PlanoContaExceptionConstant
    {
        public const string CODIGO_OBRIGATORIO = "Código é obrigatório.";
        /// <summary>
        /// The range 1 to 99999 exists only in this wording, so 0 or 100000 are the kind of codes
        /// it calls invalid; if the accepted range changes, this text must be edited to match.
        /// </summary>
        public const string CODIGO_INVALIDO = "Código deve ser entre 1 e 99999.";
        public const string CodigoFixoSistema = "Esse Plano de Contas não pode ser alterado porque é fixo do sistema";
        public const string NOME_OBRIGATORIO = "Nome é obrigatório.";
        public const string SELECIONE_PLANO3 = "Selecione um Plano 3";
        public const string SELECIONE_PLANO2 = "Selecione um Plano 2";
        public const string SELECIONE_REGISTRO = "Selecione um registro";
        /// <summary>
        /// The three delete messages form a chain: a plain chart account is held by a financial
        /// account, a Plano Conta 2 by a plain chart account, and a Plano Conta 3 by a Plano Conta
        /// 2.
        /// </summary>
        public const string DELETAR_PLANO_CONTA = "Não é possível deletar esse Plano Conta, pois existe um Financeiro Conta relacionado a ele.";
        public const string DELETAR_PLANO_CONTA2 = "Não é possível deletar esse Plano Conta 2, pois existe um Plano Conta relacionado a ele.";
        public const string DELETAR_PLANO_CONTA3 = "Não é possível deletar esse Plano Conta 3, pois existe um Plano Conta 2 relacionado a ele.";
        public const string CODIGO_INDISPONIVEL = "Não é possível utilizar esse código.";
    }
}
