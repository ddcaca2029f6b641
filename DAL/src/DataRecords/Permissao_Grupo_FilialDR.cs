/*
 * Typed record mapper that adds nothing of its own to its DALCore base class.
 */
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class Permissao_Grupo_FilialDR : DALCore.DataRecords.Permissao_Grupo_FilialCoreDR
    {
        public Permissao_Grupo_FilialDR() : base()
        {
        }
    }
}
