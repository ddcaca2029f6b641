/*
 * Portuguese messages for customers and suppliers. They cover deletes blocked for customer 1 or
 * for linked sales and products, inverted dates, invalid phone numbers, search settings, credit
 * checks at sale time, and tax-number validation. Each is a const string, so the compiler copies
 * it into every calling assembly, and those assemblies must be rebuilt after a change.
 */
namespace ConstantManager.Exceptions
{
    public class CliForExceptionConstant
    {
        public const string CLIENTE_PADRAO_NAO_ENCONTRADO = "Não foi possível identificar o cliente padrão.";
        /// <summary>
        /// Marks the customer with code 1 as undeletable outright. Other customers are refused only
        /// because of linked data, as the next two messages show.
        /// </summary>
        public const string CLIENTE_CODIGO_1 = "O cliente 1 não pode ser apagado.";
        public const string CLIENTE_COM_VENDA = "O cliente não pode ser apagado, pois existem vendas relacionadas.";
        public const string CLIENTE_COM_PRODUTO = "O cliente não pode ser apagado, pois existem produtos relacionadas.";
        public const string SELECIONE_UM_REGISTRO = "Selecione um registro";
        public const string DATA_LEMBRETE_INICIAL_MAIOR_FINAL = "Data de inicio do lembrete é maior que e a data final";
        public const string DATA_MOVIMENTACAO_INICIAL_MAIOR_FINAL = "Data de inicio da movimentação é maior que a data final";
        public const string TELEFONE_INVALIDO = "O telefone do cliente é inválido!";
        /// <summary>
        /// The \n escape splits the text into two lines when shown. The escaped quotes put the
        /// option label "Liberar Venda" in double quotes.
        /// </summary>
        public const string NAO_POSSIVEL_VERIFICAR_LIMITE_DISPONIVEL = "Não foi possível verificar limite de crédito e contas em atraso no servidor.\nUtilize a opção \"Liberar Venda\" caso necessário";
        public const string CLIFOR_NAO_ENCONTRADO = "Não foi possível identificar o cliente selecionado";
        public const string FORNECEDOR_NAO_ENCONTRADO = "Não foi possível identificar o fornecedor selecionado";
        public const string SELECIONE_UM_CLIENTE = "Selecione um cliente";
        public const string CLIENTE_SEM_UF_PARA_IMPOSTOS = "Cliente não possui UF, portanto não é possível determinar os impostos";
        public const string CAMPOS_NAO_INFORMADOS = "Selecione um ou mais campos para realizar a busca.";
        public const string TIPO_NAO_INFORMADO = "Informe o tipo que deseja buscar.";
        public const string CLIENTE_SEM_NOME = "O campo nome é obrigatório.";
        public const string CLIENTE_BLOQUEADO = "Cliente bloqueado.";
        /// <summary>
        /// Blocks instalment (a prazo) sales, not all sales, for customers with overdue accounts.
        /// The next message covers exceeding the available credit limit.
        /// </summary>
        public const string CLIENTE_CONTA_ATRASO = "Cliente possui contas em atraso, não é permitido vender a prazo para clientes com conta em atraso";
        public const string ULTRAPASSOU_LIMITE = "O total deste parcelamento ultrapassa o limite de crédito disponível do cliente";
        public const string TROCA_CLIENTE_LISTA_DE_PEDIDOS = "Não é possível trocar de cliente na tela de visualização de pedidos.";
        public const string TROCA_CLIENTE_MESA_RESERVADA = "Não é possível trocar cliente de uma mesa reservada.";
        public const string CLIENTE_FOR_OBRIGATORIO = "Cliente ou Fornecedor é obrigatório";
        /// <summary>
        /// CPF is the Brazilian individual taxpayer number and CNPJ the company one; a single
        /// message covers both.
        /// </summary>
        public const string CpfCnpjInvalido = "CPF/CNPJ inválido!";
        public const string CpfCnpjJaExiste = "Já existe um cliente/fornecedor com o CPF/CNPJ informado";
        /// <summary>
        /// Says strictly greater than 1, so by its wording code 1 itself is rejected.
        /// </summary>
        public const string CodigoInvalidoMaiorQue1 = "Código deve ser maior que 1";
        public const string DescontoJuntoComAcrescimo = "Cliente não pode ter desconto e acréscimo ao mesmo tempo";
        public const string PessoaAssociadoFilial = "Esta pessoa está associada à uma filial!";
        public const string ConfiguracaoTelaPesquisaClienteNaoDefinida = "Configuração da tela de pesquisa não definida.";
        public const string NaoVenderClienteSPCVencido = "Não é possível vender para cliente com consulta vencida do SPC.";
    }
}
