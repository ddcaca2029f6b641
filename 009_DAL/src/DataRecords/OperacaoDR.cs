using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Entity.SQL;
using DALCore.Excecoes;
using DALCore.Databases.SqlTypes;
using DALCore.DataRecords;

namespace DAL.DataRecords
{
    /// <summary>
    /// Adds nothing to OperacaoCoreDR; it gives this layer its own type to extend.
    /// </summary>
    public class OperacaoDR : OperacaoCoreDR
    {
    }
}
