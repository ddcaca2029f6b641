using DAL.DataRecords;
using DALCore.Databases;
using System.Data.SqlClient;
using Util;

namespace DAL
{
    /// <summary>
    /// Classe de acesso ao banco de dados.
    /// </summary>
    public class CfopDAL : DbRepository<Entity.Cfop, CfopDR>
    {
    }
}
