/*
 * Setor repository: a DbRepository paired with SetorDR, adding no members of its own.
 */
using DAL.DataRecords;
using DALCore.Databases;
using System.Data.SqlClient;

namespace DAL
{
    public class SetorDAL : DbRepository<Entity.Setor, SetorDR>
    {
    }
}
