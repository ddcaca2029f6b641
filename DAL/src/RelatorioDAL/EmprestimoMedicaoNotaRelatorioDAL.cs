/*
 * Closes DbRepository over EmprestimoMedicaoNotaRelatorio and its record type, adding no members.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;
using Entity.Reports;

namespace DAL.RelatorioDAL
{
    public class EmprestimoMedicaoNotaRelatorioDAL : DbRepository<EmprestimoMedicaoNotaRelatorio, DataRecords.RelatorioDR.EmprestimoMedicaoNotaRelatorioDR>
    {
    }
}
