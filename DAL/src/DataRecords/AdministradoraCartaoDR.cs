/*
 * Adds a report shape to AdministradoraCartao records. buildIndexRelatorio stores the reader
 * position of the Tipo column in the Tipo field, and fillRelatorio reads Tipo through that
 * position into a new entity, so indexing must come first.
 */
using DALCore;
using DALCore.DataRecords;
using Entity;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class AdministradoraCartaoDR : AdministradoraCartaoCoreDR
    {
        public void buildIndexRelatorio(SqlDataReader dr, string alias = null)
        {
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
        }
        public AdministradoraCartao fillRelatorio(SqlDataReader dr)
        {
            var result = new AdministradoraCartao();

            result.Tipo = dr.toString(Tipo);

            return result;
        }
    }
}
