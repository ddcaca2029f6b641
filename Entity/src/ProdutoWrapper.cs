/*
 * Wraps a Produto for list and grid display, pairing it with a code, a price and a stock quantity
 * that live on the wrapper itself. Most properties pass reads and writes through to the wrapped
 * Produto or its related objects, so Produto must be assigned before they are touched. The getStr
 * properties format values with the product's own value or quantity mask. The Gourmet properties
 * turn the presence of a main photo into layout strings for a view.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class ProdutoWrapper
    {
        public string Codigo { get; set; }
        public Produto Produto { get; set; }
        /// <summary>
        /// Kept on the wrapper, separate from Produto's Preco1 to Preco6; getStrPreco formats this
        /// value.
        /// </summary>
        public decimal Preco { get; set; }
        /// <summary>
        /// Also kept here rather than read from Estoque: getStrEstoque formats this value, while
        /// getStrQtdeEstoque formats Estoque.Qtde.
        /// </summary>
        public decimal Estoque_Atual { get; set; }

        public Foto Foto { get { return this.Produto.FotoPrincipal; } }

        public Classe Classe
        {
            get { return this.Produto.objClasse; }
            set { this.Produto.objClasse = value; }
        }

        public Subclasse Subclasse
        {
            get { return this.Produto.objSubclasse; }
            set { this.Produto.objSubclasse = value; }
        }

        public Grupo Grupo
        {
            get { return this.Produto.objGrupo; }
            set { this.Produto.objGrupo = value; }
        }

        public Familia Familia
        {
            get { return this.Produto.objFamilia; }
            set { this.Produto.objFamilia = value; }
        }

        public Marca Marca
        {
            get { return this.Produto.objMarca; }
            set { this.Produto.objMarca = value; }
        }

        public Unidades Unidade_Venda
        {
            get { return this.Produto.Unidade; }
            set { this.Produto.Unidade = value; }
        }

        public Unidades Unidade_Fator
        {
            get { return this.Produto.Fator_Unidade; }
            set { this.Produto.Fator_Unidade = value; }
        }

        public CEST CEST
        {
            get { return this.Produto.CESTobj; }
            set { this.Produto.CESTobj = value; }
        }

        public List<ProdutoPreco> Precos
        {
            get { return this.Produto.Precos; }
            set { this.Produto.Precos = value; }
        }

        public List<Produto_Fornecedores> Fornecedores
        {
            get { return this.Produto.Fornecedores; }
            set { this.Produto.Fornecedores = value; }
        }

        public ClasseImposto Classe_Imposto
        {
            get { return this.Produto.ClasseImposto; }
            set { this.Produto.ClasseImposto = value; }
        }

        /// <summary>
        /// Goes through Produto.ClasseImposto, so that object must be non-null as well as Produto.
        /// </summary>
        public List<ClasseImpostoOperacao> Classe_Imposto_Operacao
        {
            get { return this.Produto.ClasseImposto.Operacoes; }
            set { this.Produto.ClasseImposto.Operacoes = value; }
        }

        /// <summary>
        /// The setter bodies of the getStr properties are empty, so assignments are ignored and the
        /// text always comes from the current values.
        /// </summary>
        public string getStrPreco
        {
            get { return this.Preco.ToString(this.Produto.getMaskValor); }
            private set { }
        }

        public string getStrPreco1
        {
            get { return this.Produto.Preco1.ToString(this.Produto.getMaskValor); }
            private set { }
        }

        public string getStrPreco2
        {
            get { return this.Produto.Preco2.ToString(this.Produto.getMaskValor); }
            private set { }
        }

        public string getStrPreco3
        {
            get { return this.Produto.Preco3.ToString(this.Produto.getMaskValor); }
            private set { }
        }

        public string getStrPreco4
        {
            get { return this.Produto.Preco4.ToString(this.Produto.getMaskValor); }
            private set { }
        }

        public string getStrPreco5
        {
            get { return this.Produto.Preco5.ToString(this.Produto.getMaskValor); }
            private set { }
        }

        public string getStrPreco6
        {
            get { return this.Produto.Preco6.ToString(this.Produto.getMaskValor); }
            private set { }
        }

        public string getStrEstoque
        {
            get { return this.Estoque_Atual.ToString(this.Produto.getMaskQtde); }
            private set { }
        }

        /// <summary>
        /// Without an Estoque, zero is formatted with the same quantity mask, so the view gets text
        /// in the same shape either way.
        /// </summary>
        public string getStrQtdeEstoque
        {
            get
            {
                if (this.Estoque != null)
                    return this.Estoque.Qtde.ToString(this.Produto.getMaskQtde);
                else
                    return 0.ToString(this.Produto.getMaskQtde);
            }

            private set { }
        }

        /// <summary>
        /// The three Gourmet properties share one test: a main photo exists and has at least one
        /// byte. With a photo the text area sizes to "auto" and the image area takes "*"; without
        /// one the two swap and the image is "Collapsed".
        /// </summary>
        public string getHeightProdutoGourmet
        {
            get { return ((this.Produto.FotoPrincipal != null && this.Produto.FotoPrincipal.Imagem != null && this.Produto.FotoPrincipal.Imagem.Length > 0) ? "auto" : "*"); }
        }

        public string getHeightImgProdutoGourmet
        {
            get { return ((this.Produto.FotoPrincipal != null && this.Produto.FotoPrincipal.Imagem != null && this.Produto.FotoPrincipal.Imagem.Length > 0) ? "*" : "auto"); }
        }

        public string getVisibilityProdutoGourmetImg
        {
            get {
                return (this.Produto.FotoPrincipal != null && this.Produto.FotoPrincipal.Imagem != null && this.Produto.FotoPrincipal.Imagem.Length > 0 ? "Visible" : "Collapsed");
            }
        }

        public ProdutoPreco Produto_Preco
        {
            get;
            set;
        }

        public Entity.Estoque_Atual Estoque
        {
            get;
            set;
        }

        public List<ProdutoPromocao> Produto_Promocao
        {
            get { return this.Produto.Promocao; }
            set { this.Produto.Promocao = value; }
        }

        public List<ProdutoInsumoWrapper> Insumos { get; set; }

        /// <summary>
        /// Only Insumos is created here; Produto, Estoque, Produto_Preco and Filial start null.
        /// </summary>
        public ProdutoWrapper()
        {
            this.Insumos = new List<ProdutoInsumoWrapper>();
        }
        public Filial Filial { get; set; }
    }
}
