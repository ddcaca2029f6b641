/*
 * Texts for receiving and paying accounts: confirmation prompts, progress messages ending in
 * '...', and short descriptions of where an entry came from.
 */
namespace ConstantManager.Messages
{
    public class FinanceiroContaMessageConstant
    {
        public const string OPERACAO_SEM_RETORNO_CONFIRMAR = "Esta operação não pode ser desfeita. Deseja confirmar?";
        public const string GERAR = "Gerar";
        public const string SALVAR_SEM_MODELO_SELECIONADO = "Necessário informar um modelo de documento fiscal para gravar as informações tributárias";
        /// <summary>
        /// The USADO_ and GERADO_ texts differ only in their first word, which tells what a receipt
        /// used apart from what it created.
        /// </summary>
        public const string USADO_RECEBIMNTO_CONTAS = "Usado no recebimento de conta(s)";
        public const string GERADO_RECEBIMNTO_CONTAS = "Gerado no recebimento de conta(s)";
        public const string CREDITO_CONTA_BANCARIA = "Crédito em conta bancária do recebimento de conta(s)";
        public const string DEBITO_CONTA_BANCARIA = "Debito em conta bancária do recebimento de conta(s)";
        public const string VERIFICANDO_CONTAS = "Verificando contas...";
        public const string DIVERSOS_CLIENTES = "Diversos clientes";
        /// <summary>
        /// Ends with a space, so an appended name follows 'Cliente: ' directly.
        /// </summary>
        public const string CLIENTE = "Cliente: ";
        public const string GERADO_PAGAMENTO_CONTAS = "Gerado do pagamento de varias contas";
        public const string GERADO_RECEBIMENTO_RECEBIVEL = "Gerado do recebimento de recebíveis";
        public const string GERADO_TROCO = "Gerado do recebimento de recebíveis";
        public const string GRAVANDO_CAIXA = "Gravando caixa...";
        public const string GERANDO_RECEBIMENTOS = "Gerando recebimentos...";
        /// <summary>
        /// The trailing space lets a number follow directly, so appending 12 gives 'Baixando conta
        /// 12'.
        /// </summary>
        public const string BAIXANDO_CONTA = "Baixando conta ";
        public const string TRANSFORMAR_TROCO_CREDITO = "Deseja transformar o troco em crédito?";
        public const string CONFIRMAR_TROCO = "Confirmar troco";
        public const string RECEBIMENTO_CANCELADO = "Recebimento cancelado";
        public const string GerandoParcelas = "Gerando parcelas...";
        public const string BaixandoCheques = "Baixando cheques...";

    }
}
