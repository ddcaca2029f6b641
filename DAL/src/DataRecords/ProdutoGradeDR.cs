/*
 * Extends the core grade record with a colour and size join clause, a matching select list, and a
 * read path that also carries current stock. Call buildIndexJoinWithEstoqueAtual before
 * fillJoinWithEstoqueAtual on the same reader.
 */
using System.Data.SqlClient;
using Util.Extensions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;

namespace DAL.DataRecords
{
    public class ProdutoGradeDR : DALCore.DataRecords.ProdutoGradeCoreDR
    {
        public int Estoque_Atual;
        public string joinTamCor()
        {
            // Builds two LEFT JOIN clauses, colour then size, separated by a line break and
            // indentation. Only the colour join passes TABLE_ALIAS as its last argument; the size
            // join passes an empty string.
            return SqlJoin.join<int>(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT_JOIN, CorDR.TABLE_ALIAS, () => Cor__Codigo, () => CorDR.Codigo, TABLE_ALIAS)
                + "\r\n                      " + SqlJoin.join<int>(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT_JOIN, TamanhoDR.TABLE_ALIAS, () => Tamanho__Codigo, () => TamanhoDR.Codigo, "");
        }

        public void buildIndexJoinWithEstoqueAtual(SqlDataReader dr)
        {
            buildIndexJoin(dr);
            // The stock quantity's position is stored in Estoque_AtualDR.Qtde itself, which
            // fillJoinWithEstoqueAtual reads as a decimal.
            Estoque_AtualDR.Qtde = SqlFunction.getIndex(() => Estoque_AtualDR.Qtde, dr);
        }

        public ProdutoGrade fillJoinWithEstoqueAtual(SqlDataReader dr)
        {
            ProdutoGrade obj = fillJoin(dr);
            obj.EstoqueAtual = dr.toDecimal(Estoque_AtualDR.Qtde);
            return obj;
        }

        public string selectJoinTamCor()
        {
            // Field order follows the join order: grade, then colour, then size.
            return this.allFields() + ", " + this.CorDR.allFields() + ", " + this.TamanhoDR.allFields();
        }
    }
}
