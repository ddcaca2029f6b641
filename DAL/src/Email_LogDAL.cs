/*
 * Inherits all DbRepository data access for Email_Log through Email_LogDR, adding nothing.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;

namespace DAL
{
    public class Email_LogDAL : DbRepository<Email_Log, Email_LogDR>
    {
    }
}
