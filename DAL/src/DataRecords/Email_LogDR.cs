/*
 * Declares an empty subclass, so every member comes from Email_LogCoreDR.
 */
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;
using DALCore.DataRecords;

namespace DAL.DataRecords
{
    public class Email_LogDR : Email_LogCoreDR
    {
    }
}
