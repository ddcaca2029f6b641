/*
 * Reads the tax situation table of the source database, either as a row count or as one page of
 * ClasseImposto objects ordered by their key. Each call opens and closes its own connection from
 * ConnectionFacilDAL.getCon. For every row, Codigo comes from the key column. Nome is chosen by
 * matching the text of the stbCST_ICMS column against a fixed set of codes, each tied to a
 * Portuguese label.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using MySql.Data.MySqlClient;
using Entity;

namespace Conversor.FacilDAL
{
    class ClassesImpostoFacilDAL
    {

        /// <summary>
        /// Counts every row of situacao_tributaria. The scalar is turned into Int32 through its
        /// text, and a null result gives 0.
        /// </summary>
        internal static Int32 count()
        {
            Int32 count = 0;
            String query = "SELECT COUNT(*) FROM situacao_tributaria";
            using (var conn = new MySqlConnection(ConnectionFacilDAL.getCon()))
            {
                try
                {
                    var command = new MySqlCommand(query, conn);
                    conn.Open();
                    Object valor = command.ExecuteScalar();
                    if(valor != null) count = Int32.Parse(valor.ToString()); else count = 0;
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
        /// Returns one page of tax classes. As with MySQL LIMIT a, b, initialrow is the number of
        /// rows skipped and finalrow the most rows returned: 100 and 50 give rows 101 to 150 of the
        /// ordered table.
        /// </summary>
        internal static List<ClasseImposto> listAll(Int32 initialrow, Int32 finalrow)
        {
            List<ClasseImposto> classImposto = new List<ClasseImposto>();
            MySqlDataReader reader = null;
            // Rows are ordered by their key, so the row order stays the same between pages.
            String query = "SELECT * " +
                           "FROM " +
                           "`situacao_tributaria` " +
                           "ORDER BY `Cod_Situacao_Tributaria` " +
                           "LIMIT @InitialRow, @EndRow";
            using (var conn = new MySqlConnection(ConnectionFacilDAL.getCon()))
            {
                try
                {
                    var command = new MySqlCommand(query, conn);
                    command.Parameters.AddWithValue("@InitialRow", initialrow);
                    command.Parameters.AddWithValue("@EndRow", finalrow);
                    conn.Open();
                    reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // A new object is made for each row, so list entries are separate. Every
                        // row read is added, whatever its code column holds.
                        ClasseImposto c = new ClasseImposto();
                        // A null key reads as empty text and makes Int32.Parse throw, which ends
                        // the page through the rethrow below.
                        c.Codigo = Int32.Parse(reader["Cod_Situacao_Tributaria"].ToString());

                        // Matching is on exact text: "10" gets "Tributada por ST". A value not
                        // written exactly as one of the cases, including a null column read as
                        // empty, matches nothing and leaves Nome unassigned.
                        switch (reader["stbCST_ICMS"].ToString())
                        {
                            case "0":
                                c.Nome = "Tributada integralmente";
                                break;
                            case "10":
                                c.Nome = "Tributada por ST";
                                break;
                            case "20":
                                c.Nome = "Com redução de base de cálculo";
                                break;
                            case "30":
                                c.Nome = "Isenta/não tributada com ST";
                                break;
                            case "40":
                                c.Nome = "Isenta";
                                break;
                            case "41":
                                c.Nome = "Não tributada";
                                break;
                            case "50":
                                c.Nome = "Suspenção";
                                break;
                            case "51":
                                c.Nome = "Diferimento";
                                break;
                            case "60":
                                c.Nome = "ICMS já cobrado por ST";
                                break;
                            case "70":
                                c.Nome = "Redução de base e ST";
                                break;
                            case "90":
                                c.Nome = "Outras";
                                break;
                            // Several labels are given to more than one code, both here and
                            // against the two-digit codes (60 and 500 share one), so Nome cannot
                            // be mapped back to a single code.
                            case "100":
                                c.Nome = "Tributada pelo SN c/ crédito";
                                break;
                            case "101":
                                c.Nome = "Tributada pelo SN c/ crédito";
                                break;
                            case "102":
                                c.Nome = "Tributada pelo SN s/ crédito";
                                break;
                            case "103":
                                c.Nome = "Isenção do ICMS no SN";
                                break;
                            case "201":
                                c.Nome = "Tributada pelo SN c/ crédito";
                                break;
                            case "202":
                                c.Nome = "Tributada pelo SN s/ crédito";
                                break;
                            case "203":
                                c.Nome = "Isenção do ICMS no SN";
                                break;
                            case "300":
                                c.Nome = "Imune";
                                break;
                            case "400":
                                c.Nome = "Não tributada pelo SN";
                                break;
                            case "500":
                                c.Nome = "ICMS já cobrado por ST";
                                break;
                            case "900":
                                c.Nome = "Outros";
                                break;
                        }  
                        classImposto.Add(c);                      
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // The reader is closed before its connection. It is still null here when
                    // opening or executing failed, which the check allows for.
                    if (reader != null) reader.Close();
                    conn.Close();
                }
            }
            return classImposto;
        }
    }
}
