/*
 * Empty subclass of FilialSocioCoreDR; every member it exposes comes from that base.
 */
using System.Data.SqlClient;
using DALCore.DataRecords;
using DALCore.Interfaces;
using Entity;
using DALCore.Databases;

namespace DAL.DataRecords
{
    public class FilialSocioDR : DALCore.DataRecords.FilialSocioCoreDR
    {
        
    }
}
