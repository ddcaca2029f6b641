/*
 * Repository for EtiquetaReport records; all behaviour comes from the generic base.
 */
using DALCore.Databases;
using DAL.DataRecords;
using Entity;

namespace DAL
{
    public class EtiquetaReportDAL: DbRepository<EtiquetaReport, EtiquetaReportDR>
    {
    }
}
