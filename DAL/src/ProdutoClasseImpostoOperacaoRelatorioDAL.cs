/*
 * Runs one ordered query from the inherited select, join, where and orderby text with param. Each
 * row is mapped into a list through tbl's classe-operacao-and-UFs index and fill. No rows gives an
 * empty list, and any error passes straight to the caller.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DALCore.Interfaces;
using DALCore.Databases;
using DALCore.DataRecords;
using Util;
using Entity;
using Entity.Reports;

namespace DAL
{
    public class ProdutoClasseImpostoOperacaoRelatorioDAL : DbRepository<ProdutoClasseImpostoOperacaoRelatorio, ProdutoClasseImpostoOperacaoRelatorioDR>
    {
        public List<ProdutoClasseImpostoOperacaoRelatorio> listAndJoinClasseOperacaoAndUfs()
        {
            var lista = new List<ProdutoClasseImpostoOperacaoRelatorio>();

            var sql = @"SELECT " + this.select + @"
                                FROM " + this.join + @" 
                                WHERE " + this.where + @"
                                ORDER BY " + this.orderby;

            using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    // The index is built once, before the first Read, and only when the reader has
                    // rows.
                    tbl.buildIndexForClasseOperacaoAndUfs(dr);
                    while (dr.Read())
                        lista.Add(tbl.FillClasseOperacaoAndUfs(dr));
                }
            }
            return lista;

        }
    }
}
