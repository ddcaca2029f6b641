/*
 * Closes the generic DbRepository over the ComissoesVendaDiariaPorVendedorRelatorio entity and the
 * RelComissoesVendaDiariaPorVendedorDR record type, declaring no members, so all querying
 * behaviour is inherited.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;
using Entity.Reports.ComercialRelatorio.ComissaoRelatorio;

namespace DAL.RelatorioDAL.ComercialRelatorioDAL.ComissaoRelatorioDAL
{
    public class RelComissoesVendaDiariaPorVendedorDAL : DbRepository<ComissoesVendaDiariaPorVendedorRelatorio, DataRecords.RelatorioDR.ComercialRelatorioDR.ComissaoRelatorioDR.RelComissoesVendaDiariaPorVendedorDR>
    {
    }
}
