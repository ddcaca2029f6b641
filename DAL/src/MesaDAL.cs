/*
 * Read queries for Mesa records, most of them returning MesaWrapper objects rather than the
 * entity. Every method concatenates the inherited select, join and where strings, with some adding
 * GROUP BY, ORDER BY and paging text. Each binds the inherited param list and maps rows through a
 * buildIndex and fill pair on tbl. Callers set that state first, and each method returns an empty
 * list when no rows come back.
 */
using System.Collections.Generic;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;

namespace DAL
{
    public class MesaDAL : DbRepository<Mesa, MesaDR>
    {
        /// <summary>
        /// This query is grouped and ordered but not paged. groupby must list every non-aggregated
        /// column in select, and orderby may use only grouped columns or aggregates.
        /// </summary>
        public List<MesaWrapper> listMesasForGourmet_MesaView()
        {
            var list = new List<MesaWrapper>();
            try
            {
                // where, groupby and orderby are appended without checks, so all three must be
                // non-empty for the statement to parse.
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where + @"
                                GROUP BY " + groupby + @"
                                ORDER BY " + orderby;
                using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (reader.HasRows)
                    {
                        tbl.buildIndexJoinWrapperForGourmet_MesaView(reader);
                        while (reader.Read()) list.Add(tbl.fillJoinWrapperForGourmet_MesaView(reader));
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
        /// Uses the same grouped query and Gourmet_MesaView index and fill pair as
        /// listMesasForGourmet_MesaView. It adds the paging text from skip and take after ORDER BY,
        /// so pages follow the orderby ordering.
        /// </summary>
        public List<MesaWrapper> listMesasComandas()
        {
            var list = new List<MesaWrapper>();
            try
            {
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where + @"
                                GROUP BY " + groupby + @"
                                ORDER BY " + orderby + @"
                                " + SqlFunction.getPagination(skip, take);
                using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (reader.HasRows)
                    {
                        tbl.buildIndexJoinWrapperForGourmet_MesaView(reader);
                        while (reader.Read()) list.Add(tbl.fillJoinWrapperForGourmet_MesaView(reader));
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
        /// An ungrouped, unordered join that returns plain Mesa entities mapped by the JoinDelivery
        /// pair.
        /// </summary>
        public List<Mesa> listJoinForDelivery()
        {
            var list = new List<Mesa>();
            try
            {
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where;
                using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (reader.HasRows)
                    {
                        tbl.buildIndexJoinDelivery(reader);
                        while (reader.Read()) list.Add(tbl.fillJoinDelivery(reader));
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
        /// An ungrouped join whose rows become MesaWrapper objects through the JoinMovimentoMesa
        /// pair, so select must supply the columns that pair reads.
        /// </summary>
        public List<MesaWrapper> listJoinMovimentoMesaRetornaOnlyMesa()
        {
            var list = new List<MesaWrapper>();
            try
            {
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where;
                using (var reader = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (reader.HasRows)
                    {
                        tbl.buildIndexJoinMovimentoMesa(reader);
                        while (reader.Read()) list.Add(tbl.fillJoinMovimentoMesa(reader));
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
