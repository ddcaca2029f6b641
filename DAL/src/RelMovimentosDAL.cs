/*
 * Lists movement report rows from one query assembled from the inherited select, join and where
 * texts. The record's movements index is built once from the reader, and each row is mapped by the
 * matching fill.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using Entity.Reports;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace DAL
{
    public class RelMovimentosDAL: DbRepository<RelMovimentos, RelMovimentosDR>
    {
        public List<RelMovimentos> listMovimentos()
        {
            List<RelMovimentos> l = new List<RelMovimentos>();
            try
            {
                string sql = @"SELECT " + select +
                                "\r\nFROM " + join +
                                "\r\nWHERE " + where;
                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    // With no rows, no index is built and an empty list is returned.
                    if (dr.HasRows)
                    {
                        tbl.buildIndexMovimentos(dr);
                        while (dr.Read())
                            l.Add(tbl.fillMovimentos(dr));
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
