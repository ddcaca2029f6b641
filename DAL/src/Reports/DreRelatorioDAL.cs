/*
 * Runs two DRE report queries that differ only in the row type they build. Each method joins the
 * inherited select, join and where fragments into one statement and runs it with the param values.
 * It then maps each row through a matching build-index and fill pair on tbl.
 */
using DALCore.Databases;
using DALCore.Interfaces;
using Entity.Reports;
using System.Collections.Generic;
using System.Data.SqlClient;
using Entity;

namespace DAL.Reports
{
    public class DreRelatorioDAL : DbRepository<DreRelatorio, DataRecords.Reports.DreRelatorioDR>
    {
        //LISTagem
        #region
        public List<Financeiro_Conta> listByPlanoConta()
        {
            var lista = new List<Financeiro_Conta>();
            try
            {
                // WHERE is always written, so where must hold a condition: select a, join T and
                // where a > @p read as SELECT a FROM T WHERE a > @p.
                var sql = @"SELECT " + select + @" 
                                FROM " + join + @"
                                WHERE " + where;

                using (var dr = db.executeQuery(sql, param.ToArray()))
                {
                    // With no rows nothing is indexed and an empty list, never null, is returned.
                    if (dr.HasRows)
                    {
                        tbl.buildIndexByPlanoConta(dr, null);

                        while (dr.Read())
                            lista.Add(tbl.fillByPlanoConta(dr));
                    }
                }
            }
            catch
            {
                throw;
            }

            return lista;
        }
        /// <summary>
        /// Same statement shape as listByPlanoConta, but indexed and filled as
        /// DreRelatorioResultado rows.
        /// </summary>
        public List<DreRelatorioResultado> listResultadoBrutoDRE()
        {
            var lista = new List<DreRelatorioResultado>();
            try
            {
                var sql = @"SELECT " + select + @" 
                                FROM " + join + @"
                                WHERE " + where;

                using (var dr = db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexResultadoBrutoDRE(dr, null);

                        while (dr.Read())
                            lista.Add(tbl.fillResultadoBrutoDRE(dr));
                    }
                }
            }
            catch
            {
                throw;
            }

            return lista;
        }
        #endregion
    }
}
