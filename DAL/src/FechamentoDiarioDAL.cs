using DAL.DataRecords;
using DALCore.Databases;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using Util;

namespace DAL
{
    /// <summary>
    /// Classe de acesso ao banco de dados.
    /// </summary>
    public class FechamentoDiarioDAL : DbRepository<Entity.Scanntech.FechamentoDiario, FechamentoDiarioDR>
    {
    }
}
