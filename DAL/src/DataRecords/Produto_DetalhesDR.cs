/*
 * Adds two read paths to the core product detail record. One reads per-branch stock: branch code,
 * name and quantity. The other reads stock movement detail, combining the movement item, the
 * movement, the customer or supplier, and the seller. Each buildIndex method stores column
 * positions that its matching fill method reads, so the two must be called as a pair on the same
 * reader.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class Produto_DetalhesDR : DALCore.DataRecords.Produto_DetalhesCoreDR
    {
        public void buildIndexEstoqueFilial(SqlDataReader dr, string alias = null)
        {
            // The positions go into inherited int fields, replacing whatever an earlier buildIndex
            // call stored there.
            Codigo__Filial = SqlFunction.getIndex(() => FilialDR.Codigo, dr, alias);
            Nome__Filial = SqlFunction.getIndex(() => FilialDR.Nome, dr, alias);
            Estoque = SqlFunction.getIndex(() => Estoque_AtualDR.Qtde, dr, alias);
        }

        public Produto_Detalhes fillEstoqueFilial(SqlDataReader dr)
        {
            // Only the three indexed values are set on the new object.
            Produto_Detalhes obj = new Produto_Detalhes();

            obj.Codigo__Filial = dr.toInt(Codigo__Filial);
            obj.Nome__Filial = dr.toString(Nome__Filial);
            obj.Estoque = dr.toDecimal(Estoque);

            return obj;
        }

        public void buildIndexEstoqueDetalhes(SqlDataReader dr, string alias = null)
        {
            // Each nested record indexes its own columns, without an alias. fillEstoqueDetalhes
            // walks the same nesting so that every record reads the positions it stored.
            MovimentoProdutoDR.buildIndex(dr);
            MovimentoProdutoDR.MovimentoDR.buildIndex(dr);
            MovimentoProdutoDR.MovimentoDR.Cli_ForDR.buildIndex(dr);
            MovimentoProdutoDR.MovimentoDR.VendedorDR.buildIndex(dr);
        }
        
        public Movimento_ProdutoWrapper fillEstoqueDetalhes(SqlDataReader dr)
        {
            Movimento_ProdutoWrapper obj = new Movimento_ProdutoWrapper();

            obj.Movimento_Produto       = MovimentoProdutoDR.fill(dr);
            obj.Movimento               = MovimentoProdutoDR.MovimentoDR.fill(dr);
            // The Cli_ForDR row is placed in the wrapper's Fornecedor property.
            obj.Fornecedor              = MovimentoProdutoDR.MovimentoDR.Cli_ForDR.fill(dr);
            obj.Vendedor                = MovimentoProdutoDR.MovimentoDR.VendedorDR.fill(dr);
            
            return obj;
        }
    }
}
