/*
 * Declares a repository for RelOsServicoTecnico that relies only on inherited members.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity.Reports;

namespace DAL
{
    public class RelOsServicoTecnicoDAL : DbRepository<RelOsServicoTecnico, RelOsServicoTecnicoDR>
    {
    }
}
