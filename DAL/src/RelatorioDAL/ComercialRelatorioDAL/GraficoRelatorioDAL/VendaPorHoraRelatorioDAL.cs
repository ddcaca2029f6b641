/*
 * Closes DbRepository over VendaPorHoraRelatorio and VendaPorHoraRelatorioDR; the class declares
 * no members, so every query comes from the base.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Interfaces;
using DALCore.DataRecords;
using Entity.Reports.ComercialRelatorio.GraficoRelatorio;

namespace DAL.RelatorioDAL.ComercialRelatorioDAL.GraficoRelatorioDAL
{
    public class VendaPorHoraRelatorioDAL : DbRepository<VendaPorHoraRelatorio, DAL.DataRecords.RelatorioDR.ComercialRelatorioDR.GraficoRelatorioDR.VendaPorHoraRelatorioDR>
    {
    }
}
