/*
 * Declares the PDV repository; every member comes from DbRepository, mapped through PDVDR.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class PDVDAL : DbRepository<PDV, PDVDR>
    {
    }
}
