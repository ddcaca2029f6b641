/*
 * Declares SubclasseDR as SubclasseCoreDR with no members of its own.
 */
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class SubclasseDR : DALCore.DataRecords.SubclasseCoreDR
    {
    }
}
