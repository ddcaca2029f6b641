/*
 * RelEmprestimoPendente report repository: a DbRepository paired with RelEmprestimoPendenteDR,
 * adding no members.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity.Reports;
using System.Data.SqlClient;

namespace DAL
{
    public class RelEmprestimoPendenteDAL : DbRepository<RelEmprestimoPendente, RelEmprestimoPendenteDR>
    {
    }
}
