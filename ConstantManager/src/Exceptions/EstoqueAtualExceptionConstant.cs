/*
 * Stock messages for counts, adjustments, price tables, tax classes and quantities, plus two
 * product-lookup failures.
 */
namespace ConstantManager.Exceptions
{
    public class EstoqueAtualExceptionConstant
    {
        public const string ERRO_ADICIOANR_ITEM = "Erro ao adicionar item";
        public const string NENHUMA_CONTAGEM_PARA_IMPRESSAO = "Nenhuma contagem selecionada para impressão.";
        public const string NENHUM_PRODUTO_CONTAGEM = "Não existe nenhum produto lançado para esta contagem.";
        public const string PRECISA_ABRIR_MOVIMENTO = "Abra um novo movimento para zerar o estoque.";
        public const string QUANTIDADE_INVALIDA = "A quantidade informada não é válida.";
        public const string USUARIO_SEM_PERMISSAO_EFETIVAR = "Usuário sem permissao para efetivar ajuste de estoque.";
        public const string FILIAL_OBRIGATORIO = "Filial é obrigatório";
        public const string SELECIONE_TABELA_PRECO = "Selecione uma tabela de preço";
        /// <summary>
        /// Follows the single price-table prompt above and asks for a second table as well.
        /// </summary>
        public const string SELECIONE_OUTRA_TABELA_PRECO = "Selecione uma segunda tabela de preço";
        /// <summary>
        /// Fits an inverted range, for instance an upper quantity of 5 against a lower one of 10.
        /// </summary>
        public const string QUANTIDADE_SUPERIOR_INVALIDA = "A quantidade superior não pode ser menor que a inferior";
        public const string CLASSEIMPOSTO_NAO_INFORMADOS = "É necessário informar pelo menos uma classe de imposto";
        /// <summary>
        /// Requires a date strictly before today, so by this wording the current day itself is
        /// refused.
        /// </summary>
        public const string DATA_VALIDA = "A data selecionada deve ser menor que a data atual.";
        public const string PRODUTO_SEM_ESTOQUE_SUFICIENTE = "Produto não possui estoque suficiente";
        /// <summary>
        /// The double underscore in Produto__Ide is part of the shown text as written.
        /// </summary>
        public const string ProdutoIdeNaoInformado = "Produto__Ide não informado.";
        public const string ProdutoNaoInformado = "Produto incorreto, verifique com o suporte.";
    }
}
