/*
 * Repository for Unidades records; every query is inherited from DbRepository.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class UnidadesDAL : DbRepository<Unidades, UnidadesDR>
    {
    }
}
