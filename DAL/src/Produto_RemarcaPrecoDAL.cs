/*
 * Reads price-remark records through two joined queries built from the inherited select, join,
 * where and orderby texts. listJoinReajuste folds several joined rows into one object per Ide and
 * gathers each product's related items. listJoinReajusteSchedule pages the result with skip and
 * take and maps one object per row. Both run the assembled SQL with the inherited parameter list.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util.Extensions;

namespace DAL
{
    public class Produto_RemarcaPrecoDAL: DbRepository<Produto_RemarcaPreco, Produto_RemarcaPrecoDR>
    {
        public List<Produto_RemarcaPreco> listJoinReajuste()
        {
            List<Produto_RemarcaPreco> l = new List<Produto_RemarcaPreco>();
            try
            {
                string sql = @"SELECT " + select + " \r\n" +
                                @" FROM " + join +
                                "\r\nWHERE " + where +
                                "\r\nORDER BY " + orderby;
                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    tbl.buildIndexJoinReajuste(dr);
                    // ide starts as Guid.Empty, so the first row whose Ide is set opens a new
                    // object.
                    Guid ide = new Guid();
                    Produto_RemarcaPreco obj = new Produto_RemarcaPreco();
                    if (dr.Read())
                    {
                        do
                        {
                            // Only adjacent rows are merged, so the ORDER BY must keep rows of one
                            // Ide together: rows A, A, B give two objects, but A, B, A give three.
                            if (dr[tbl.Ide] != DBNull.Value && !dr.toGuid(tbl.Ide).Equals(ide))
                            {
                                // Skips the placeholder created before the loop, whose Ide is
                                // still empty.
                                if (!(obj.Ide.Equals(Guid.Empty)))
                                    l.Add(obj);
                                obj = new Produto_RemarcaPreco();
                                obj = tbl.fillJoinReajuste(dr);
                                ide = obj.Ide;
                            }
                            // Related items are matched by Codigo, so a code repeated across one
                            // object's joined rows is added only once.
                            if (dr[tbl.ProdutoRelacionadoDR.Codigo] != DBNull.Value && !obj.Produto.Relacionados.Any(i => i.Codigo.Equals(dr.toString(tbl.ProdutoRelacionadoDR.Codigo))))
                                obj.Produto.Relacionados.Add(tbl.ProdutoRelacionadoDR.fill(dr));
                        } while (dr.Read());
                        // The last group has no following row to trigger its add, so it is added
                        // after the loop.
                        l.Add(obj);
                    }
                }
            }
            catch
            {
                throw;
            }
            return l;
        }
        public List<Produto_RemarcaPreco> listJoinReajusteSchedule()
        {
            List<Produto_RemarcaPreco> l = new List<Produto_RemarcaPreco>();
            try
            {
                // Pagination text from skip and take follows ORDER BY, so each call returns one
                // page of rows.
                string sql = @"SELECT " + select + " \r\n" +
                                @"FROM " + join +
                                "\r\nWHERE " + where +
                                "\r\nORDER BY " + orderby + "\r\n" + DALCore.Databases.SqlRecords.SqlFunction.getPagination(skip, take);
                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoin(dr);
                        while (dr.Read())
                            l.Add(tbl.fillJoin(dr));
                    }
                }
            }
            catch
            {
                throw;
            }
            return l;
        }
    }
}
