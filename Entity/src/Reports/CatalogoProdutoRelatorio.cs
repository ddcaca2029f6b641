/*
 * Forms one catalog report row from a product, its price, price table, photo and grade, and
 * exposes the product keys and a fallback image as read-only values for the report.
 */
using System;
using Util.Extensions;

namespace Entity.Reports
{
    public class CatalogoProdutoRelatorio
    {
        public Produto Produto { get; set; }
        public ProdutoPreco ProdutoPreco { get; set; }
        public TabelaPreco TabelaPreco { get; set; }
        public Foto Foto { get; set; }
        public ProdutoGrade ProdutoGrade { get; set; }

        /// <summary>
        /// ProdutoGrade is not created here, so it stays null until a caller assigns it.
        /// </summary>
        public CatalogoProdutoRelatorio()
        {
            Produto = new Produto();
            ProdutoPreco = new ProdutoPreco();
            TabelaPreco = new TabelaPreco();
            Foto = new Foto();
        }

        public Guid ProdutoPrecoProduto__Ide
        {
            get { return ProdutoPreco.Produto__Ide; }
        }

        /// <summary>
        /// Reads through ProdutoGrade, which the constructor leaves null, so that property must be
        /// set before this value is read.
        /// </summary>
        public Guid ProdutoGradeProduto__Ide
        {
            get { return ProdutoGrade.Produto__Ide; }
        }

        /// <summary>
        /// Each read converts the embedded naocarregada resource to a new byte array through the
        /// toByteArray extension.
        /// </summary>
        public byte[] ImagemNaoCarregada
        {
            get
            {
                return Properties.Resources.naocarregada.toByteArray();
            }
        }
    }
}
