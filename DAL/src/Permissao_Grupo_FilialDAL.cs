/*
 * Declares the Permissao_Grupo_Filial repository; every member comes from DbRepository, mapped
 * through Permissao_Grupo_FilialDR.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class Permissao_Grupo_FilialDAL : DbRepository<Permissao_Grupo_Filial, Permissao_Grupo_FilialDR>
    {
    }
}
