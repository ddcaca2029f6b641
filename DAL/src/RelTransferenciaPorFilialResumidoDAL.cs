/*
 * Declares a repository for RelTransferenciasPorFilialResumido, naming DbRepository by its full
 * namespace because no using for DALCore.Databases is present.
 */
using Entity.Reports;
using DAL.DataRecords;
using System.Data.SqlClient;
using Util;

namespace DAL
{
    public class RelTransferenciaPorFilialResumidoDAL : DALCore.Databases.DbRepository<RelTransferenciasPorFilialResumido, RelTransferenciaPorFilialResumidoDR>
    {
    }
}
