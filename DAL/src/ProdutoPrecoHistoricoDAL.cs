/*
 * Declares a repository for ProdutoPrecoHistorico that adds no members to DbRepository.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;


namespace DAL
{
    public class ProdutoPrecoHistoricoDAL : DbRepository<ProdutoPrecoHistorico, ProdutoPrecoHistoricoDR>
    {
    }
}
