/*
 * Declares ProdutoInsumoDR as ProdutoInsumoCoreDR with no members of its own.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using Entity;

namespace DAL.DataRecords
{
    public class ProdutoInsumoDR : DALCore.DataRecords.ProdutoInsumoCoreDR
    {

    }
}
