/*
 * Maps a result row to a TabelaPreco holding only Ide and IdMercos. Call
 * buildIndexProdutoPrecoForMercos on the reader before fillProdutoPrecoForMercos.
 */
using System.Data.SqlClient;
using Entity;
using Util.Extensions;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;

namespace DAL.DataRecords
{
	public class TabelaPrecoDR : TabelaPrecoCoreDR
	{
		// PRODUTO DE PEDIDO X PRECO MERCOS
		public void buildIndexProdutoPrecoForMercos(SqlDataReader dr, string alias = null)
		{
			Ide = SqlFunction.getIndex(() => Ide, dr, alias);
			IdMercos = SqlFunction.getIndex(() => IdMercos, dr, alias);
		}
		
		public TabelaPreco fillProdutoPrecoForMercos(SqlDataReader dr)
		{
			// Reads the columns at the positions saved by the build step, so other TabelaPreco
			// properties keep their defaults.
			return new TabelaPreco
			{
				Ide = dr.toGuid(Ide),
				IdMercos = dr.toInt(IdMercos)
			};
		}
	}
}
