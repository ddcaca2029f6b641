/*
 * Subclasse_Foto data record with only what its base class provides.
 */
using DALCore;
using DALCore.DataRecords;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class Subclasse_FotoDR : Subclasse_FotoCoreDR
    {
    }
}
