/*
 * Closes DbRepository over VendaSituacaoTributariaRelatorio and
 * VendaSituacaoTributariaRelatorioDR; with no members declared, all behaviour is inherited from
 * the base.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.DataRecords;
using DALCore.Interfaces;
using Entity.Reports.ComercialRelatorio.VendaPorProdutoRelatorio;

namespace DAL.RelatorioDAL.ComercialRelatorioDAL.VendaPorProduto
{
    public class VendaSituacaoTributariaRelatorioDAL : DbRepository<VendaSituacaoTributariaRelatorio, VendaSituacaoTributariaRelatorioDR>
    {
    }
}
