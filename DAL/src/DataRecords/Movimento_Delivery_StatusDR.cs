/*
 * Reads a delivery status row together with its movement; buildIndexJoinMovimento must run before
 * fillJoinMovimento on the same reader.
 */
using System.Data.SqlClient;
using DALCore.DataRecords;

namespace DAL.DataRecords {
	public class Movimento_Delivery_StatusDR : Movimento_Delivery_StatusCoreDR {
		public void buildIndexJoinMovimento(SqlDataReader dr, string? alias = null) {
			buildIndex(dr, alias);
			MovimentoDR.buildIndex(dr);
		}

		public Entity.Movimento_Delivery_Status fillJoinMovimento(SqlDataReader dr, string? alias = null) {
			Entity.Movimento_Delivery_Status obj = fill(dr);
			obj.Movimento = MovimentoDR.fill(dr);
			return obj;
		}
	}
}
