/*
 * Adds nothing to Carga_TributariaCoreDR; every member comes from that base record.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;

namespace DAL.DataRecords
{
    public class Carga_TributariaDR : Carga_TributariaCoreDR
    {
    }
}
