/*
 * Static ADO.NET access to the Unidades table. Every method but del opens its own connection from
 * ConnectionDAL.getCon(); del instead joins the caller's open transaction. set and up share
 * getParameters, and every read uses SELECT * with the positional fill, so the table's column
 * order must match what fill reads. Single-row reads keep the first row or return an empty
 * Unidades, list filters by a LIKE pattern, and listAll takes every row.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace DAL
{
    public class old_UnidadeDAL
    {
        private static SqlParameter[] getParameters(Unidades o)
        {
            SqlParameter[] p = new SqlParameter[] {
                new SqlParameter("@Ide", o.Ide),
                new SqlParameter("@Descricao", o.Descricao),
                new SqlParameter("@Unidade", o.Unidade),
                new SqlParameter("@QtdeFracionada", o.QtdeFracionada)
            };
            return p;
        }
        public static void set(Unidades o)
        {
            using (SqlConnection con = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    // The columns are named, as the table has gained Data_Alteracao, which keeps
                    // its default here.
                    SqlCommand cmd = new SqlCommand(@"INSERT INTO Unidades (Ide, Unidade, Descricao, QtdeFracionada) 
                        VALUES (@Ide, @Unidade, @Descricao, @QtdeFracionada)", con);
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
        /// Rewrites every mapped column for the row with this Ide; if no such row exists, nothing
        /// changes and no error is raised.
        /// </summary>
        public static void up(Unidades o)
        {
            using (SqlConnection con = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"UPDATE Unidades SET Descricao = @Descricao, Unidade = @Unidade, 
                        QtdeFracionada = @QtdeFracionada 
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
        /// Runs on tran.Connection inside tran, so it neither opens nor closes a connection, and
        /// the caller commits or rolls back. A null tran makes tran.Connection throw a
        /// NullReferenceException. Exceptions reach the caller unchanged.
        /// </summary>
        public static void del(Guid ide, SqlTransaction tran)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("DELETE FROM Unidades WHERE (Ide = @Ide)", tran.Connection, tran);
                // AddWithValue infers the SQL type from the Guid value.
                cmd.Parameters.AddWithValue("@Ide", ide);
                cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Reads by position after SELECT *, in the table's column order: Ide, Unidade, Descricao,
        /// QtdeFracionada.
        /// </summary>
        private static Unidades fill(SqlDataReader dr)
        {
            // No column is null-checked, so a NULL Unidade or Descricao makes GetString throw, and
            // QtdeFracionada must be a bit column for GetBoolean.
            Unidades o = new Unidades();
            o.Ide = dr.GetGuid(0);
            o.Descricao = dr.GetString(2);
            o.Unidade = dr.GetString(1);
            o.QtdeFracionada = dr.GetBoolean(3);
            return o;
        }
        /// <summary>
        /// Exact match on Unidade. Only the first row is kept, and with no match a new, empty
        /// Unidades is returned rather than null.
        /// </summary>
        public static Unidades getByUnidade(string unidade)
        {
            Unidades o = new Unidades();
            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"SELECT * FROM Unidades WHERE Unidade = @Unidade", con);
                    // AddWithValue infers the type from the string and sends it as NVarChar.
                    cmd.Parameters.AddWithValue("@Unidade", unidade);
                    con.Open();
                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        o = fill(dr);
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
        /// <summary>
        /// Same single-row read as getByUnidade, keyed on Ide.
        /// </summary>
        public static Unidades get(Guid ide)
        {
            Unidades o = new Unidades();
            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"SELECT * FROM Unidades WHERE Ide = @Ide", con);
                    cmd.Parameters.AddWithValue("@Ide", ide);
                    con.Open();
                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        o = fill(dr);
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
        /// <summary>
        /// The argument is used as the LIKE pattern exactly as given, so wildcards must come from
        /// the caller: 'K%' matches every unit starting with K, while 'K' with no wildcard matches
        /// only K itself. Results are sorted by Unidade.
        /// </summary>
        public static List<Unidades> list(string unidade)
        {
            List<Unidades> l = new List<Unidades>();
            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"SELECT * FROM Unidades 
                        WHERE (Unidade LIKE @Unidade) 
                        ORDER BY Unidade;", con);
                    cmd.Parameters.AddWithValue("@Unidade", unidade);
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
                    con.Close();
                }
            }
            return l;
        }
        /// <summary>
        /// There is no WHERE and no ORDER BY, so every row comes back in whatever order the server
        /// chooses.
        /// </summary>
        public static List<Unidades> listAll()
        {
            List<Unidades> l = new List<Unidades>();
            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"SELECT * FROM Unidades;", con);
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
                    con.Close();
                }
            }
            return l;
        }
    }
}
