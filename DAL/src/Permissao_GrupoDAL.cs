/*
 * Declares the Permissao_Grupo repository; every member comes from DbRepository, mapped through
 * Permissao_GrupoDR.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class Permissao_GrupoDAL : DbRepository<Permissao_Grupo, Permissao_GrupoDR>
    {
    }
}
