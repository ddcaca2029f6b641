/*
 * Repository for Area_Impressao records; all behaviour comes from the generic base.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;

namespace DAL
{
    public class Area_ImpressaoDAL: DbRepository<Area_Impressao, Area_ImpressaoDR>
    {
    }
}
