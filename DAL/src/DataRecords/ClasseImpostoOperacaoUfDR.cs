/*
 * Builds the column list and LEFT JOIN that attach the parent tax-class operation to a per-UF row.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;

namespace DAL.DataRecords
{
    public class ClasseImpostoOperacaoUfDR : ClasseImpostoOperacaoUfCoreDR
    {

        public string selectForJoinDefault(string alias = null) => allFields(alias) + ", " + new ClasseImpostoOperacaoDR().allFields(alias);
        /// <summary>
        /// The LEFT join keeps a UF row even when no operation matches its
        /// ClasseImpostoOperacao__Ide.
        /// </summary>
        public string joinDefault(string alias = null)
        {
            var cioDR = new ClasseImpostoOperacaoDR();
            return $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, cioDR.TABLE_ALIAS, () => this.ClasseImpostoOperacao__Ide, () => cioDR.Ide, this.TABLE_ALIAS)}";
        }
    }
}
