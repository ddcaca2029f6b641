/*
 * Internal contract that turns a parameter name and value, optionally with an explicit SqlDbType,
 * into SqlParameter arrays.
 */
using System.Data;
using System.Data.SqlClient;

namespace DALCore.Interfaces
{
    interface IDbParameterCore
    {
        SqlParameter[] createParameterList(string paramName, object paramValue);
        SqlParameter[] createParameterList(string paramName, SqlDbType type, object paramValue);
    }
}
