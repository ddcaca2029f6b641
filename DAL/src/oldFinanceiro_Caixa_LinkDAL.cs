/*
 * Inserts one child-parent link row into Financeiro_Caixa_Link inside the caller's SqlTransaction,
 * so the link commits or rolls back together with that transaction.
 */
using System;
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using Entity;

namespace DAL
{
    public class oldFinanceiro_Caixa_LinkDAL
    {
        /// <summary>
        /// The INSERT names no columns, so the table must have exactly two columns, ordered to
        /// match Ide_Filho then Ide_Pai. tran must be non-null and hold an open connection.
        /// </summary>
        public static void set(Guid ideFilho, Guid idePai, SqlTransaction tran)
        {
            try
            {
                var sql = @"INSERT INTO Financeiro_Caixa_Link VALUES 
                    (@Ide_Filho, @Ide_Pai)";
                var cmd = new SqlCommand(sql, tran.Connection, tran);
                cmd.Parameters.AddWithValue("@Ide_Filho", ideFilho);
                cmd.Parameters.AddWithValue("@Ide_Pai", idePai);
                cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
        }
    }
}
