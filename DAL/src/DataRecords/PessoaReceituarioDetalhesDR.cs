/*
 * Typed record mapper that adds no members to its DALCore base class; its constructor only chains
 * to it.
 */
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class PessoaReceituarioDetalhesDR : DALCore.DataRecords.PessoaReceituarioDetalhesCoreDR
    {
        public PessoaReceituarioDetalhesDR() : base()
        {
        }
    }
}
