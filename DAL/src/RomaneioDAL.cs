/*
 * Reads Romaneio data through queries assembled from the inherited select, join, where, orderby,
 * skip and take values and run with the inherited parameters. A paged list and a single-row read
 * share the record's calculated-movement index and fill pair. A third query maps rows through the
 * nested movement-product record instead and returns that record's wrapper type.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace DAL
{
    public class RomaneioDAL: DbRepository<Romaneio, RomaneioDR>
    {
        public List<Romaneio> listJoinOrderByPaginationSelectCalculateFieldsMovimento()
        {
            List<Romaneio> l = new List<Romaneio>();
            try
            {
                // Pagination from skip and take is appended after ORDER BY, so each call returns
                // one page.
                string sql = @"SELECT " + select + " \r\n" +
                                @" FROM " + join +
                                "\r\nWHERE " + where +
                                "\r\nORDER BY " + orderby + "\r\n" + DALCore.Databases.SqlRecords.SqlFunction.getPagination(skip, take);
                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if(dr.HasRows)
                    {
                        tbl.buildIndexJoinCalculateFieldMovimento(dr);
                        while(dr.Read())
                            l.Add(tbl.fillJoinCalculateFieldMovimento(dr));
                    }
                }
            }
            catch
            {
                throw;
            }
            return l;
        }
        public Romaneio getJoinSelectCalculateFieldsMovimento()
        {
            Romaneio obj = new Romaneio();
            try
            {
                // TOP(1) with no ORDER BY returns whichever matching row the server reads first.
                string sql = @"SELECT TOP(1) " + select + "\r\n" +
                                @"FROM " + join +
                                "\r\nWHERE " + where;
                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if(dr.HasRows)
                    {
                        // Here the index is built after the first Read, unlike in the list
                        // methods; that single row is then filled.
                        dr.Read();
                        tbl.buildIndexJoinCalculateFieldMovimento(dr);
                        obj = tbl.fillJoinCalculateFieldMovimento(dr);
                    }
                }
            }
            catch
            {
                throw;
            }
            // With no matching row the caller gets a new, empty Romaneio, not null.
            return obj;
        }
        public List<Movimento_ProdutoWrapper> listMovimentoProdutoRelacoinado()
        {
            List<Movimento_ProdutoWrapper> l = new List<Movimento_ProdutoWrapper>();
            try
            {
                string sql = @"SELECT " + select + "\r\n" +
                                @"FROM " + join +
                                "\r\nWHERE " + where;
                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if(dr.HasRows)
                    {
                        // The nested MovimentoDR.Movimento_ProdutoDR record indexes and fills
                        // these rows, so each row becomes a Movimento_ProdutoWrapper rather than a
                        // Romaneio.
                        tbl.MovimentoDR.Movimento_ProdutoDR.buildIndexJoinProdutoClasse(dr);
                        while(dr.Read())
                            l.Add(tbl.MovimentoDR.Movimento_ProdutoDR.fillJoinProdutoClasse(dr));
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
