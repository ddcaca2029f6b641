/*
 * Declares a repository for RelVendasPorProdutoSemanal. The base is written with its full
 * DALCore.Databases name, though a using for that namespace is also present.
 */
using Entity.Reports;
using DAL.DataRecords;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Interfaces;
using Util;
using DALCore.Databases.SqlRecords;

namespace DAL
{
    public class RelVendasPorProdutoSemanalDAL : DALCore.Databases.DbRepository<RelVendasPorProdutoSemanal, RelVendasPorProdutoSemanalDR>
    {
    }
}
