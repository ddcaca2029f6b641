/*
 * Reads price readjustment rows joined with movement, product, price table and product price.
 * buildIndexJoinReajuste passes one alias to each record's buildIndex, and fillJoinReajuste then
 * fills the same records from the current row.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using Entity;

namespace DAL.DataRecords
{

    public class Produto_RemarcaPrecoDR : DALCore.DataRecords.Produto_RemarcaPrecoCoreDR
    {
        public void buildIndexJoinReajuste(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            MovimentoDR.buildIndex(dr, alias);
            ProdutoDR.buildIndex(dr, alias);
            TabelaPrecoDR.buildIndex(dr, alias);
            ProdutoPrecoDR.buildIndex(dr, alias);
            // The related product is indexed under the fixed alias "Relacionado" regardless of the
            // alias parameter.
            ProdutoRelacionadoDR.buildIndex(dr, "Relacionado");
        }

        public Produto_RemarcaPreco fillJoinReajuste(SqlDataReader dr)
        {
            Produto_RemarcaPreco obj = fill(dr);
            obj.Movimento = MovimentoDR.fill(dr);
            obj.Produto = ProdutoDR.fill(dr);
            obj.Tabela_Preco = TabelaPrecoDR.fill(dr);
            obj.Produto_Preco = ProdutoPrecoDR.fill(dr);
            return obj;
        }
    }
}
