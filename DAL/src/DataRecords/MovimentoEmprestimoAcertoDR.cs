/*
 * Extends MovimentoEmprestimoAcertoCoreDR so one joined query row can be read into an acerto
 * entity together with its Movimento and its Movimento_Produto, including that product line's
 * product and grade.
 */
using System.Data.SqlClient;
using DALCore.DataRecords;
using Entity;

namespace DAL.DataRecords
{
    public class MovimentoEmprestimoAcertoDR : MovimentoEmprestimoAcertoCoreDR
    {
        public Movimento_ProdutoDR MovimentoProdutoDR = new Movimento_ProdutoDR();

        /// <summary>
        /// Builds the column indexes for this record and both joined records. It must run before
        /// fillJoin, which reads through the same three records.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.MovimentoDR.buildIndex(dr);
            this.MovimentoProdutoDR.buildIndexJoinProdutoAndGrade(dr);
        }

        public override MovimentoEmprestimoAcerto fillJoin(SqlDataReader dr)
        {
            MovimentoEmprestimoAcerto obj = this.fill(dr);
            obj.Movimento = this.MovimentoDR.fill(dr);
            obj.MovimentoProduto = this.MovimentoProdutoDR.fillJoinProdutoAndGrade(dr);
            return obj;
        }
    }
}
