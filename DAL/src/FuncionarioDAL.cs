/*
 * Funcionario queries built from the inherited select, join, where, orderby and paging state. One
 * method returns an ordered, paged search list, and the other returns a single fully joined
 * record. Each builds a column index from the reader before filling entities.
 */
using System.Collections.Generic;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;

namespace DAL
{
    public class FuncionarioDAL : DbRepository<Funcionario, FuncionarioDR>
    {
        /// <summary>
        /// Results are ordered by orderby and paged by skip and take, and each row goes through the
        /// ForSearch index and fill pair. An empty list means this page has no rows.
        /// </summary>
        public List<Funcionario> listForSearch()
        {
            var list = new List<Funcionario>();
            var sql = @"SELECT " + select + @" 
                            FROM " + join + @"
                            WHERE " + where + @"
                            ORDER BY " + orderby + @"
                            " + SqlFunction.getPagination(skip, take);
            using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
            {
                if (reader.HasRows)
                {
                    tbl.buildIndexForSearch(reader);
                    while (reader.Read()) list.Add(tbl.fillForSearch(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// Returns a new empty Funcionario, not null, when nothing matches, so callers detect
        /// absence from its field values. TOP(1) has no ORDER BY, so when several rows match, which
        /// one is returned is unspecified.
        /// </summary>
        public Funcionario getFullJoin()
        {
            var o = new Funcionario();
            var sql = @"SELECT TOP(1) " + select + @"
                    FROM " + join + @"
                    WHERE " + where;
            using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
            {
                if (reader.HasRows)
                {
                    reader.Read();
                    tbl.buildIndexFullJoin(reader);
                    o = tbl.fillFullJoin(reader);
                }
            }
            return o;
        }
    }
}
