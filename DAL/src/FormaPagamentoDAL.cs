/*
 * FormaPagamento repository with one extra query that reads the repository's select, join and
 * where clauses and maps each row through the CcmPedido join mapping of tbl.
 */
using DAL.DataRecords;
using DALCore.Databases;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace DAL
{
    public class FormaPagamentoDAL : DbRepository<Entity.FormaPagamento, FormaPagamentoDR>
    {
        public List<Entity.FormaPagamento> listJoinCcmPedido()
        {
            List<Entity.FormaPagamento> listOfRecords = new List<Entity.FormaPagamento>();

            try
            {
                // The select, join, where and param fields must be set on the repository before
                // this call; they are joined as plain SQL text.
                String strSql = "SELECT " + this.select + "\r\n" +
                                "    FROM " + this.join + " \r\n" +
                                "    WHERE " + this.where;

                using (SqlDataReader dr = DataWorker.db.executeQuery(strSql, this.param.ToArray()))
                {
                    if (dr.HasRows)
                    {

                        // The join index is built once from the reader, before any row is read,
                        // and fillJoinCcmPedido then relies on it for every row.
                        this.tbl.buildIndexJoinCcmPedido(dr);

                        while (dr.Read())
                            listOfRecords.Add(tbl.fillJoinCcmPedido(dr));
                    }
                }

                // When nothing matches, an empty list is returned rather than null.
                return listOfRecords;
            }
            catch
            {
                throw;
            }

        }
    }
}
