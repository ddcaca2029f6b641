/*
 * Declares a repository for PessoaReceituarioDetalhes that adds nothing to DbRepository.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;

namespace DAL
{
    public class PessoaReceituarioDetalhesDAL : DbRepository<PessoaReceituarioDetalhes, PessoaReceituarioDetalhesDR>
    {
    }
}
