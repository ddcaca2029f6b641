/*
 * Declares an empty subclass, so every member comes from ConfiguracaoCoreDR.
 */
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;
using DALCore.DataRecords;

namespace DAL.DataRecords
{
    public class ConfiguracaoDR : ConfiguracaoCoreDR
    {
    }
}
