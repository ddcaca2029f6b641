/*
 * Turns rows of cash movements joined to their branch, register and the users who opened and
 * closed them into Financeiro_Caixa_Mov objects. Lighter variants cover the register alone, or the
 * register plus the opening user and that user's permission group. Each buildIndexJoin… method
 * indexes exactly the data records whose fill its fillJoin… partner calls, so a pair is used
 * together on the same reader.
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
    /// Esta classe representa a  tabela "financeiro_caixa_mov" e é referente a entidade 'Financeiro_Caixa_Mov'
    /// </summary>
    public class Financeiro_Caixa_MovDR : DALCore.DataRecords.Financeiro_Caixa_MovCoreDR
    {

        #region ForJoins
        public override Entity.Financeiro_Caixa_Mov fillJoin(SqlDataReader dr)
        {
            Entity.Financeiro_Caixa_Mov objFinanceiro_Caixa_Mov = fill(dr);
            objFinanceiro_Caixa_Mov.FilialObj = FilialObjDR.fill(dr);
            objFinanceiro_Caixa_Mov.CaixaObj = CaixaDR.fill(dr);
            objFinanceiro_Caixa_Mov.Abertura_UsuarioObj = Abertura_UsuarioObjDR.fill(dr);
            objFinanceiro_Caixa_Mov.Fechamento_UsuarioObj = Fechamento_UsuarioObjDR.fill(dr);
            return objFinanceiro_Caixa_Mov;
        }

        /// <summary>
        /// The opening and closing users are indexed under the distinct aliases "abertura" and
        /// "fechamento", which keeps the two sets of user columns apart within the same row.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            FilialObjDR.buildIndex(dr);
            CaixaDR.buildIndex(dr);
            Abertura_UsuarioObjDR.buildIndex(dr, "abertura");
            Fechamento_UsuarioObjDR.buildIndex(dr, "fechamento");
        }

        /// <summary>
        /// Retornar a totalizacao de itens cancelados durante o caixa
        /// </summary>
        public Entity.Financeiro_Caixa_Mov fillItensCancelados(SqlDataReader dr, string alias = null)
        {
            // Reads by position: column 0 must be the count and column 1 the total value of
            // cancelled items; no other field of the returned object is set.
            var _obj = new Entity.Financeiro_Caixa_Mov();
            _obj.QtdeItensCancelados = dr.toInt(0);
            _obj.ValorItensCancelados = dr.toDecimal(1);
            return _obj;
        }

        public void buildIndexJoinNF(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            CaixaDR.buildIndex(dr);
        }

        public Entity.Financeiro_Caixa_Mov fillJoinNF(SqlDataReader dr)
        {
            Entity.Financeiro_Caixa_Mov objFinanceiro_Caixa_Mov = fill(dr);
            objFinanceiro_Caixa_Mov.CaixaObj = CaixaDR.fill(dr);
            return objFinanceiro_Caixa_Mov;
        }

        /// <summary>
        /// Unlike buildIndexJoin, this indexes the opening user without an alias, and indexes its
        /// permission group through the user's own data record.
        /// </summary>
        public void buildIndexJoinCaixaAndFuncionario(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            CaixaDR.buildIndex(dr);
            Abertura_UsuarioObjDR.buildIndex(dr);
            Abertura_UsuarioObjDR.Permissao_GrupoDR.buildIndex(dr);
        }

        public Entity.Financeiro_Caixa_Mov fillJoinCaixaAndFuncionario(SqlDataReader dr)
        {
            Entity.Financeiro_Caixa_Mov objFinanceiro_Caixa_Mov = fill(dr);
            objFinanceiro_Caixa_Mov.CaixaObj = CaixaDR.fill(dr);
            objFinanceiro_Caixa_Mov.Abertura_UsuarioObj = Abertura_UsuarioObjDR.fill(dr);
            // The permission group is attached to the user object assigned just above, so this
            // line must come after that assignment.
            objFinanceiro_Caixa_Mov.Abertura_UsuarioObj.Permissao_Grupo = Abertura_UsuarioObjDR.Permissao_GrupoDR.fill(dr);
            return objFinanceiro_Caixa_Mov;
        }

        #endregion

    }
}
