/*
 * Closes DbRepository over EmprestimoMedicaoRelatorio and its record type, declaring no members
 * itself.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;
using Entity.Reports;


namespace DAL.RelatorioDAL
{
    public class EmprestimoMedicaoRelatorioDAL : DbRepository<EmprestimoMedicaoRelatorio, DataRecords.RelatorioDR.EmprestimoMedicaoRelatorioDR>
    {
    }
}
