/*
 * Declares the Operacao repository; every member comes from DbRepository, mapped through
 * OperacaoDR.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class OperacaoDAL : DbRepository<Operacao, OperacaoDR>
    {
    }
}
