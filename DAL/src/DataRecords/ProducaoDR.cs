/*
 * Extends the production record with two SQL fragments for reading a production row together with
 * its produced product and that product's sales unit: a select list and the matching joins.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;

namespace DAL.DataRecords
{
    public class ProducaoDR : DALCore.DataRecords.ProducaoCoreDR
    {
        /// <summary>
        /// The list names Produto and Unidade_Venda columns, so it is only valid in a query that
        /// also includes joinForJoinProduto.
        /// </summary>
        public string allFieldsForJoinProduto()
        {
            return allFields() + ", "
                + ProdutoDR.allFields() + ", \r\n"
                + "                      " + ProdutoDR.Unidade_VendaDR.allFields();
        }

        public string joinForJoinProduto()
        {
            // Both joins are left outer, so a production row with no matching product or unit
            // still comes back.
            return SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_OUTER, ProdutoDR.TABLE_ALIAS, () => ProdutoProduzido__Codigo, () => ProdutoDR.Codigo, TABLE_ALIAS)
                    + "\r\n                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_OUTER, ProdutoDR.Unidade_VendaDR.TABLE_ALIAS, () => ProdutoDR.Unidade_Venda__Ide, () => ProdutoDR.Unidade_VendaDR.Ide, "");
        }
    }
}
