/*
 * Area_Impressao data record with only what its base class provides.
 */
using DALCore;
using DALCore.DataRecords;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class Area_ImpressaoDR : Area_ImpressaoCoreDR
    {
    }
}
