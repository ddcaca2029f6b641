/*
 * Runs one grouped query and maps its rows with tbl's default buildIndex and fill pair.
 */
using DAL.DataRecords;
using System.Collections.Generic;
using System.Data.SqlClient;
using Entity.Reports;
using DALCore.Databases;
using DALCore.Interfaces;

namespace DAL.Reports
{
    public class RelTicketMedioDAL : DbRepository<RelTicketMedio, RelTicketMedioDR>
    {
        public RelTicketMedioDAL()
            : base()
        { }

        public List<RelTicketMedio> listJoinMovimentoFinanceiro()
        {
            var lista = new List<RelTicketMedio>();
            try
            {
                // There is no WHERE, so rows are filtered only by having, after grouping; every
                // keyword is always written, as in GROUP BY a HAVING COUNT(*) > 1 ORDER BY a, so
                // groupby, having and orderby all need content.
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                GROUP BY " + groupby + @"
                                HAVING " + having + @"
                                ORDER BY " + orderby;

                using (var dr = db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndex(dr, null);

                        while (dr.Read())
                            lista.Add(tbl.fill(dr));
                    }
                }
            }
            catch
            {
                throw;
            }

            return lista;
        }
    }
}
