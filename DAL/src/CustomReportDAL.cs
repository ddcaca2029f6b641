/*
 * Runs caller-supplied SQL with the repository's param list and returns the open reader, which the
 * caller must dispose.
 */
using System;
using System.Data.SqlClient;
using DALCore.Databases;
using Entity;
using DAL.DataRecords;

namespace DAL
{
    public class CustomReportDAL: DbRepository<CustomReport, CustomReportDR>
    {
        public SqlDataReader executeQuery(String sql) =>
            DataWorker.db.executeQuery(sql, param.ToArray());
    }
}
