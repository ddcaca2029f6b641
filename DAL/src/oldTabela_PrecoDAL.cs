/*
 * Static ADO.NET access to the TabelaPreco table, with each method opening its own connection from
 * ConnectionDAL.getCon(). set and up send the same four parameters built by getParameters. The
 * reads select the columns in a fixed order that fill consumes by position, so the SELECT lists
 * and fill must change together.
 */
using Entity;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace DAL
{
    public class oldTabela_PrecoDAL
    {
        private static SqlParameter[] getParameters(TabelaPreco o)
        {
            SqlParameter[] p = new SqlParameter[] {
                new SqlParameter("@Ide", o.Ide),
                new SqlParameter("@Nome", o.Nome),
                new SqlParameter("@Custo", o.Custo),
                new SqlParameter("@DataAlteracao", o.DataAlteracao)
            };
            return p;
        }
        public static void set(TabelaPreco o)
        {
            using (SqlConnection con = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"INSERT INTO TabelaPreco
                        (Ide, Nome, Custo, Data_Alteracao)
                        VALUES (@Ide, @Nome, @Custo, @DataAlteracao)", con);
                    cmd.Parameters.AddRange(getParameters(o));
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
                catch
                {
                    throw;
                }
                finally
                {
                    con.Close();
                }
            }
        }
        /// <summary>
        /// Matches on Ide only. An Ide with no row updates nothing, and the method still returns
        /// normally because the affected-row count is not read.
        /// </summary>
        public static void up(TabelaPreco o)
        {
            using (SqlConnection con = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"UPDATE TabelaPreco SET Nome = @Nome, 
                        Custo = @Custo, Data_Alteracao = @DataAlteracao 
                        WHERE (Ide = @Ide)", con);
                    cmd.Parameters.AddRange(getParameters(o));
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
                catch
                {
                    throw;
                }
                finally
                {
                    con.Close();
                }
            }
        }
        /// <summary>
        /// Reads positions 0 to 3 in the SELECT order Ide, Nome, Custo, Data_Alteracao. There are
        /// no NULL checks, so a NULL in any of these columns makes the typed getter throw, and
        /// Custo must be a bit column for GetBoolean.
        /// </summary>
        private static TabelaPreco fill(SqlDataReader dr)
        {
            TabelaPreco o = new TabelaPreco();
            o.Ide = dr.GetGuid(0);
            o.Nome = dr.GetString(1);
            o.Custo = dr.GetBoolean(2);
            o.DataAlteracao = dr.GetDateTime(3);
            return o;
        }
        /// <summary>
        /// Returns the first row with that exact name; if none matches, it returns a new, empty
        /// TabelaPreco rather than null.
        /// </summary>
        public static TabelaPreco get(string nome)
        {
            TabelaPreco o = new TabelaPreco();
            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"SELECT Ide, Nome, Custo, 
                        Data_Alteracao FROM TabelaPreco 
                        WHERE Nome = @Nome", con);
                    cmd.Parameters.AddWithValue("@Nome", nome);
                    con.Open();
                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        o = fill(dr);
                        // The break stops at the first row, so duplicate names yield whichever row
                        // the server returns first.
                        break;
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    if (dr != null) dr.Close();
                    con.Close();
                }
            }
            return o;
        }
        public static List<TabelaPreco> listCustos()
        {
            List<TabelaPreco> l = new List<TabelaPreco>();
            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"SELECT Ide, Nome, Custo, 
                        Data_Alteracao FROM TabelaPreco WHERE Custo = @Custo", con);
                    cmd.Parameters.AddWithValue("@Custo", true);
                    con.Open();
                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        l.Add(fill(dr));
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Same cleanup as in get: closing the reader closes the connection, and
                    // con.Close covers a failure before the reader existed.
                    if (dr != null) dr.Close();
                    con.Close();
                }
            }
            return l;
        }
    }
}
