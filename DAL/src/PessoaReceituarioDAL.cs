/*
 * Declares a repository for PessoaReceituario with PessoaReceituarioDR and adds no members.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;

namespace DAL
{
    public class PessoaReceituarioDAL : DbRepository<PessoaReceituario, PessoaReceituarioDR>
    {
    }
}
