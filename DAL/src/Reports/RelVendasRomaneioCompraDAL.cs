/*
 * Closes DbRepository over RelVendasRomaneioCompra with its record type; the constructor only
 * chains to the base.
 */
using System.Data.SqlClient;
using Entity.Reports;
using DALCore.Databases;
using DALCore.Interfaces;

namespace DAL.Reports
{
    public class RelVendasRomaneioCompraDAL : DbRepository<RelVendasRomaneioCompra, DataRecords.RelVendasRomaneioCompraDR>
    {
        public RelVendasRomaneioCompraDAL()
            : base()
        {
        }
    }
}
