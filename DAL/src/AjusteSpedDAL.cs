/*
 * Runs one set-based UPDATE on the table named by tbl's Movimento_ProdutoDR. It uses the UPDATE …
 * FROM form, so the field assignments can read columns from the joined tables filtered by where,
 * with values supplied by param.
 */
using System;
using DALCore.Databases;
using Entity;
using DAL.DataRecords;
using Util.Collections;

namespace DAL
{
    public class AjusteSpedDAL: DbRepository<FromToCollection, AjusteSpedDR>
    {
        public void updateSpedFieldFromJoin()
        {
            try
            {
                String sql =
                    "UPDATE " + tbl.Movimento_ProdutoDR.TABLE_NAME + " " +
                    "SET " + field + "\r\n" +
                    "FROM " + join + "\r\n" +
                    "WHERE " + where;

                DataWorker.db.executeNonQuery(sql, param.ToArray());
            }
            catch { throw; }
        }
    }
}
