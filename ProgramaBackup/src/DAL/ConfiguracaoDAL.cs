/*
 * Reads and writes rows of the Configuracao table. Each row is identified by Filial, Tela and
 * Config and holds one text Valor. Every method opens its own connection from Connection.getCon
 * and passes values as parameters. BackupConfigBLL calls val and then set or up to upsert a row,
 * and getValor to read one.
 */
using System;
using System.Data.SqlClient;
using ProgramaBackup.Entity;

namespace ProgramaBackup.DAL
{
    public class ConfiguracaoDAL
    {
        /// <summary>
        /// verifica se existe a configuração
        /// </summary>
        public static Boolean val(Configuracao obj)
        {
            // Despite its name, this returns true when no row matches, meaning the setting must be
            // inserted. COUNT(Valor) does not count rows whose Valor is NULL.
            bool retorno = false;
            using (SqlConnection con = new SqlConnection(Connection.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"SELECT COUNT(Valor) AS Expr1 FROM Configuracao 
                        WHERE (Filial = @Filial) AND (Tela = @Tela) AND (Config = @Config)", con);

                    cmd.Parameters.AddWithValue("@Filial", obj.Filial);
                    cmd.Parameters.AddWithValue("@Tela", obj.Tela);
                    cmd.Parameters.AddWithValue("@Config", obj.Config);

                    con.Open();

                    // The count is parsed through its text into Int16, which throws above 32767
                    // matching rows.
                    Int16 val_select = Int16.Parse(cmd.ExecuteScalar().ToString());

                    if (val_select == 0) retorno = true;
                    else retorno = false;

                }
                catch
                {
                    // The exception is rethrown unchanged with its stack trace, and the connection
                    // is closed either way.
                    throw;
                }
                finally
                {
                    con.Close();
                }

            }

            return retorno;
        }

        /// <summary>
        /// inserir uma configuração no banco
        /// </summary>
        public static void set(Configuracao o)
        {
            // Inserts without checking for an existing row; val must be called first to keep the
            // three-part key unique.
            using (SqlConnection con = new SqlConnection(Connection.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"INSERT INTO Configuracao (Filial, Tela, Config, Valor) 
                        VALUES (@Filial, @Tela, @Config, @Valor)", con);

                    cmd.Parameters.AddWithValue("@Filial", o.Filial);
                    cmd.Parameters.AddWithValue("@Tela", o.Tela);
                    cmd.Parameters.AddWithValue("@Config", o.Config);
                    cmd.Parameters.AddWithValue("@Valor", o.Valor);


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
        /// atualizar uma configuração no banco
        /// </summary>
        public static void up(Configuracao o)
        {
            using (SqlConnection con = new SqlConnection(Connection.getCon()))
            {
                try
                {
                    // Only Valor changes; Data_Alteracao and Status are never written by this
                    // class.
                    SqlCommand cmd = new SqlCommand(@"UPDATE Configuracao SET Valor = @Valor 
                        WHERE (Filial = @Filial) AND (Config = @Config) AND (Tela = @Tela)", con);

                    cmd.Parameters.AddWithValue("@Valor", o.Valor);
                    cmd.Parameters.AddWithValue("@Config", o.Config);
                    cmd.Parameters.AddWithValue("@Tela", o.Tela);
                    cmd.Parameters.AddWithValue("@Filial", o.Filial);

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
        /// Returns an empty string when no row matches (ExecuteScalar gives null) or when Valor is
        /// NULL (DBNull converts to an empty string). If several rows match, one of their values is
        /// returned.
        /// </summary>
        public static String getValor(Int32 filial, String config, String tela)
        {
            String valueReturn = "";

            using (SqlConnection con = new SqlConnection(Connection.getCon()))
            {

                try
                {
                    SqlCommand cmd = new SqlCommand(@"SELECT Valor 
                        FROM Configuracao WHERE (Filial = @Filial) AND (Config = @Config) AND (Tela = @Tela)", con);

                    cmd.Parameters.AddWithValue("@Filial", filial);
                    cmd.Parameters.AddWithValue("@Config", config);
                    cmd.Parameters.AddWithValue("@Tela", tela);

                    con.Open();

                    Object retorno = cmd.ExecuteScalar();
                    if (retorno != null)
                        valueReturn = retorno.ToString();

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

            return valueReturn;
        }


    }
}
