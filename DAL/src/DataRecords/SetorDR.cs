/*
 * Declares SetorDR as SetorCoreDR with no members of its own.
 */
using System.Data.SqlClient;

namespace DAL.DataRecords
{

    public class SetorDR : DALCore.DataRecords.SetorCoreDR
    {
        
    }

}
