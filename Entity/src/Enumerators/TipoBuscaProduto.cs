using System.ComponentModel;

namespace Entity.Enumerators {
    /// <summary>
    /// Product search modes. The values are implicit from 0, so inserting a member shifts every
    /// value after it.
    /// </summary>
    public enum TipoBuscaProduto {
        [Description("Busca Geral")]
        Geral,
        [Description("Busca de produtos a fabricar")]
        ProdutoFabricar,
        [Description("Busca de insumos")]
        Insumo,
        [Description("Busca de adicional")]
        Adicional,
        [Description("Busca de couvert")]
        Couvert,
        [Description("Serviço")]
        Servico,
        [Description("Produto")]
        Produto,
        [Description("Kit")]
        Kit,
        [Description("Busca de produtos a desagregar")]
        ProdutoDesagregar,
        [Description("Produto")] PRODUTOS = Produto,
        [Description("Serviço")] SERVICOS = Servico,
        // The composition and production order windows: the product made (Codigo) and its inputs (Aux); the price adjustment's product.
        [Description("Busca de produtos a fabricar")] Codigo = ProdutoFabricar,
        [Description("Busca de produtos a fabricar")] Codigo_Fabricado = ProdutoFabricar,
        [Description("Busca de insumos")] Aux = Insumo,
        [Description("Busca de insumos")] Codigo_Insumo = Insumo,
        [Description("Busca Geral")] Principal = Geral,
        // Gourmet: any input but the couvert one searches everything.
        [Description("Busca Geral")] _Outro = Geral,
        // MibeVio's sale window (products, services or both) and the Gourmet set-up searches (by barcode, by supplier code: a general search).
        [Description("Busca Geral")] NORMAL = Geral, [Description("Busca Geral")] TODOS = Geral, [Description("Busca Geral")] ProdutosEServicos = Geral,
        [Description("Busca Geral")] CODIGO_BARRAS = Geral, [Description("Busca Geral")] ProdutoFornecedor = Geral,
        [Description("Produto")] PRODUTO = Produto, [Description("Produto")] Produtos = Produto, [Description("Produto")] ProdutosOnly = Produto,
        [Description("Serviço")] SERVICO = Servico, [Description("Serviço")] Servicos = Servico, [Description("Serviço")] ProdutosServicos = Servico
    }
}
