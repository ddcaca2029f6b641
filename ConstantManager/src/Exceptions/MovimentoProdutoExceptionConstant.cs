/*
 * Holds the Portuguese messages for items within a movement, covering unit and final prices,
 * quantities, splitting an item, cancelled or non-removable items, and discount and surcharge
 * values.
 */
namespace ConstantManager.Exceptions
{
    public class MovimentoProdutoExceptionConstant
    {
        public const string ITEM_NAO_ENCONTRADO = "Não foi possível identificar o item selecionado.";
        public const string PRECO_FINAL_SUPERIOR_A_ZERO = "Preço final do produto deve ser superior a zero";
        public const string VALOR_UNITARIO_SUPERIOR_A_ZERO = "Valor unitário deve ser maior que zero";
        /// <summary>
        /// Refers to a fractional quantity, such as 1.5, entered for a product counted only in
        /// whole units.
        /// </summary>
        public const string QUANTIDADE_FRACIONADA_PRODUTO_INTEIRO = "Quantidade fracionada para produto inteiro";
        public const string QTDE_NOVA_MAIOR_ANTERIOR = "Qtde nova não pode ser maior que a do movimento.";
        public const string PRODUTO_SEM_AREA_IMPRESSAO = "Não existe área de impressão cadastrada no produto";
        public const string INFORMAR_QTDE = "Informe a qtde.";
        /// <summary>
        /// For splitting, the wording asks for a quantity strictly below the item's own, so an item
        /// of 3 units can be split off as 1 or 2, not 3.
        /// </summary>
        public const string QTDE_DESMEBRAMENTO_INCORRETA = "Qtde. deve ser menor que a qtde. do item";
        public const string ITEM_JA_EFETIVADO = "Item já efetivado, não é possivel desmembrar.";
        public const string VALOR_UNITARIO_INVALIDO = "Valor unitário inválido.";
        public const string QTDE_INVALIDO = "Qtde inválido.";
        public const string VALOR_FINAL_INVALIDO = "Valor final inválido.";
        public const string VALOR_DESCONTO_INVALIDO = "Valor desconto inválido.";
        public const string VALOR_TOTAL_INVALIDO = "Valor total inválido.";
        public const string ITEM_CANCELADO = "Item cancelado";
        public const string ValorAcrescimoInvalido = "Valor acréscimo inválido.";
        public const string NaoPermiteRemoverEsseItem = "Esse item está configurado para não permitir remoção";
        /// <summary>
        /// Accepts exactly R$0,01 as the floor for an item, while VALOR_UNITARIO_SUPERIOR_A_ZERO
        /// asks only for more than zero.
        /// </summary>
        public const string ValorItemMaiorQueUmCentavo = "Valor do item deve ser ao menos R$0,01";
        public const string ValorDescontoNegativo = "O valor de desconto não pode ser negativo.";
    }
}
