/*
 * Stores and reads settings in the Configuracao table, where each row is addressed by Filial, Tela
 * and Config and carries a text Valor. Callers can insert or update a setting, upsert the
 * AutoUpdate flag, test whether a key has a value, read a single value, or list all settings for
 * one Filial and Tela. Each method opens its own connection and rethrows errors unchanged. val
 * returns true when the key has no valued row, which lets a caller choose between set and up.
 */
using Entity;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    public class Configuracao_UADAL
    {
        /// <summary>
        /// Plain insert with no existence check; val answers that question beforehand.
        /// </summary>
        public static void set(Configuracao o)
        {
            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cm = new SqlCommand(@"INSERT INTO Configuracao (Filial, Tela, Config, Valor) 
                        VALUES (@Filial, @Tela, @Config, @Valor)", cn);
                    cm.Parameters.AddWithValue("@Filial", o.Filial);
                    cm.Parameters.AddWithValue("@Tela", o.Tela);
                    cm.Parameters.AddWithValue("@Config", o.Config);
                    cm.Parameters.AddWithValue("@Valor", o.Valor);
                    cn.Open();
                    cm.ExecuteNonQuery();
                }
                catch
                {
                    throw;
                }
                finally
                {
                    cn.Close();

                }
            }
        }

        public static void setAutoUpdate(bool value)
        {
            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {

                    // The MERGE matches on the fixed key Filial 0, Tela 'GERAL', Config
                    // 'AutoUpdate' taken from the literal source row. The @Filial, @Tela and
                    // @Config parameters feed only the INSERT branch, so they must carry the same
                    // three values.
                    string sql = @"MERGE Configuracao AS tgt
                                   USING (SELECT 0 AS Filial, 'AutoUpdate' AS Config, 'GERAL' AS Tela) AS src
                                   ON tgt.Filial = src.filial AND tgt.Config = src.Config AND tgt.Tela = src.Tela   
                                   WHEN MATCHED THEN UPDATE SET tgt.Valor = @Valor 
                                   WHEN NOT MATCHED THEN INSERT (Filial, Tela, Config, Valor) VALUES (@Filial, @Tela, @Config, @Valor);";

                    SqlCommand cm = new SqlCommand(sql, cn);
                    cm.Parameters.AddWithValue("@Filial", "0");
                    cm.Parameters.AddWithValue("@Tela", "GERAL");
                    cm.Parameters.AddWithValue("@Config", "AutoUpdate");
                    // bool.ToString gives "True" or "False", and that text is what Valor stores.
                    cm.Parameters.AddWithValue("@Valor", value.ToString());

                    cn.Open();
                    cm.ExecuteNonQuery();
                }
                catch
                {
                    throw;
                }
                finally
                {
                    cn.Close();

                }
            }
        }

        /// <summary>
        /// Updates Valor for one exact Filial, Tela and Config key. A key with no row changes
        /// nothing and raises no error.
        /// </summary>
        public static void up(Configuracao o)
        {
            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cm = new SqlCommand(@"UPDATE Configuracao SET Valor = @Valor 
                        WHERE (Filial = @Filial) AND (Config = @Config) AND (Tela = @Tela)", cn);
                    cm.Parameters.AddWithValue("@Valor", o.Valor);
                    cm.Parameters.AddWithValue("@Config", o.Config);
                    cm.Parameters.AddWithValue("@Tela", o.Tela);
                    cm.Parameters.AddWithValue("@Filial", o.Filial);
                    cn.Open();
                    cm.ExecuteNonQuery();
                }
                catch
                {
                    throw;
                }
                finally
                {
                    cn.Close();

                }
            }
        }

        public static bool val(Entity.Configuracao obj)
        {
            bool retono = false;
            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    // COUNT(Valor) skips NULLs, so a row that exists but has a NULL Valor also
                    // counts as zero.
                    SqlCommand cm = new SqlCommand(@"SELECT COUNT(Valor) AS Expr1 FROM Configuracao 
                        WHERE (Filial = @Filial) AND (Tela = @Tela) AND (Config = @Config)", cn);
                    cm.Parameters.AddWithValue("@Filial", obj.Filial);
                    cm.Parameters.AddWithValue("@Tela", obj.Tela);
                    cm.Parameters.AddWithValue("@Config", obj.Config);

                    cn.Open();
                    // The count comes back as an int and is parsed through its text into a short,
                    // so a count above 32767 would throw OverflowException.
                    short retorno = short.Parse(cm.ExecuteScalar().ToString());

                    // The result is inverted: a count of 0 gives true and a count of 1 or more
                    // gives false.
                    if (retorno == 0) retono = true;
                    else retono = false;
                }
                catch
                {
                    throw;
                }
                finally
                {
                    cn.Close();

                }
            }
            return retono;
        }

        /// <summary>
        /// Filters on Filial and Config only, not on Tela. When the same Config exists under
        /// several Tela values, the value comes from whichever row the server returns first.
        /// </summary>
        public static string get(int filial, string config)
        {
            string aux = "";
            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cm = new SqlCommand(@"SELECT Valor 
                        FROM Configuracao WHERE (Filial = @Filial) AND (Config = @Config)", cn);
                    cm.Parameters.AddWithValue("@Filial", filial);
                    cm.Parameters.AddWithValue("@Config", config);
                    cn.Open();
                    object obj = cm.ExecuteScalar();
                    // A missing row leaves obj null and the method returns "". A NULL Valor comes
                    // back as DBNull, whose ToString is also "".
                    if (obj != null) aux = obj.ToString();
                }
                catch
                {
                    throw;
                }
                finally
                {
                    cn.Close();

                }
            }
            return aux;
        }

        /// <summary>
        /// Same lookup as get, narrowed by Tela, with the same empty-string result when there is no
        /// row or a NULL value.
        /// </summary>
        public static string getValor(int filial, string config, string tela)
        {
            string aux = "";
            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cm = new SqlCommand(@"SELECT Valor 
                        FROM Configuracao WHERE (Filial = @Filial) AND (Config = @Config) AND (Tela = @Tela)", cn);
                    cm.Parameters.AddWithValue("@Filial", filial);
                    cm.Parameters.AddWithValue("@Config", config);
                    cm.Parameters.AddWithValue("@Tela", tela);

                    cn.Open();
                    object obj = cm.ExecuteScalar();
                    if (obj != null) aux = obj.ToString();
                }
                catch
                {
                    throw;
                }
                finally
                {
                    cn.Close();

                }
            }
            return aux;
        }

        /// <summary>
        /// Positions 0 to 3 follow the explicit column list in listByTela. Filial must be an int
        /// column, and a NULL Tela, Config or Valor makes GetString throw.
        /// </summary>
        private static Configuracao fill(SqlDataReader dr)
        {
            Configuracao aux = new Configuracao();
            aux.Filial = dr.GetInt32(0);
            aux.Tela = dr.GetString(1);
            aux.Config = dr.GetString(2);
            aux.Valor = dr.GetString(3);

            return aux;
        }

        public static List<Configuracao> listByTela(int filial, string tela)
        {
            List<Configuracao> list = new List<Configuracao>();
            SqlDataReader dr = null;
            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cm = new SqlCommand(@"SELECT Filial, Tela, Config, Valor 
                        FROM Configuracao WHERE (Filial = @Filial) AND (Tela = @Tela)", cn);
                    cm.Parameters.AddWithValue("@Filial", filial);
                    cm.Parameters.AddWithValue("@Tela", tela);

                    cn.Open();
                    // Unlike the single-row lookups in these classes, dr is not closed in finally;
                    // cn.Close there ends the connection it reads from.
                    dr = cm.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                    // Adds one Configuracao per row, so an unknown Filial or Tela gives an empty
                    // list.
                    while (dr.Read())
                    {
                        list.Add(fill(dr));
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {                    
                    cn.Close();
                }
            }
            return list;
        }
    }
}
