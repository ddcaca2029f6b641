namespace BLL
{
    /// <summary>
    /// Letter codes of Movimento_Produto.Tipo that Movimento_ProdutoBLL compares by name:
    /// entrada, saída, indústria and adicional.
    /// </summary>
    public enum TipoMovProduto
    {
        E,
        S,
        I,
        A
    }
}
