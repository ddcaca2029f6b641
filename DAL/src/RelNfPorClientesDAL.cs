/*
 * RelNfPorClientes report repository: a DbRepository paired with RelNFPorClientesDR, adding no
 * members.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity.Reports;
using System.Data.SqlClient;

namespace DAL
{
    public class RelNfPorClientesDAL : DbRepository<RelNfPorClientes, RelNFPorClientesDR>
    {
    }
}
