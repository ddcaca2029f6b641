/*
 * Reads creditor rows from the legacy MySQL database, joined to their city and state, and turns
 * them into Cli_For records one page at a time. count returns the row total of Credores so a
 * caller can size its pages, and listAll takes an offset and a row count and returns that page.
 * Each method opens its own connection and closes it in a finally block. Before a record is added,
 * Cli_ForBLL.existeCPF and the records already on the page decide whether it is skipped as a
 * repeated document.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using Util;
using Util.Extensions;
using BLL;

namespace Conversor.FacilDAL
{
    /// <summary>
    /// Reads creditors with city and state, and maps them to Cli_For records that are either
    /// supplier or carrier.
    /// </summary>
    class CredorFacilDAL
    {
        /// <summary>
        /// Counts every row in Credores. A null scalar counts as zero, and any database error is
        /// rethrown as it is.
        /// </summary>
        public static Int32 count() 
        {
            Int32 count = 0;
            String query = "SELECT COUNT(*) FROM Credores";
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
        /// initialrow is the offset and finalrow is the number of rows to take, because MySQL reads
        /// LIMIT as offset then count. For example, (200, 100) asks for rows 201 to 300 of the
        /// joined result.
        /// </summary>
        public static List<Entity.Cli_For> listAll(Int32 initialrow, Int32 finalrow)
        {
            List<Entity.Cli_For> cred = new List<Entity.Cli_For>();
            MySqlDataReader reader = null;
            // crdTipo_Credor is cast to CHAR so its value can be read as text for the switch.
            String query = "SELECT * , CAST(`crdTipo_Credor` AS CHAR) AS tipo\r\n" +
                           "                                        FROM\r\n" +
                           "                                          credores \r\n" +
                           "                                          LEFT JOIN `cidades` \r\n" +
                           "                                            ON `credores`.`Cod_Cidade` = `cidades`.`Cod_Cidade` \r\n" +
                           "                                          LEFT JOIN `ufs` \r\n" +
                           "                                            ON `ufs`.`Cod_UF` = `cidades`.`Cod_UF` " +
                           "LIMIT @InitialRow, @EndRow";
            // The connection lives only for this call, so the reader must be fully read before the
            // using block ends.
            using (var conn = new MySqlConnection(ConnectionFacilDAL.getCon()))
            {
                try
                {
                    var command = new MySqlCommand(query, conn);
                    command.Parameters.AddWithValue("@InitialRow", initialrow);
                    command.Parameters.AddWithValue("@EndRow", finalrow);
                    conn.Open();
                    reader = command.ExecuteReader();
                    // Each joined row yields at most one record. Columns from cidades and ufs read
                    // as empty text when the left joins find no match.
                    while (reader.Read())
                    {
                        Entity.Cli_For c = new Entity.Cli_For();
                        // For example, an empty crdRazao_Social and a crdNome_Credor of "Loja A"
                        // give Nome "Loja A".
                        c.Nome = reader["crdRazao_Social"].ToString() == string.Empty ? reader["crdNome_Credor"].ToString() : reader["crdRazao_Social"].ToString();
                        // Type 2 becomes "T", and every other value, including unknown ones,
                        // becomes "F".
                        switch(reader["tipo"].ToString())
                        {
                            case "0":
                                c.Tipo = "F";
                                break;
                            case "1":
                                c.Tipo = "F";
                                break;
                            case "2":
                                c.Tipo = "T";
                                break;
                            default:
                                c.Tipo = "F";
                                break;
                        }                        
                        // Fantasia always takes crdNome_Credor, so when the company name is empty,
                        // Nome and Fantasia hold the same text.
                        c.Fantasia = reader["crdNome_Credor"].ToString();
                        c.Endereco = reader["crdRua"].ToString();
                        c.Complemento = reader["crdComplemento"].ToString();
                        c.Bairro = reader["crdBairro"].ToString();
                        c.Cidade = reader["cidCidade"].ToString();
                        c.UF = reader["ufsUF"].ToString();
                        c.CEP = reader["crdCEP"].ToString();
                        // crdFisico must read as "True" or "False", or Boolean.Parse throws.
                        c.FisicaJuridica = (Boolean.Parse(reader["crdFisico"].ToString())) ? "F" : "J";
                        c.CNPJ = reader["crdCNPJ_CPF"].ToString();
                        c.Inscricao = reader["crdInsc_Estadual"].ToString();
                        c.Obs = reader["crdObs"].ToString();
                        // The two phones and the fax each go through formatMaxLenght with 30,
                        // while Email, Contato and Numero are copied as read.
                        c.Fone1 = reader["crdTelefone1"].ToString().formatMaxLenght(30);
                        c.Fone2 = reader["crdTelefone2"].ToString().formatMaxLenght(30);
                        c.Fax = reader["crdFax"].ToString().formatMaxLenght(30);
                        c.Email = reader["crdEMail"].ToString();
                        c.Contato = reader["crdContato"].ToString();
                        c.Numero = reader["crdNumero"].ToString();
                        // The website is added to the notes after a newline, even when it is
                        // empty.
                        c.Obs += "\n" + reader["crdSite"].ToString();
                        // Unlike customers, creditors get a state registration type whether they
                        // are individuals or companies.
                        if (String.IsNullOrWhiteSpace(c.Inscricao)) c.Tipo_IE = 'N'.ToString();
                        else if (c.Inscricao.ToUpper().Equals("ISENTO")) c.Tipo_IE = 'I'.ToString();
                        else c.Tipo_IE = 'C'.ToString();
                        // A document is skipped only when it already exists and is repeated within
                        // this page.
                        if (Cli_ForBLL.existeCPF(c) > 0 && cred.FindAll(obj => obj.CNPJ == c.CNPJ).Count > 0) continue;
                        // Example: when two rows on one page share a CNPJ that existeCPF reports
                        // as existing, the first is added because the list holds no match yet, and
                        // the second is skipped.
                        cred.Add(c);
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // The reader is closed before the connection, and only when ExecuteReader got
                    // as far as assigning it.
                    if (reader != null) reader.Close();
                    conn.Close();
                }
            }
            // The page can hold fewer than finalrow records when rows are skipped or the table
            // ends. An offset past the end gives an empty list.
            return cred;
        }
    }
}
