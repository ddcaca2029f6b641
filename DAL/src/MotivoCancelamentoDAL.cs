/*
 * Declares a repository for MotivoCancelamento with MotivoCancelamentoDR; all querying comes from
 * the inherited DbRepository.
 */
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL
{
    public class MotivoCancelamentoDAL : DbRepository<MotivoCancelamento, MotivoCancelamentoDR>
    {
    }
}
