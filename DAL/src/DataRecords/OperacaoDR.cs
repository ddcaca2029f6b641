/*
 * Declares no members of its own; all behaviour comes from OperacaoCoreDR.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DALCore.DataRecords;

namespace DAL.DataRecords
{
    public class OperacaoDR : OperacaoCoreDR
    {
    }
}
