/*
 * Reads the category tables and the classification table of the source database. Each call returns
 * either a row count or one page of rows turned into entity objects. Both methods open their own
 * connection from ConnectionFacilDAL.getCon and close it before returning, so nothing is shared
 * between calls. The generic listAll only casts the result of the non-generic one. That method
 * chooses the element type from the table name and fills each row either from the columns named by
 * cod and desc or, for the classification table, from four fixed code columns.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using System.Collections;
using Entity;

namespace Conversor.FacilDAL
{
    class ClassMercFacilDAL
    {
        /// <summary>
        /// Returns the number of rows in the named table. Backticks in the name are doubled so they
        /// stay part of the quoted identifier instead of closing it. The scalar is turned into
        /// Int32 through its text, and a null result gives 0.
        /// </summary>
        public static Int32 count(String tabela)
        {
            Int32 count = 0;
            String query = "SELECT COUNT(*) FROM `" + tabela.Replace("`", "``") + "`";
            using (var conn = new MySqlConnection(ConnectionFacilDAL.getCon()))
            {
                try
                {
                    var command = new MySqlCommand(query, conn);
                    conn.Open();
                    Object valor = command.ExecuteScalar();
                    if (valor != null) count = Int32.Parse(valor.ToString()); else count = 0;
                }
                catch
                {
                    throw;
                }
                finally
                {
                    conn.Close();
                }
            }
            return count;
        }

        /// <summary>
        /// The list of listAll as the type that the table gives (Classe for categoria1, ...).
        /// </summary>
        public static List<T> listAll<T>(Int32 initialrow, Int32 finalrow, String tabela, String cod, String desc)
        {
            // The cast succeeds only when T is exactly the element type the switch picks for
            // tabela, for example Grupo for categoria3. Any other T throws InvalidCastException,
            // and an unknown table name gives null.
            return (List<T>)listAll(initialrow, finalrow, tabela, cod, desc);
        }

        /// <summary>
        /// Builds a list whose element type depends on tabela and fills it with one page of rows
        /// ordered by the cod column. A table name outside the five cases leaves the list null, and
        /// since no row then reaches an Add, null is returned.
        /// </summary>
        public static IList listAll(Int32 initialrow, Int32 finalrow, String tabela, String cod, String desc)
        {
            IList produtos = null;
            switch(tabela)
            {
                case "categoria1":
                    produtos = new List<Classe>();
                    break;
                case "categoria2":
                    produtos = new List<Subclasse>();
                    break;
                case "categoria3":
                    produtos = new List<Grupo>();
                    break;
                case "categoria4":
                    produtos = new List<Familia>();
                    break;
                case "classificacao_mercadologica":
                    produtos = new List<Classificacao_Mercadologica>();
                    break;
            }            
            MySqlDataReader reader = null;
            // MySQL reads LIMIT a, b as skip a rows and return at most b, so finalrow works as a
            // page size: 0 and 500 return the first 500 rows, and 500 and 500 the next 500. Only
            // the table and column names go into the text; the two bounds are passed as
            // parameters.
            String query = "SELECT * " +
                           "FROM " +
                           "`" + tabela.Replace("`", "``") + "` " +
                           "ORDER BY `" + cod.Replace("`", "``") + "` " +
                           "LIMIT @InitialRow, @EndRow";
            using (var conn = new MySqlConnection(ConnectionFacilDAL.getCon()))
            {
                try
                {
                    var command = new MySqlCommand(query, conn);
                    command.Parameters.AddWithValue("@InitialRow", initialrow);
                    command.Parameters.AddWithValue("@EndRow", finalrow);
                    // Allows the query up to 600 seconds, since CommandTimeout counts in seconds.
                    command.CommandTimeout = 600;
                    conn.Open();
                    reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // Repeats the earlier switch so each row is built as the list's element
                        // type. A null code column reads as empty text, which Int32.Parse rejects,
                        // and the rethrown exception ends the whole page.
                        switch (tabela)
                        {
                            case "categoria1":
                                produtos.Add(new Classe()
                                {
                                    Codigo = Int32.Parse(reader[cod].ToString()),
                                    Nome = reader[desc].ToString()
                                });
                                break;
                            case "categoria2":
                                produtos.Add(new Subclasse()
                                {
                                    Codigo = Int32.Parse(reader[cod].ToString()),
                                    Nome = reader[desc].ToString()
                                });
                                break;
                            case "categoria3":
                                produtos.Add(new Grupo()
                                {
                                    Codigo = Int32.Parse(reader[cod].ToString()),
                                    Nome = reader[desc].ToString()
                                });
                               break;
                            case "categoria4":
                                produtos.Add(new Familia()
                                {
                                    Codigo = Int32.Parse(reader[cod].ToString()),
                                    Nome = reader[desc].ToString()
                                });
                                break;
                            // A classification row holds only the four category codes. The cod and
                            // desc arguments are not read for this table; cod only orders it.
                            case "classificacao_mercadologica":
                                produtos.Add(new Classificacao_Mercadologica()
                                {                                
                                    Classe = new Classe() { Codigo = Int32.Parse(reader["Cod_Categ1"].ToString())},
                                    Subclasse = new Subclasse() { Codigo = Int32.Parse(reader["Cod_Categ2"].ToString())},
                                    Grupo = new Grupo() { Codigo = Int32.Parse(reader["Cod_Categ3"].ToString())},
                                    Familia = new Familia() { Codigo = Int32.Parse(reader["Cod_Categ4"].ToString())}
                                });
                                break;
                        }
                    }
                }
                catch(Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    conn.Close();
                }
            }
            return produtos;
        }
    }
}
