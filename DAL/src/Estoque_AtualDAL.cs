/*
 * Reads current-stock rows as order-oriented wrappers using grouped SQL. The SQL is built from the
 * select, where and groupby text and the param list that the caller sets on the inherited
 * repository state before the call.
 */
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    public class Estoque_AtualDAL : DbRepository<Estoque_Atual, Estoque_AtualDR>
    {
        public List<MovimentoPedidoEstoqueAtualWrapper> listByIdeForPedido()
        {
            List<MovimentoPedidoEstoqueAtualWrapper> listRetorno = new List<MovimentoPedidoEstoqueAtualWrapper>();
            try
            {
                string sql = "SELECT " + select + "\r\n" +
                                @"FROM " + tbl.TABLE_ALIAS + "\r\n" +
                                @"WHERE " + where + " \r\n" +
                                @"GROUP BY " + groupby;
                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    // The column index is built once from the reader's columns, then each row is
                    // filled through it; with no rows the list stays empty.
                    if (dr.HasRows)
                    {
                        tbl.buildIndexForPedido(dr);
                        while (dr.Read())
                            listRetorno.Add(tbl.fillForPedido(dr));
                    }
                }

            }
            catch
            {
                throw;
            }

            return listRetorno;
        }
    }
}
