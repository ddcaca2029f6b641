/*
 * Maps the reservation columns Obs, QtdePessoa and Data of a reader row into a MesaReserva entity
 * in two steps: first locate the columns, then read them.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DALCore.DataRecords;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class MesaReservaDR : MesaReservaCoreDR
    {
  		public void buildIndexMesaWrapperForMesaView (SqlDataReader dr, string alias = null) {
			Obs = SqlFunction.getIndex(() => Obs, dr, alias);
			QtdePessoa = SqlFunction.getIndex(() => QtdePessoa, dr, alias);
			Data = SqlFunction.getIndex(() => Data, dr, alias);
		}

		/// <summary>
		/// Reads through the values the build step stored in Obs, QtdePessoa and Data, so
		/// buildIndexMesaWrapperForMesaView must run first on the same reader.
		/// </summary>
		public Entity.MesaReserva fillMesaWrapperForGourmet_MesaView (SqlDataReader dr) {
			Entity.MesaReserva campos = new Entity.MesaReserva();
			campos.Obs = dr.toString (Obs);
			campos.QtdePessoa = dr.toInt (QtdePessoa);
			campos.Data = dr.toDateTime (Data);
			return campos;
		}

	}
}
