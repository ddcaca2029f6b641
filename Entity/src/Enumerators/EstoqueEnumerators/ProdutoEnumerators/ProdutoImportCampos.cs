/*
 * Lists the product fields an import column can be mapped to, each with the label users see. The
 * first block defines the fields with implicit values 0 to 30. The trailing block only adds
 * alternative names that reuse those values, so either name converts to the same number and
 * carries the same label.
 */
namespace Entity.Enumerators.EstoqueEnumerators.ProdutoEnumerators {
    /// <summary>
    /// Each member's Description text is the column label shown for import mapping. None, with an
    /// empty label, marks a column that maps to no field. Members take implicit values from zero in
    /// declaration order, so inserting one mid-list shifts every later value.
    /// </summary>
    public enum ProdutoImportCampos {
        [System.ComponentModel.Description("")]
        None,
        /// <summary>
        /// Fab1 and Fab2 are two separate manufacturer code fields, each with its own label.
        /// </summary>
        [System.ComponentModel.Description("Código")]
        Codigo,
        [System.ComponentModel.Description("Nome")]
        Nome,
        [System.ComponentModel.Description("Tipo")]
        Tipo,
        [System.ComponentModel.Description("Classe de imposto")]
        ClasseImposto,
        [System.ComponentModel.Description("NCM")]
        Ncm,
        [System.ComponentModel.Description("Unidade de venda")]
        UnidadeVenda,
        [System.ComponentModel.Description("Custo")]
        Custo,
        [System.ComponentModel.Description("Venda")]
        Venda,
        [System.ComponentModel.Description("Lucro")]
        Lucro,
        [System.ComponentModel.Description("Código fabricante 1")]
        Fab1,
        [System.ComponentModel.Description("Código fabricante 2")]
        Fab2,
        [System.ComponentModel.Description("Classe")]
        Classe,
        [System.ComponentModel.Description("Subclasse")]
        Subclasse,
        [System.ComponentModel.Description("Localização")]
        Localizacao,
        [System.ComponentModel.Description("EAN")]
        Ean,
        [System.ComponentModel.Description("Marca")]
        Marca,
        [System.ComponentModel.Description("Estoque")]
        Estoque,
        [System.ComponentModel.Description("Código ABC Farma")]
        CodigoAbc,
        [System.ComponentModel.Description("Lista negativa positiva")]
        NegativaPositiva,
        [System.ComponentModel.Description("Código Anvisa")]
        Anvisa,
        [System.ComponentModel.Description("Princípio ativo")]
        PrincipioAtivo,
        [System.ComponentModel.Description("Preço máximo ao consumidor")]
        PrecoMaximo,
        [System.ComponentModel.Description("CEST")]
        Cest,
        [System.ComponentModel.Description("Balança")]
        Balanca,
        [System.ComponentModel.Description("Inativo")]
        Inativo,
        [System.ComponentModel.Description("Códigos adicionais")]
        CodigosAdicionais,
        [System.ComponentModel.Description("Família")]
        Familia,
        [System.ComponentModel.Description("Grupo")]
        Grupo,
        [System.ComponentModel.Description("Departamento")]
        Departamento,
        /// <summary>
        /// Origem is the last field and takes 30. A new field added here, ahead of the aliases,
        /// gets 31 and shifts none of them, since each alias names its target instead of a number.
        /// </summary>
        [System.ComponentModel.Description("Origem")]
        Origem,
        /// <summary>
        /// Every alias copies its target's label, so a Description lookup gives the same text
        /// whichever name a shared value resolves to. Which name ToString picks for such a value is
        /// not fixed. CEST and Cest differ only in case and both mean 23, so a case-insensitive
        /// parse of either spelling gives the same field.
        /// </summary>
        [System.ComponentModel.Description("CEST")] CEST = Cest,
        [System.ComponentModel.Description("EAN")] EAN = Ean,
        [System.ComponentModel.Description("NCM")] NCM = Ncm,
        [System.ComponentModel.Description("Código fabricante 1")] CodigoFabricante1 = Fab1,
        [System.ComponentModel.Description("Código fabricante 2")] CodigoFabricante2 = Fab2,
        [System.ComponentModel.Description("Código")] CodigoProduto = Codigo,
        /// <summary>
        /// Descricao is another name for Nome (2), not a field of its own.
        /// </summary>
        [System.ComponentModel.Description("Nome")] Descricao = Nome,
        [System.ComponentModel.Description("Estoque")] EstoqueAtualFilialDefault = Estoque,
        [System.ComponentModel.Description("Balança")] ExportarBalanca = Balanca,
        /// <summary>
        /// The five Med* names alias CodigoAbc through PrecoMaximo, values 18 to 22, in a different
        /// order from the fields.
        /// </summary>
        [System.ComponentModel.Description("Código ABC Farma")] MedABC = CodigoAbc,
        [System.ComponentModel.Description("Código Anvisa")] MedCodigoAnvisa = Anvisa,
        [System.ComponentModel.Description("Lista negativa positiva")] MedNegPos = NegativaPositiva,
        [System.ComponentModel.Description("Preço máximo ao consumidor")] MedPrecoMaximoConsumidor = PrecoMaximo,
        [System.ComponentModel.Description("Princípio ativo")] MedPrincipioAtivo = PrincipioAtivo,
        [System.ComponentModel.Description("Origem")] Origem_Mercadoria = Origem,
        [System.ComponentModel.Description("Venda")] PrecoVenda = Venda,
        [System.ComponentModel.Description("Tipo")] TipoProduto = Tipo,
        /// <summary>
        /// Unidade, value 6, ends the enum. A member appended after it with no initializer would
        /// get 7 and become one more name for Custo.
        /// </summary>
        [System.ComponentModel.Description("Unidade de venda")] Unidade = UnidadeVenda
    }

}
