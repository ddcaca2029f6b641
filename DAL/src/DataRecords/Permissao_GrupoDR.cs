/*
 * Typed record mapper that adds nothing of its own to its DALCore base.
 */
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class Permissao_GrupoDR : DALCore.DataRecords.Permissao_GrupoCoreDR
    {
        public Permissao_GrupoDR() : base()
        {
        }
    }
}
