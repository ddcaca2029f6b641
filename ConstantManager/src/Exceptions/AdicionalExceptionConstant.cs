/*
 * Groups the messages shown when an extra (adicional) cannot be selected, excluded or added to an
 * item, as public string constants. Because they are const, their text is copied into each calling
 * assembly at build time, so edits here take effect only after those callers are rebuilt.
 */
namespace ConstantManager.Exceptions
{
    public class AdicionalExceptionConstant
    {
		public const string ADICIONAL_NAO_ENCONTRADO = "Não foi possível identificar o adicional selecionado.";
		public const string SELECIONE_ADICIONAL = "Selecione um adicional.";
		public const string SELECIONE_ADICIONAL_EXCLUIR = "Selecione um adicional para excluir.";
		public const string INFORME_TIPO_ADICIONAL = "É necessário informar o tipo de adicional";
		public const string SEM_COMBINACAO_PARA_ADICIONAL = "Sem combinação incluida para adicional";
		public const string LIMITE_ADICIONAIS_ALCANCADO = "Limite de adicionais alcançado para o item";
		public const string NAO_PERMITE_ADICIONAL_BALANCA_VENDA_POR_PRECO = "Não pode adicional em item com balança ou venda por preço.";
		public const string NaoPodeIncluirProdutoAdicionalQueJafoiInseridoNoProduto = "Não permite incluir um produto adicional que já foi inserido como produto.";
		public const string NaoPodeIncluirEssasOpcoesComAutoIncluir = "Essas opções não são permitidas com o Auto Incluir.";
		
	}
}
