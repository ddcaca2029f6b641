using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;
using Entity.Reports;
using Entity.Reports.RelatorioEntity;

namespace DAL.RelatorioDAL
{
    /// <summary>
    /// Repository for loan measurement notes; all behaviour comes from DbRepository.
    /// </summary>
    public class EmprestimoMedicaoNotaRelatorioDAL : DbRepository<EmprestimoMedicaoNotaRelatorio, DataRecords.RelatorioDR.EmprestimoMedicaoNotaRelatorioDR>
    {
    }
}
