/*
 * Declares PaisDR as PaisCoreDR with no members of its own.
 */
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class PaisDR : DALCore.DataRecords.PaisCoreDR
    {
        
    }
}
