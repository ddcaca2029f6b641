/*
 * Holds two data layers for the Bancos table. BancoDAL takes all its behaviour from the generic
 * repository. oldBancoDAL is a set of static methods that each open their own SqlConnection, run
 * one parameterized command and close it again. The static reads map rows by column position, so
 * the table's first three columns must be Codigo, Nome and Data_Alteracao, in that order. Code
 * 9999 is set apart by the delete-all and last-code queries, and del alone runs inside a caller's
 * transaction.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using DALCore.Interfaces;
using DALCore.Databases;
using Entity;
using DAL.DataRecords;

namespace DAL
{
    public class BancoDAL: DbRepository<Banco, BancoDR>
    {
    }

    // ---------------------------------------------------------------------------- //
    // ---------------------------- O L D   D A L --------------------------------- //
    // ---------------------------------------------------------------------------- //

    public class oldBancoDAL
    {
        /// <summary>
        /// Builds the three named parameters shared by set and up. Both commands bind exactly these
        /// names, so a new column needs its parameter added here as well.
        /// </summary>
        private static SqlParameter[] getParameters(Banco o)
        {
            SqlParameter[] param = {
                new SqlParameter("@Codigo", o.Codigo),
                new SqlParameter("@Nome", o.Nome),
                new SqlParameter("@Data_Alteracao", o.Data_Alteracao)
            };

            return param;
        }

        /// <summary>
        /// Inserts without a column list, so the three values fill the table's first three columns
        /// in order.
        /// </summary>
        public static void set(Banco o)
        {
            using (var myConnection = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    var cmd = new SqlCommand(@"INSERT INTO Bancos 
                        VALUES (@Codigo, @Nome, @Data_Alteracao)", myConnection);

                    cmd.Parameters.AddRange(getParameters(o));

                    myConnection.Open();
                    cmd.ExecuteNonQuery();
                }
                catch { throw; }
                finally
                {
                    myConnection.Close();
                }
            }
        }

        /// <summary>
        /// Updates Nome and Data_Alteracao of the row whose Codigo matches. When no row matches,
        /// nothing changes and no error is raised.
        /// </summary>
        public static void up(Banco o)
        {
            using (var myConnection = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    var cmd = new SqlCommand(@"UPDATE Bancos SET Nome = @Nome, 
                        Data_Alteracao = @Data_Alteracao 
                        WHERE (Codigo = @Codigo)", myConnection);

                    cmd.Parameters.AddRange(getParameters(o));

                    myConnection.Open();
                    cmd.ExecuteNonQuery();
                }
                catch { throw; }
                finally
                {
                    myConnection.Close();
                }
            }
        }

        /// <summary>
        /// Runs on the given transaction's connection and neither opens nor closes it. The caller
        /// must supply an open transaction and decides whether to commit or roll back. A null tran
        /// throws before the delete runs.
        /// </summary>
        public static void del(long codigo, SqlTransaction tran)
        {
            try
            {
                var cmd = new SqlCommand("DELETE FROM Bancos WHERE (Codigo = @Codigo)",
                                         tran.Connection, tran);

                cmd.Parameters.AddWithValue("@Codigo", codigo);
                cmd.ExecuteNonQuery();
            }
            catch { throw; }
        }

        /// <summary>
        /// Removes every row except the one with Codigo 9999. If only that row exists, nothing is
        /// deleted.
        /// </summary>
        public static void delAll()
        {
            using (var myConnection = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    var cmd = new SqlCommand("DELETE FROM Bancos WHERE (Codigo <> @Codigo)",
                                             myConnection);
                    cmd.Parameters.AddWithValue("@Codigo", 9999);

                    myConnection.Open();
                    cmd.ExecuteNonQuery();
                }
                catch { throw; }
                finally
                {
                    myConnection.Close();
                }
            }
        }

        /// <summary>
        /// Returns true when no bank has this code, so true means the code is free. For example,
        /// with codes 1 and 2 stored, val(3) gives true and val(2) gives false.
        /// </summary>
        public static Boolean val(int codigo)
        {
            bool ret = false;

            using (var myConnection = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    var cmd = new SqlCommand(@"SELECT COUNT(Codigo) AS Expr1 
                                               FROM Bancos 
                                               WHERE (Codigo = @Codigo)", myConnection);
                    cmd.Parameters.AddWithValue("@Codigo", codigo);

                    myConnection.Open();
                    short res = short.Parse(cmd.ExecuteScalar().ToString());

                    if (res == 0)
                        ret = true;
                    else
                        ret = false;
                }
                catch { throw; }
                finally
                {
                    myConnection.Close();
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the largest code below 9999, or 0 when there is none. With codes 1, 5 and 9999
        /// stored the result is 5, so 9999 never counts as the last code.
        /// </summary>
        public static int getLast()
        {
            int valor = 0;
            using (var myConnection = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    var cmd = new SqlCommand(@"SELECT IsNull(Max(Codigo), 0) FROM Bancos 
                                               WHERE Codigo < 9999", myConnection);

                    myConnection.Open();
                    valor = int.Parse(cmd.ExecuteScalar().ToString());
                }
                catch { throw; }
                finally
                {
                    myConnection.Close();
                }
            }
            return valor;
        }

        /// <summary>
        /// Reads by position, not by name: ordinal 0 as int, 1 as string and 2 as date, matching
        /// SELECT * on Bancos. A NULL Nome or Data_Alteracao throws, because these typed getters do
        /// not accept DBNull.
        /// </summary>
        private static Banco fill(SqlDataReader dr)
        {
            Banco o = new Banco();
            o.Codigo = dr.GetInt32(0);
            o.Nome = dr.GetString(1);
            o.Data_Alteracao = dr.GetDateTime(2);

            return o;
        }

        /// <summary>
        /// Returns an empty Banco rather than null when the code is not found. Only the first row
        /// is mapped. CloseConnection makes closing the reader close the connection as well.
        /// </summary>
        public static Banco get(int codigo)
        {
            Banco o = new Banco();
            SqlDataReader dr = null;

            using (var myConnection = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    var cmd = new SqlCommand("SELECT * FROM Bancos WHERE Codigo = @Codigo", 
                                             myConnection);
                    cmd.Parameters.AddWithValue("@Codigo", codigo);

                    myConnection.Open();
                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        o = fill(dr);
                        break;
                    }
                }
                catch { throw; }
                finally
                {
                    if (dr != null)
                        dr.Close();
                    myConnection.Close();
                }
            }
            return o;
        }

        /// <summary>
        /// nome is used unchanged as the LIKE pattern, so the caller must add wildcards, for
        /// example "%BRA%". Without them, only exact names match.
        /// </summary>
        public static List<Banco> list(string nome)
        {
            var list = new List<Banco>();
            SqlDataReader dr = null;

            using (var myConnection = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    var cmd = new SqlCommand(@"SELECT * FROM Bancos 
                                               WHERE (Nome LIKE @Nome) 
                                               ORDER BY Nome;", myConnection);
                    cmd.Parameters.AddWithValue("@Nome", nome);

                    myConnection.Open();
                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        list.Add(fill(dr));
                    }
                }
                catch { throw; }
                finally
                {
                    myConnection.Close();
                }
            }
            return list;
        }

        /// <summary>
        /// Returns every bank, code 9999 included, ordered by Nome.
        /// </summary>
        public static List<Banco> listAll()
        {
            var list = new List<Banco>();
            SqlDataReader dr = null;

            using (var myConnection = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    var cmd = new SqlCommand("SELECT * FROM Bancos ORDER BY Nome;", myConnection);

                    myConnection.Open();
                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        list.Add(fill(dr));
                    }
                }
                catch { throw; }
                finally
                {
                    myConnection.Close();
                }
            }
            return list;
        }

        /// <summary>
        /// Finds the nearest code below the given one, or 0 when none exists. With codes 1, 3 and 7
        /// stored, getLastCodigo(3) is 1 and getLastCodigo(1) is 0.
        /// </summary>
        public static int getLastCodigo(int codigo)
        {
            int valor = 0;
            using (var myConnection = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    var cmd = new SqlCommand(@"SELECT ISNULL(MAX(Codigo), 0) 
                                               FROM Bancos 
                                               WHERE (Codigo < @Codigo)", myConnection);
                    cmd.Parameters.AddWithValue("@Codigo", codigo);

                    myConnection.Open();
                    valor = int.Parse(cmd.ExecuteScalar().ToString());
                }
                catch { throw; }
                finally
                {
                    myConnection.Close();
                }
            }
            return valor;
        }

        /// <summary>
        /// Finds the nearest code above the given one, or 0 at the end. With codes 1, 3 and 7
        /// stored, getNextCodigo(3) is 7 and getNextCodigo(7) is 0.
        /// </summary>
        public static int getNextCodigo(int codigo)
        {
            int valor = 0;
            using (var myConnection = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    var cmd = new SqlCommand(@"SELECT ISNULL(MIN(Codigo), 0) 
                                               FROM Bancos 
                                               WHERE (Codigo > @Codigo)", myConnection);
                    cmd.Parameters.AddWithValue("@Codigo", codigo);

                    myConnection.Open();
                    valor = int.Parse(cmd.ExecuteScalar().ToString());
                }
                catch { throw; }
                finally
                {
                    myConnection.Close();
                }
            }
            return valor;
        }

        /// <summary>
        /// Reports whether any Movimento_Financeiro row of the given filial uses this bank with a
        /// cheque number set. COUNT always returns exactly one row, so the single unchecked Read
        /// always lands on it. The finally block closes the reader after either return.
        /// </summary>
        public static Boolean bancoSendoUsado(int filial, int bancoID)
        {
            SqlDataReader dr = null;
            using (var myConnection = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    var cmd = new SqlCommand(@"SELECT COUNT(Banco__Codigo) FROM Movimento_Financeiro WHERE (Filial = @Filial) AND 
                       (Banco__Codigo = @Banco) AND Cheque_Numero IS NOT NULL", myConnection);
                    cmd.Parameters.AddWithValue("@Filial", filial);
                    cmd.Parameters.AddWithValue("@Banco", bancoID);

                    myConnection.Open();
                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    dr.Read();

                    if (dr.GetInt32(0) > 0)
                        return true;

                    return false;
                }
                catch { throw; }
                finally
                {
                    if (dr != null)
                        dr.Close();
                    myConnection.Close();
                }
            }
        }
    }
}
