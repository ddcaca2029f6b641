/*
 * Declares a repository for Producao with ProducaoDR; all querying comes from DbRepository.
 */
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;
using Util;
using Util.Extensions;

namespace DAL
{
    public class ProducaoDAL : DbRepository<Producao, ProducaoDR>
    {
    }
}
