/*
 * Maps a result row to a Unidades holding only Ide and Unidade. Call buildIndexUnidadeForMercos on
 * the reader before fillUnidadeForMercos.
 */
using System.Data.SqlClient;
using Entity;
using Util.Extensions;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;

namespace DAL.DataRecords
{
	public class UnidadesDR : UnidadesCoreDR
	{
		// UNIDADE DE PEDIDO X UNIDADE MERCOS
		public void buildIndexUnidadeForMercos(SqlDataReader dr, string alias = null)
		{
			Ide = SqlFunction.getIndex(() => Ide, dr, alias);
			Unidade = SqlFunction.getIndex(() => Unidade, dr, alias);
		}
		
		public Unidades fillUnidadeForMercos(SqlDataReader dr)
		{
			// Reads the columns at the positions saved by the build step, so other Unidades
			// properties keep their defaults.
			return new Unidades
			{
				Ide = dr.toGuid(Ide),
				Unidade = dr.toString(Unidade)
			};
		}
	}
}
