/*
 * Repository for Configuracao records, relying entirely on DbRepository behavior.
 */
using DALCore.Databases;
using Entity;
using DAL.DataRecords;
using static DALCore.Databases.SqlRecords.SqlFunction;
using DALCore.Interfaces;

namespace DAL
{
    public class ConfiguracaoDAL : DbRepository<Configuracao, ConfiguracaoDR>
    {
    }
}
