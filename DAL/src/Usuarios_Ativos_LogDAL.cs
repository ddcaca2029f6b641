/*
 * Counts active-user log entries with a scalar query built from the inherited field and join
 * texts.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;
using System.Linq;

namespace DAL
{
    public class Usuarios_Ativos_LogDAL: DbRepository<Usuarios_Ativos_Log, Usuarios_Ativos_LogDR>
    {
        public int countDroidAtivados()
        {
            try
            {
                string sql = @"SELECT " + field +
                                @" FROM " + join;
                // The scalar is parsed from its text form; text that is not an integer makes
                // int.Parse throw a FormatException.
                return int.Parse(DALCore.Databases.DataWorker.db.executeScalar(sql, param.ToArray()).ToString());
            }
            catch
            {
                throw;
            }
        }
    }
}
