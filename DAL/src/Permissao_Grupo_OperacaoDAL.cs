/*
 * Declares the Permissao_Grupo_Operacao repository; every member comes from DbRepository, mapped
 * through Permissao_Grupo_OperacaoDR.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class Permissao_Grupo_OperacaoDAL : DbRepository<Permissao_Grupo_Operacao, Permissao_Grupo_OperacaoDR>
    {
    }
}
