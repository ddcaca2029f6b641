/*
 * Maps cash-register session rows joined to their branch, register and register user, plus a
 * single-column count of people served. selectDefaultForJoin and joinDefault build the column list
 * and the joins. buildIndexJoinMovimentacao and fillJoinMovimentacao index and read those same
 * records, together with the movement record, into one Financeiro_Caixa.
 */
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;
using DAL.Properties;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;


namespace DAL.DataRecords
{
    /// <summary>
    /// Esta classe representa a  tabela "financeiro_caixa" e é referente a entidade 'Financeiro_Caixa'
    /// </summary>
    public class Financeiro_CaixaDR : DALCore.DataRecords.Financeiro_CaixaCoreDR
    {

        #region JOINS
        public string selectDefaultForJoin()
        {
            return allFields() + ", " + FilialDR.allFields() + ", " +
                CaixaDR.allFields() + ", " + Usuario_CaixaDR.allFields();
        }

        public string joinDefault()
        {
            // Branch and register are LEFT joins, so a session with no match still comes back with
            // empty columns for them; the register user is an INNER join, so a session without a
            // matching user is left out of the result.
            return SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, FilialDR.TABLE_ALIAS, () => Filial__Codigo, () => FilialDR.Codigo, TABLE_ALIAS) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, CaixaDR.TABLE_ALIAS, () => Caixa__Codigo, () => CaixaDR.Codigo) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, Usuario_CaixaDR.TABLE_ALIAS, () => Usuario_Caixa__Ide, () => Usuario_CaixaDR.Ide) + @"
                    ";
        }


        /// <summary>
        /// Retornar o total de pessoas atendidas em um movimento de caixa
        /// </summary>
        public Entity.Financeiro_Caixa_Mov fillTotalPessoasAtendidas(SqlDataReader dr, string alias = null)
        {
            // Reads column 0 by position rather than through a built index, so the query must
            // return the count of people served as its first column. The result is a bare
            // Financeiro_Caixa_Mov with only that count set.
            var _obj = new Entity.Financeiro_Caixa_Mov();
            _obj.QtdePessoasAtendidas = dr.toInt(0);
            return _obj;
        }

        #endregion

        #region ForJoins
        public void buildIndexJoinMovimentacao(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            FilialDR.buildIndex(dr);
            CaixaDR.buildIndex(dr);
            Usuario_CaixaDR.buildIndex(dr);
            Financeiro_Caixa_MovDR.buildIndex(dr);
        }

        public Entity.Financeiro_Caixa fillJoinMovimentacao(SqlDataReader dr)
        {
            Entity.Financeiro_Caixa objFinanceiro_Caixa = fill(dr);
            objFinanceiro_Caixa.Filial = FilialDR.fill(dr);
            objFinanceiro_Caixa.Caixa = CaixaDR.fill(dr);
            objFinanceiro_Caixa.Usuario_Caixa = Usuario_CaixaDR.fill(dr);
            objFinanceiro_Caixa.Caixa_Mov = Financeiro_Caixa_MovDR.fill(dr);
            return objFinanceiro_Caixa;
        }

        #endregion

    }
}
