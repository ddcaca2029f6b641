/*
 * Runs three read queries over financial movements. Each is built from text set on the inherited
 * repository (select or field, join, where, groupby, orderby) and run with its param list. Rows
 * are then mapped one by one by a matching index-and-fill pair on tbl. Results come back as new
 * lists, empty when no row matches, and database errors reach the caller unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DALCore.Interfaces;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using DAL.DataRecords;
using Util;

namespace DAL
{
    public class Movimento_FinanceiroDAL: DbRepository<Movimento_Financeiro, Movimento_FinanceiroDR>
    {
        /// <summary>
        /// Reads the field columns from the single table alias rather than a join, and maps each
        /// row to a Financeiro_Conta rather than a movement. Here field, not select, must hold the
        /// column list.
        /// </summary>
        public List<Financeiro_Conta> listOnlyIdes()
        {
            List<Financeiro_Conta> lista = new List<Financeiro_Conta>();

            try
            {
                String qry = "SELECT " + field + "\r\n" +
                             "FROM " + tbl.TABLE_ALIAS + " WHERE " + where;

                SqlDataReader dr = DataWorker.db.executeQuery(qry, param.ToArray());
                using (dr)
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexIde(dr);
                        while (dr.Read())
                            lista.Add(tbl.fillIde(dr));
                    }
                }
            }
            catch { throw; }

            return lista;
        }

        public List<Movimento_Financeiro> listJoinFormaPagamento()
        {
            List<Movimento_Financeiro> lista = new List<Movimento_Financeiro>();

            try
            {
                String qry = "SELECT " + select + " \r\n" +
                             "FROM " + join + "\r\n" +
                             "WHERE " + where;

                SqlDataReader dr = DataWorker.db.executeQuery(qry, param.ToArray());
                using (dr)
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinFormaPagamento(dr);
                        while (dr.Read())
                            lista.Add(tbl.fillJoinFormaPagamento(dr));
                    }
                }
            }
            catch { throw; }

            return lista;
        }

        /// <summary>
        /// Aggregates by groupby and sorts by orderby. Every selected column must be grouped or
        /// aggregated. select, join, groupby and orderby must all be set, because every keyword is
        /// always written.
        /// </summary>
        public List<Movimento_Financeiro> listResumoFormaPagamentoByCaixaMov()
        {
            List<Movimento_Financeiro> lista = new List<Movimento_Financeiro>();

            try
            {
                String qry = "SELECT " + select + "\r\n" +
                             "FROM " + join + " WHERE " + where + " GROUP BY " + groupby + " ORDER BY " + orderby;

                SqlDataReader dr = DataWorker.db.executeQuery(qry, param.ToArray());
                using (dr)
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexResumoFormaPagamentoByCaixaMov(dr);
                        while (dr.Read())
                            lista.Add(tbl.fillResumoFormaPagamentoByCaixaMov(dr));
                    }
                }
            }
            catch { throw; }
            
            return lista;
        }
    }
}
