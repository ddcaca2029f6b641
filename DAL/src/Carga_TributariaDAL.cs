/*
 * Carga_Tributaria repository: a DbRepository paired with Carga_TributariaDR, adding no members.
 */
using DAL.DataRecords;
using DALCore.Databases;
using System.Data.SqlClient;
using Util;

namespace DAL
{
    public class Carga_TributariaDAL : DbRepository<Entity.Carga_Tributaria, Carga_TributariaDR>
    {
    }
}
