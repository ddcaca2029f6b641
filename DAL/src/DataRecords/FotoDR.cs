/*
 * Empty subclass of FotoCoreDR that adds or overrides nothing of its base.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.DataRecords;
using DALCore.Interfaces;
using Entity;

namespace DAL.DataRecords
{
    public class FotoDR : DALCore.DataRecords.FotoCoreDR
    {
    }
}
