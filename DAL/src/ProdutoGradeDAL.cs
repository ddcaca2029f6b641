/*
 * Returns one page of grades joined with current-stock data. The query is built from the inherited
 * select, join, where and orderby text, and SqlFunction.getPagination(skip, take) is appended
 * after the ORDER BY, so the page depends on that order.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;
using DALCore.Databases.SqlRecords;

namespace DAL
{
    public class ProdutoGradeDAL : DbRepository<ProdutoGrade, ProdutoGradeDR>
    {
        public List<ProdutoGrade> listJoinWithEstoqueAtual()
        {
            var lista = new List<ProdutoGrade>();
            try
            {
                //monta o sql
                var StrSql = @"SELECT " + select + @" 
                    FROM " + join + @"
                    WHERE " + where + @"
                    ORDER BY " + orderby + @"
                    " + SqlFunction.getPagination(skip, take);

                using (SqlDataReader dr = DataWorker.db.executeQuery(StrSql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        // The estoque-atual index is built once when rows exist, and each row is
                        // then filled through it. No rows returns an empty list.
                        tbl.buildIndexJoinWithEstoqueAtual(dr);
                        while (dr.Read())
                            lista.Add(tbl.fillJoinWithEstoqueAtual(dr));
                    }
                }
                return lista;
            }
            catch
            {
                throw;
            }
        }
    }
}
