/*
 * Filial_Foto data record with only what its base class provides.
 */
using DALCore;
using DALCore.DataRecords;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class Filial_FotoDR : Filial_FotoCoreDR
    {

    }
}
