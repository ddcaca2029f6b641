/*
 * RelMovContaBancaria report repository: a DbRepository paired with RelMovContaBancariaDR, adding
 * no members.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity.Reports;
using System.Data.SqlClient;

namespace DAL
{
    public class RelMovContaBancariaDAL : DbRepository<RelMovContaBancaria, RelMovContaBancariaDR>
    {
    }
}
