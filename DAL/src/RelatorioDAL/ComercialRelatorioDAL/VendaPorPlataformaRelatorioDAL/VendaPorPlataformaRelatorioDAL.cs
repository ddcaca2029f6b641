/*
 * Closes DbRepository over VendaProdutoPorPlataformaRelatorio, taking the record type
 * VendaProdutoPorPlataformaRelatorioCoreDR straight from DALCore rather than a DAL subclass; it
 * declares no members of its own.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.DataRecords;
using DALCore.Interfaces;
using Entity.Reports.ComercialRelatorio.VendaPorPlataformaRelatorio;

namespace DAL.RelatorioDAL.ComercialRelatorioDAL.VendaPorPlataformaRelatorioDAL
{
    public class VendaPorPlataformaRelatorioDAL : DbRepository<VendaProdutoPorPlataformaRelatorio, DALCore.DataRecords.RelatorioDR.ComercialRelatorioDR.VendaRelatorioDR.VendaProdutoPorPlataformaRelatorioCoreDR>
    {

    }
}
