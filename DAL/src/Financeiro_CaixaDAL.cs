/*
 * Queries cash-register data through joins described by the inherited select, field, join and
 * where text and the param list, which the caller sets before each call. It returns a distinct
 * count, one totals row, or a list of movements.
 */
using Entity;
using DAL.DataRecords;
using DALCore.Databases;
using System.Collections.Generic;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;

namespace DAL
{
    public class Financeiro_CaixaDAL : DbRepository<Financeiro_Caixa, Financeiro_CaixaDR>
    {
        public int countMovimentos()
        {
            try
            {
                // Counts distinct values of field, so rows sharing a value count once: values 5, 5
                // and 7 give 2. The scalar is parsed through its text form.
                string sql = "SELECT " + "COUNT(DISTINCT " + field + ")" + " FROM " + join + " WHERE " + where;
                int total = int.Parse(DataWorker.db.executeScalar(sql, param.ToArray()).ToString());
                return total;
            }
            catch
            {
                throw;
            }
        }
        public Financeiro_Caixa_Mov getTotalPessoasAtendidas()
        {
            Financeiro_Caixa_Mov record = new Financeiro_Caixa_Mov();
            try
            {
                string sql = "SELECT TOP(1) " + select + @"
                    FROM " + join + @"
                    WHERE " + where;
                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        dr.Read();
                        // The first row is filled directly, with no index-building call first;
                        // with no rows a new empty Financeiro_Caixa_Mov is returned.
                        record = tbl.fillTotalPessoasAtendidas(dr);
                    }
                }
            }
            catch
            {
                throw;
            }
            return record;
        }
        public List<Financeiro_Caixa> listMovimentacao()
        {
            List<Financeiro_Caixa> listRetorno = new List<Financeiro_Caixa>();
            try
            {
                string sql = "SELECT " + select + @" 
                    FROM " + join + @"
                    WHERE " + where;
                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        // Column positions are indexed once, then every row is mapped through
                        // them.
                        tbl.buildIndexJoinMovimentacao(dr);
                        while (dr.Read())
                            listRetorno.Add(tbl.fillJoinMovimentacao(dr));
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
