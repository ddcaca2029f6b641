/*
 * Declares a repository for Rel_Entregas_Resumido that adds nothing to DbRepository.
 */
using DALCore.Databases;
using DALCore.DataRecords;
using Entity.Reports;

namespace DAL
{
    public class Rel_Entregas_ResumidoDAL : DbRepository<Rel_Entregas_Resumido, Rel_Entregas_ResumidoDR>
    { 
    }
}
