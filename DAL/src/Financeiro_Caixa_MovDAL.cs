/*
 * Adds custom read queries for Financeiro_Caixa_Mov on top of DbRepository. Each method builds SQL
 * text from the inherited select, join, field and where strings and binds the inherited param
 * list, so callers must fill that state before calling. The tbl record mapper then turns the first
 * row into an entity. The single-row methods return a new empty entity, not null, when nothing
 * matches.
 */
using System;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace DAL
{
    public class Financeiro_Caixa_MovDAL : DbRepository<Financeiro_Caixa_Mov, Financeiro_Caixa_MovDR>
    {
        /// <summary>
        /// Number of rows of join (set by the caller) that match where.
        /// </summary>
        public int countJoin()
        {
            // The WHERE clause is appended only when where is non-empty, so an empty where counts
            // every row of the join.
            object o = DataWorker.db.executeScalar("SELECT COUNT(*) FROM " + join + (where.isNotEmpty() ? " WHERE " + where : string.Empty), param.ToArray());
            // A null or DBNull scalar is treated as 0.
            return o == null || o is DBNull ? 0 : Convert.ToInt32(o);
        }

        public Financeiro_Caixa_Mov getJoinCaixa()
        {
            var o = new Financeiro_Caixa_Mov();
            try
            {
                // where is appended without an emptiness check, so it must be non-empty or the
                // statement ends in a bare WHERE. TOP(1) without ORDER BY takes an unspecified row
                // when several match.
                var sql = @"SELECT TOP(1) " + select + @"
                    FROM " + join + @"
                    WHERE " + where;
                using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (reader.HasRows)
                    {
                        reader.Read();
                        // The column index is built from this reader before fillJoinNF reads the
                        // row, because the fill call depends on it.
                        tbl.buildIndexJoinNF(reader);
                        o = tbl.fillJoinNF(reader);
                    }
                }
            }
            catch
            {
                throw;
            }
            return o;
        }

        public Financeiro_Caixa_Mov getJoinCaixaAndFuncionario()
        {
            var o = new Financeiro_Caixa_Mov();
            try
            {
                var sql = @"SELECT TOP(1) " + select + @"
                    FROM " + join + @"
                    WHERE " + where;
                using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (reader.HasRows)
                    {
                        reader.Read();
                        // This follows the same order as getJoinCaixa, but uses the
                        // CaixaAndFuncionario index and fill pair, so select must supply the
                        // columns that pair reads.
                        tbl.buildIndexJoinCaixaAndFuncionario(reader);
                        o = tbl.fillJoinCaixaAndFuncionario(reader);
                    }
                }
            }
            catch
            {
                throw;
            }
            return o;
        }

        public Guid getIdeFinanceiroCaixaMovByCaixa()
        {
            try
            {
                var sql = "SELECT " + field + " FROM " + tbl.TABLE_ALIAS + " WHERE " + @where;
                // If no row comes back, the scalar is null and Guid.Empty is parsed instead. A
                // DBNull value stringifies to an empty string, which makes Guid.Parse throw a
                // FormatException.
                return Guid.Parse((DataWorker.db.executeScalar(sql, param.ToArray()) ?? Guid.Empty).ToString());
            }
            catch
            {
                throw;
            }
        }

        public Financeiro_Caixa_Mov getTotalItensCancelados()
        {
            var o = new Financeiro_Caixa_Mov();
            try
            {
                var sql = @"SELECT TOP(1) " + select + @"
                    FROM " + join + @"
                    WHERE " + where;
                using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (reader.HasRows)
                    {
                        reader.Read();
                        // Unlike the other single-row methods, no index is built before
                        // fillItensCancelados reads the row.
                        o = tbl.fillItensCancelados(reader);
                    }
                }
            }
            catch
            {
                throw;
            }
            return o;
        }
    }
}
