/*
 * Maps Movimento_Mesa rows in three shapes: a full join with Mesa, Setor, Garcom, and
 * Mesa_AssociadaDR with its own Mesa; a six-column view read; and a movement with only its Mesa.
 * Each index method must run on a reader before its matching fill.
 */
using System.Data.SqlClient;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

namespace DAL.DataRecords {
	public class Movimento_MesaDR : Movimento_MesaCoreDR {
		/// <summary>
		/// Distinct aliases let the associated Movimento_Mesa and its Mesa be read from a second
		/// join of the same tables without clashing with the main row's columns.
		/// </summary>
		public string aliasMovMesaAssoc = "MovMesaAssoc";
		public string aliasMesaMovMesaAssoc = "MesaMovMesaAssoc";

		public override void buildIndexJoin(SqlDataReader dr, string? alias = null) {
			buildIndex(dr, alias);
			MesaDR.buildIndex(dr);
			MesaDR.SetorDR.buildIndex(dr);
			// Creates the associated record on first use, so it can be indexed even when nothing
			// assigned it before.
			Mesa_AssociadaDR = Mesa_AssociadaDR ?? new Movimento_MesaCoreDR();
			Mesa_AssociadaDR.buildIndex(dr, aliasMovMesaAssoc);
			Mesa_AssociadaDR.MesaDR.buildIndex(dr, aliasMesaMovMesaAssoc);
			GarcomDR.buildIndex(dr);
		}

		/// <summary>
		/// Pairs with fillMesaWrapperForGourmet_MesaView, which reads exactly these six columns.
		/// </summary>
		public void buildIndexMesaWrapperForMesaView(SqlDataReader dr, string? alias = null) {
			Ide = SqlFunction.getIndex(() => Ide, dr, alias);
			Data_Abertura_Original = SqlFunction.getIndex(() => Data_Abertura_Original, dr, alias);
			Data_Fechamento = SqlFunction.getIndex(() => Data_Fechamento, dr, alias);
			Qtde_Pessoas = SqlFunction.getIndex(() => Qtde_Pessoas, dr, alias);
			StatusMesa = SqlFunction.getIndex(() => StatusMesa, dr, alias);
			Mesa_Associada__Ide = SqlFunction.getIndex(() => Mesa_Associada__Ide, dr, alias);
		}

		public Entity.Movimento_Mesa fillMesaWrapperForGourmet_MesaView(SqlDataReader dr) => new Entity.Movimento_Mesa {
			Ide = dr.toGuid(Ide),
			Data_Abertura_Original = dr.toDateTime(Data_Abertura_Original),
			Data_Fechamento = dr.toDateTime(Data_Fechamento),
			Qtde_Pessoas = dr.toInt(Qtde_Pessoas),
			StatusMesa = dr.toInt(StatusMesa),
			Mesa_Associada__Ide = dr.toGuid(Mesa_Associada__Ide),
		};

		public void buildIndexJoinWithMesa(SqlDataReader dr, string? alias = null) {
			buildIndex(dr, alias);
			MesaDR.buildIndex(dr);
		}

		public Entity.Movimento_Mesa fillJoinWithMesa(SqlDataReader dr) {
			Entity.Movimento_Mesa obj = fill(dr);
			obj.Mesa = MesaDR.fill(dr);
			return obj;
		}
	}
}
