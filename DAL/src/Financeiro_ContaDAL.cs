/*
 * Custom list and aggregate queries for Financeiro_Conta. Every method concatenates the inherited
 * select or field, join or table alias, where and, in some, orderby, groupby and paging text into
 * one statement, and runs it with the inherited param list. Rows are mapped with a matching pair
 * of tbl calls: a buildIndex call that reads the reader's columns once, then a fill call per row.
 * Callers set that state before calling, and each list method returns an empty list when no rows
 * come back.
 */
using System.Collections.Generic;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;

namespace DAL
{
    public class Financeiro_ContaDAL : DbRepository<Financeiro_Conta, Financeiro_ContaDR>
    {
        /// <summary>
        /// Selects only the columns in field from the table alias, with no join. Each row goes
        /// through the Ide index and fill pair, so the returned entities carry only what fillIde
        /// sets.
        /// </summary>
        public List<Financeiro_Conta> listOnlyIdes()
        {
            var list = new List<Financeiro_Conta>();
            try
            {
                var sql = @"SELECT " + field + @"
                    FROM " + tbl.TABLE_ALIAS + " WHERE " + where;
                using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (reader.HasRows)
                    {
                        // The index is built once, after HasRows confirms there is data and before
                        // the first Read, so every row in the loop reuses the same column
                        // positions.
                        tbl.buildIndexIde(reader);
                        while (reader.Read()) list.Add(tbl.fillIde(reader));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// Rows are mapped through the JoinClienteAdmCartao index and fill pair, so the select list
        /// and join text must provide the columns that pair looks up.
        /// </summary>
        public List<Financeiro_Conta> listJoinClienteAdmCartao()
        {
            var list = new List<Financeiro_Conta>();
            try
            {
                // The trailing newline and spaces after where do not change the statement. An
                // empty where still leaves a bare WHERE, and the query fails.
                var sql = @"SELECT " + select + @"
                                FROM " + join + @" 
                                WHERE " + where + @"
                                ";
                using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (reader.HasRows)
                    {
                        tbl.buildIndexJoinClienteAdmCartao(reader);
                        while (reader.Read()) list.Add(tbl.fillJoinClienteAdmCartao(reader));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// Same query shape as listJoinClienteAdmCartao, differing only in the JoinSpedSintegra
        /// index and fill pair used for each row.
        /// </summary>
        public List<Financeiro_Conta> listJoinForSpedSintegra()
        {
            var list = new List<Financeiro_Conta>();
            try
            {
                var sql = @"SELECT " + select + @"
                                FROM " + join + @" 
                                WHERE " + where + @"
                                ";
                using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (reader.HasRows)
                    {
                        tbl.buildIndexJoinSpedSintegra(reader);
                        while (reader.Read()) list.Add(tbl.fillJoinSpedSintegra(reader));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// Same query shape again, with rows mapped through the JoinOnlyAdministradoraCartao pair.
        /// </summary>
        public List<Financeiro_Conta> listJoinOnlyAdministradoraCartao()
        {
            var list = new List<Financeiro_Conta>();
            try
            {
                var sql = @"SELECT " + select + @" 
                    FROM " + join + @"
                    WHERE " + where;
                using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (reader.HasRows)
                    {
                        tbl.buildIndexJoinOnlyAdministradoraCartao(reader);
                        while (reader.Read()) list.Add(tbl.fillJoinOnlyAdministradoraCartao(reader));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// Reads a single value from the table alias with no join. The scalar is turned into text
        /// and parsed as a decimal, and the 0 default is only ever replaced, never returned on
        /// failure.
        /// </summary>
        public decimal calcTotalValorLiquidoRecebiveis()
        {
            var total = 0.0m;
            try
            {
                var sql = @"SELECT " + select + @" 
                    FROM " + tbl.TABLE_ALIAS + @"
                    WHERE " + where;
                // A null scalar throws on ToString. A DBNull scalar yields an empty string, which
                // decimal.Parse rejects. So select must always produce a non-NULL value; for
                // example, a SUM over zero matching rows gives NULL and makes this throw.
                total = decimal.Parse(DataWorker.db.executeScalar(sql, param.ToArray()).ToString());
            }
            catch
            {
                throw;
            }
            return total;
        }

        public List<Financeiro_Conta> listJoinClientePlanoOrderBy()
        {
            var list = new List<Financeiro_Conta>();
            try
            {
                // ORDER BY orderby is appended unchecked, so orderby must be non-empty as well as
                // where. Rows come back in that order and are mapped through the JoinClientePlano
                // pair.
                var sql = @"SELECT " + select + @"
                    FROM " + join + @" 
                    WHERE " + where + @"
                    ORDER BY " + orderby;
                using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (reader.HasRows)
                    {
                        tbl.buildIndexJoinClientePlano(reader);
                        while (reader.Read()) list.Add(tbl.fillJoinClientePlano(reader));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// Same ordered query as listJoinClientePlanoOrderBy, but mapped through the JoinCliente
        /// pair, which listContaByPlanoAndMes also uses.
        /// </summary>
        public List<Financeiro_Conta> listJoinClienteOrderBy()
        {
            var list = new List<Financeiro_Conta>();
            try
            {
                var sql = @"SELECT " + select + @" 
                    FROM " + join + @"
                    WHERE " + where + @"
                    ORDER BY " + orderby;
                using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (reader.HasRows)
                    {
                        tbl.buildIndexJoinCliente(reader);
                        while (reader.Read()) list.Add(tbl.fillJoinCliente(reader));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// A plain join query whose rows go through the index and fill pair named for this method.
        /// There is no ordering, so row order is whatever the server returns.
        /// </summary>
        public List<Financeiro_Conta> listForMercos()
        {
            var list = new List<Financeiro_Conta>();
            try
            {
                var sql = @"SELECT " + select + @" 
                                FROM " + join + @"
                                WHERE " + where;
                using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (reader.HasRows)
                    {
                        tbl.buildIndexFinanceiroContaForMercos(reader);
                        while (reader.Read()) list.Add(tbl.fillFinanceiroContaForMercos(reader));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }

        public List<Financeiro_Conta> listGroupByQuitadoMesAndPlano()
        {
            var list = new List<Financeiro_Conta>();
            try
            {
                // Groups straight from the table alias by groupby. select may hold only grouped
                // columns or aggregates, and each result row is one group, mapped by the
                // GroupByQuitadoMesAndPlano pair.
                var sql = @"SELECT " + select + @"
                    FROM " + tbl.TABLE_ALIAS + @" 
                    WHERE " + where + @" 
                    GROUP BY " + groupby;
                using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (reader.HasRows)
                    {
                        tbl.buildIndexGroupByQuitadoMesAndPlano(reader);
                        while (reader.Read()) list.Add(tbl.fillGroupByQuitadoMesAndPlano(reader));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }

        public List<Financeiro_Conta> listContaByPlanoAndMes()
        {
            var list = new List<Financeiro_Conta>();
            try
            {
                // The paging text from SqlFunction.getPagination(skip, take) is appended after
                // ORDER BY, so each page follows the orderby ordering.
                var sql = @"SELECT " + select + @"
                    FROM " + join + @" WHERE " + where + @"
                    ORDER BY " + orderby + @"
                    " + SqlFunction.getPagination(skip, take);
                using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (reader.HasRows)
                    {
                        // The JoinCliente pair is reused here, so select must supply the same
                        // columns that listJoinClienteOrderBy needs.
                        tbl.buildIndexJoinCliente(reader);
                        while (reader.Read()) list.Add(tbl.fillJoinCliente(reader));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }
    }
}
