/*
 * Builds SELECT column lists and LEFT JOIN clauses that attach an operation and its CFOP to a
 * tax-class operation row, optionally adding its per-UF rows. The select and join methods form
 * pairs whose columns and joined tables must match when used in one query.
 */
using System.Data.SqlClient;
using Entity;
using DALCore.Databases;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;

namespace DAL.DataRecords
{
    public class ClasseImpostoOperacaoDR : ClasseImpostoOperacaoCoreDR
    {

        /// <summary>
        /// Pairs with joinDefaultWithUf; the UF columns come from a new record and are listed
        /// without an alias.
        /// </summary>
        public string selectForJoinDefaultWithUf(string alias = null) => allFields(alias) + ", " + OperacaoDR.allFields(alias) + ", " + CFOPObjDR.allFields(alias) + ", " + new ClasseImpostoOperacaoUfDR().allFields();
        /// <summary>
        /// A new UF record is built on each call just to supply its alias and column names for the
        /// join condition.
        /// </summary>
        public string joinDefaultWithUf(string alias = null)
        {
            var ufDr = new ClasseImpostoOperacaoUfDR();
            // LEFT joins keep the operation row when no operation, CFOP or UF row matches; a match
            // on several UF rows repeats the operation row once per UF.
            return $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, this.OperacaoDR.TABLE_ALIAS, () => Operacao__Codigo, () => this.OperacaoDR.Codigo, this.TABLE_ALIAS)}
                     {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, CFOPObjDR.TABLE_ALIAS, () => Cfop__Codigo, () => CFOPObjDR.Codigo)}
                     {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, ufDr.TABLE_ALIAS, () => Ide, () => ufDr.ClasseImpostoOperacao__Ide)}";
        }
        /// <summary>
        /// Pairs with joinDefault and lists the same columns without the UF table.
        /// </summary>
        public string selectForJoinDefault(string alias = null) => allFields(alias) + ", " + OperacaoDR.allFields(alias) + ", " + CFOPObjDR.allFields(alias);
        public string joinDefault(string alias = null)
        {
            return $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, this.OperacaoDR.TABLE_ALIAS, () => Operacao__Codigo, () => this.OperacaoDR.Codigo, this.TABLE_ALIAS)}
                     {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, CFOPObjDR.TABLE_ALIAS, () => Cfop__Codigo, () => CFOPObjDR.Codigo)}";
        }
    }
}
