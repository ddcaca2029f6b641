/*
 * Repository for Filial_Foto records that relies entirely on inherited DbRepository members.
 */
using Entity;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;
using System.Data.SqlClient;

namespace DAL
{
    public class Filial_FotoDAL : DbRepository<Filial_Foto, Filial_FotoDR>
    {
    }
}
