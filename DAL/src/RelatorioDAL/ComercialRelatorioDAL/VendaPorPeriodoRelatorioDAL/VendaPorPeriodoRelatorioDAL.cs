/*
 * Closes DbRepository over VendaPorPeriodoRelatorio and VendaPorPeriodoRelatorioDR, declaring
 * nothing itself, so all its query and mapping behaviour is inherited from the base.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Interfaces;
using DALCore.DataRecords;
using Entity.Reports.ComercialRelatorio.VendaPorProdutoRelatorio;

namespace DAL.RelatorioDAL.ComercialRelatorioDAL.VendaPorPeriodoRelatorioDAL
{
    public class VendaPorPeriodoRelatorioDAL : DbRepository<VendaPorPeriodoRelatorio, DAL.DataRecords.RelatorioDR.ComercialRelatorioDR.VendaRelatorioDR.VendaPorPeriodoRelatorioDR>
    {
    }
}
