/*
 * Repository for EnderecoPessoa records; all behaviour comes from the generic base.
 */
using DALCore.Databases;
using Entity;
using DAL.DataRecords;

namespace DAL
{
    public class EnderecoPessoaDAL: DbRepository<EnderecoPessoa, EnderecoPessoaDR>
    {
    }
}
