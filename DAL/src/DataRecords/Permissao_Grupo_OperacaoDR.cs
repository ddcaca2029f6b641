/*
 * Typed record mapper that adds no members to its DALCore base class; its constructor only chains
 * to it.
 */
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class Permissao_Grupo_OperacaoDR : DALCore.DataRecords.Permissao_Grupo_OperacaoCoreDR
    {
        public Permissao_Grupo_OperacaoDR() : base()
        {
        }
    }
}
