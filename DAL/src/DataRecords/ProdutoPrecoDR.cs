/*
 * Maps rows of a joined SQL query into ProdutoPreco objects that carry their price table along
 * with either the product or the product promotion. Each variant is a pair of methods. Its
 * buildIndex method records column positions in this record and in its child records. Its fill
 * method then reads the current row through those positions, so the build step must run first on
 * the same reader.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Linq.Expressions;
using System.Data.SqlClient;

using Util.Extensions;
using DALCore.DataRecords;


namespace DAL.DataRecords
{
    public class ProdutoPrecoDR : ProdutoPrecoCoreDR
    {

        public TabelaPrecoDR TabelaPrecoDR = new TabelaPrecoDR();
        public ProdutoDR ProdutoDR;
        public ProdutoPromocaoDR ProdutoPromocaoDR = new ProdutoPromocaoDR();
        
        public void buildIndexProdutoPrecoForMercos(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.TabelaPrecoDR.buildIndexProdutoPrecoForMercos(dr);
            this.ProdutoDR.buildIndexProdutoPrecoForMercos(dr);            
        }

        public ProdutoPreco fillProdutoPrecoForMercos(SqlDataReader dr)
        {
            ProdutoPreco obj = this.fill(dr);
            obj.TabelaPreco = this.TabelaPrecoDR.fillProdutoPrecoForMercos(dr);
            obj.Produto = this.ProdutoDR.fillProdutoPrecoForMercos(dr);
            return obj;
        }

        public void buildIndexProdutoPrecoJoinProdutoPromocao(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.TabelaPrecoDR.buildIndex(dr);
            this.ProdutoPromocaoDR.buildIndex(dr);
        }

        /// <summary>
        /// Uses the child records' plain fill, which matches the plain buildIndex calls made for
        /// this variant.
        /// </summary>
        public ProdutoPreco fillProdutoPrecoJoinProdutoPromocao(SqlDataReader dr)
        {
            ProdutoPreco obj = this.fill(dr);
            obj.TabelaPreco = this.TabelaPrecoDR.fill(dr);
            obj.ProdutoPromocao = this.ProdutoPromocaoDR.fill(dr);
            return obj;
        }
    }
}
