/*
 * Lists ProdutoVariacao rows from a join query built from the select, join and where text set on
 * the inherited repository. Each row is mapped by tbl's variation index and fill methods.
 */
using System.Data.SqlClient;
using System.Collections.Generic;
using DALCore.Interfaces;
using DALCore.Databases;
using Entity;
using DAL.DataRecords;

namespace DAL
{
    public class ProdutoVariacaoDAL: DbRepository<ProdutoVariacao, ProdutoVariacaoDR>
    {
        public List<ProdutoVariacao> listJoinForProdutoVariacao()
        {
            List<ProdutoVariacao> list = new List<ProdutoVariacao>();

            try
            {
                string sql = "SELECT " + select + " " +
                             "FROM " + join + "\r\n" +
                             "WHERE " + where;

                SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray());
                using (dr)
                {
                    if (dr.HasRows)
                    {
                        // Built once, before the first Read, and only when rows exist; an empty
                        // result returns an empty list.
                        tbl.buildIndexForProdutoVariacao(dr);
                        while (dr.Read())
                            list.Add(tbl.fillJoinForProdutoVariacao(dr));
                    }
                }
            }
            catch { throw; }

            return list;
        }
    }
}
