/*
 * Closes DbRepository over RelVendasProdutosCancelados with its record type; the constructor only
 * chains to the base.
 */
using DALCore.Databases;
using DALCore.Interfaces;
using Entity.Reports;
using System.Data.SqlClient;

namespace DAL.Reports
{
    public class RelVendasProdutosCanceladosDAL : DbRepository<RelVendasProdutosCancelados, DataRecords.Reports.RelVendasProdutosCanceladosDR>
    {
        public RelVendasProdutosCanceladosDAL() : base()
        {
        }
    }
}
