/*
 * Repository for EtiquetaReport, with only the inherited generic repository members.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys
{
    public class Etiqueta_ReportRepository : Repository<EtiquetaReport>, IEtiqueta_Report
    {
    
    }
}
