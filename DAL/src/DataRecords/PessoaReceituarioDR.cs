/*
 * Typed record mapper that adds nothing of its own to its DALCore base class.
 */
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class PessoaReceituarioDR : DALCore.DataRecords.PessoaReceituarioCoreDR
    {
        public PessoaReceituarioDR() : base()
        {
        }
    }
}
