/*
 * Declares an empty subclass, so every member comes from CorCoreDR.
 */
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;
using DALCore.DataRecords;

namespace DAL.DataRecords
{
    public class CorDR : CorCoreDR
    {
    }
}
