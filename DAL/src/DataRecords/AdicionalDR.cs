/*
 * Extends the inherited Adicional record with paired index/fill methods, each pair reading one
 * SELECT shape into an Adicional entity together with its linked product and, depending on the
 * pair, its classification, price or parent product. Each build method stores column ordinals from
 * the reader into this object and its child records, and the matching fill method then reads the
 * current row through those ordinals. The build method must therefore run once on the same
 * instance before any fill call, and the two must be chosen as a pair.
 */
using DALCore.Databases;
using DALCore.DataRecords;
using Entity;

namespace DAL.DataRecords
{
    public class AdicionalDR : AdicionalCoreDR
    {
        /// <summary>
        /// Child records share this object's lifetime, so ordinals resolved by a build method stay
        /// available to later fill calls on the same instance.
        /// </summary>
        public ProdutoDR ProdutoAdicionalDR = new ProdutoDR();
        public Classificacao_MercadologicaDR ClassificacaoMercadologicaDR = new Classificacao_MercadologicaDR();
        public FotoDR FotoDR = new FotoDR();
        /// <summary>
        /// Resolves the Adicional columns under the given alias; the classification and product
        /// columns are resolved with their default names.
        /// </summary>
        public override void buildIndexJoin(System.Data.SqlClient.SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.ClassificacaoMercadologicaDR.buildIndexJoin(dr);
            this.ProdutoAdicionalDR.buildIndex(dr);
        }
        /// <summary>
        /// Reads the current row using the ordinals stored by buildIndexJoin, which must have run
        /// first on this instance.
        /// </summary>
        public override Adicional fillJoin(System.Data.SqlClient.SqlDataReader dr)
        {
            Adicional item = this.fill(dr);
            item.ClassificacaoMercadologica = this.ClassificacaoMercadologicaDR.fillJoin(dr);
            item.ProdutoAdicional = this.ProdutoAdicionalDR.fill(dr);
            return item;
        }


        /// <summary>
        /// Indexes the Adicional, product and product price columns.
        /// </summary>
        public void buildIndexAdicionaisPDV(System.Data.SqlClient.SqlDataReader dr, string alias = null)
        {

            this.buildIndex(dr, alias);
            this.ProdutoAdicionalDR.buildIndex(dr);
            this.ProdutoAdicionalDR.ProdutoPrecoDR.buildIndex(dr);
        }
        public Adicional fillJoinAdicionaisPDV(System.Data.SqlClient.SqlDataReader dr)
        {

            Adicional item = this.fill(dr);
            item.ProdutoAdicional = this.ProdutoAdicionalDR.fill(dr);
            item.ProdutoAdicional.Produto_Preco1 = this.ProdutoAdicionalDR.ProdutoPrecoDR.fill(dr);
            return item;
        }


        /// <summary>
        /// Indexes only the Adicional and product columns.
        /// </summary>
        public void buildIndexJoinProduto(System.Data.SqlClient.SqlDataReader dr, string alias = null)
        {

            this.buildIndex(dr, alias);
            this.ProdutoAdicionalDR.buildIndex(dr);
        }
        public Adicional fillJoinJoinProduto(System.Data.SqlClient.SqlDataReader dr)
        {

            Adicional item = this.fill(dr);
            item.ProdutoAdicional = this.ProdutoAdicionalDR.fill(dr);
            return item;
        }


        /// <summary>
        /// Indexes the Adicional, the parent product, the added product and that product's
        /// classification levels.
        /// </summary>
        public void buildIndexJoinIfood(System.Data.SqlClient.SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.ProdutoDR.buildIndex(dr);
            // The "Adicional" alias lets the added product's columns be told apart from the parent
            // product's columns indexed on the line above.
            this.ProdutoAdicionalDR.buildIndex(dr, "Adicional");
            this.ProdutoAdicionalDR.Classificacao_MercadologicaDR.buildIndexJoinWithoutFotos(dr);
        }
        /// <summary>
        /// Reads the row as indexed by buildIndexJoinIfood, which must have run first on this
        /// instance.
        /// </summary>
        public Adicional fillJoinIfood(System.Data.SqlClient.SqlDataReader dr)
        {
            Adicional item = this.fill(dr);
            item.Produto = this.ProdutoDR.fill(dr);
            item.ProdutoAdicional = this.ProdutoAdicionalDR.fill(dr);
            item.ProdutoAdicional.Classificacao_Mercadologica = this.ProdutoAdicionalDR.Classificacao_MercadologicaDR.fillJoinWithoutFotos(dr);
            return item;
        }
    }
}
