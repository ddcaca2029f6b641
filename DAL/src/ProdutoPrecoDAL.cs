/*
 * Provides two price queries built from the inherited select, join, where and param members. One
 * lists rows mapped through tbl's Mercos index and fill pair; the other returns the first row of a
 * promotion join as one ProdutoPreco. Neither adds ORDER BY, so the order of the list, and which
 * single row TOP(1) picks, is not fixed here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.Interfaces;
using Entity;
using Util.Extensions;

namespace DAL
{
    public class ProdutoPrecoDAL : DbRepository<ProdutoPreco, ProdutoPrecoDR>
    {
        public List<ProdutoPreco> listForMercos()
        {
            var lista = new List<ProdutoPreco>();
            try
            {
                //monta o sql
                String sql = @"SELECT " + this.select + @" 
                                FROM " + this.join + @"
                                WHERE " + this.where;

                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, this.param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexProdutoPrecoForMercos(dr);
                        while (dr.Read())
                            lista.Add(tbl.fillProdutoPrecoForMercos(dr));
                    }
                }
                return lista;
            }
            catch
            {
                throw;
            }
        }

        public ProdutoPreco getJoinProdutoPromocao()
        {
            var entity = new ProdutoPreco();
            //monta o sql com join
            var strSql = @"SELECT TOP(1) " + select + @"
                    FROM " + join + @"
                    WHERE " + where;

            using (var dr = DataWorker.db.executeQuery(strSql, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    // Positions on the single TOP(1) row before building the index and filling it.
                    // With no row, the empty ProdutoPreco created above is returned. Errors
                    // propagate without a try/catch, just as the rethrow in listForMercos lets
                    // them.
                    dr.Read();

                    tbl.buildIndexProdutoPrecoJoinProdutoPromocao(dr);
                    entity = tbl.fillProdutoPrecoJoinProdutoPromocao(dr);
                }
            }
            return entity;
        }
    }
}
