/*
 * Extends the first level of a three-level account plan. The overridden join methods chain to
 * PlanoConta2DR's own join methods, so one reader row fills a PlanoConta1 and its nested
 * PlanoConta2. The two properties give the matching SQL text: three column lists plus two INNER
 * joins reaching from level one through level two to level three.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;

namespace DAL.DataRecords
{
    public class PlanoContaDR : PlanoConta1CoreDR
    {
        #region Overrides of PlanoConta1CoreDR

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            // The same alias is passed down, unlike the FormaPagamento join, which indexes its
            // nested record without one.
            PlanoConta2DR.buildIndexJoin(dr, alias);
        }

        public override PlanoConta1 fillJoin(SqlDataReader dr)
        {
            var entity = fill(dr);
            // Reads the nested PlanoConta2 from the same row, using the indexes set by
            // buildIndexJoin.
            entity.PlanoConta2 = PlanoConta2DR.fillJoin(dr);
            return entity;
        }

        #endregion

        public string selectJoinPlano2And3
        {
            get
            {
                // This string is rebuilt on every access.
                return allFields() + @", 
                                                  " + PlanoConta2DR.allFields() + @", 
                                                  " + PlanoConta2DR.PlanoConta3DR.allFields();
            }
        }

        public string joinPlano2And3
        {
            get
            {
                // The second join links PlanoConta2DR.PlanoConta3__Codigo to level three. Both
                // joins are INNER, so rows lacking either level drop out.
                return SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, PlanoConta2DR.TABLE_ALIAS, () => PlanoConta2__Codigo,
                           () => PlanoConta2DR.Codigo, TABLE_ALIAS) + @"
                                           " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, PlanoConta2DR.PlanoConta3DR.TABLE_ALIAS,
                           () => PlanoConta2DR.PlanoConta3__Codigo,
                           () => PlanoConta2DR.PlanoConta3DR.Codigo);
            }
        }
    }
}
