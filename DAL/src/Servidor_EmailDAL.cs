/*
 * Repository for Servidor_Email records; every query is inherited from DbRepository.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class Servidor_EmailDAL: DbRepository<Servidor_Email, Servidor_EmailDR>
    {
    }
}
