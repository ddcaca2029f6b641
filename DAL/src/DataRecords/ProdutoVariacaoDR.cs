/*
 * Empty subclass of ProdutoVariacaoCoreDR that adds nothing beyond its inherited members.
 */
using Entity;
using DALCore.Databases;
using DALCore.DataRecords;
using DALCore.Interfaces;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class ProdutoVariacaoDR : DALCore.DataRecords.ProdutoVariacaoCoreDR
    {
    }
}
