/*
 * Reads records from Cli_For, joined with Cli_For_Credito, leaving out code 0. count gives the
 * total, and listAll returns pages of up to 1000 Cli_For objects ordered by Codigo. For each row,
 * listAll also consults BLL.Cli_ForBLL.existeCPF and checks the CNPJ against the objects already
 * gathered in the same page to drop repeated entries. Because of that, count can exceed the number
 * of objects the pages return.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Conversor.ShopDAL
{
    public class ClienteShopDAL
    {
        /// <summary>
        /// COntar o total de registros da tabela O total retorna é menor que o count(*) existente porque ele retira o 
        /// registro 0 que é uitilizado pelos sistemas.
        /// </summary>
        /// <ide2>1.7.09</ide2>
        /// <returns></returns>
        public static int count()
        {
            int retorno = 0;
            using (var con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    // Only code 0 is excluded here, while listAll may also drop repeated rows.
                    // This total is therefore an upper bound on what paging returns.
                    cmd.CommandText = @"SELECT COUNT(*) FROM Cli_For WHERE (Codigo <> 0)";
                    cmd.Connection = con;
                    con.Open();
                    var ret = cmd.ExecuteScalar();
                    if (ret != null)
                        retorno = int.Parse(ret.ToString());
                    else
                        retorno = 0;

                }
                catch (Exception)
                {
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
        /// Listar todos os registros da tabela. Registro 0 não é exibido.
        /// </summary>
        /// <ide2>1.7.09</ide2>
        /// <returns></returns>
        public static List<Entity.Cli_For> listAll(int initialrow)
        {
            List<Entity.Cli_For> retorno = new List<Entity.Cli_For>();
            SqlDataReader reader = null;
            using (var con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    // With SELECT * over the join, Codigo appears in both tables. Indexing the
                    // reader by name takes the first such column, which is Cli_For's, and that
                    // value is present even when no Cli_For_Credito row matches.
                    cmd.CommandText = @"SELECT * FROM Cli_For LEFT JOIN
					    Cli_For_Credito ON Cli_For.Codigo = Cli_For_Credito.Codigo
					    WHERE (Cli_For.Codigo <> 0)
					    ORDER BY Cli_For.Codigo
                        OFFSET @InitialRow ROWS FETCH NEXT 1000 ROWS ONLY";
                    cmd.Parameters.AddWithValue("@InitialRow", initialrow);
                    cmd.Connection = con;
                    con.Open();
                    reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (reader.Read())
                    {
                        Entity.Cli_For obj = new Entity.Cli_For();
                        obj.Codigo = int.Parse(reader["Codigo"].ToString());
                        obj.Nome = reader["Nome"].ToString();
                        obj.Tipo = reader["Tipo"].ToString();
                        obj.Fantasia = reader["Fantasia"].ToString();
                        obj.Endereco = reader["Endereco"].ToString();
                        obj.Complemento = reader["Complemento"].ToString();
                        obj.Bairro = reader["Bairro"].ToString();
                        obj.Cidade = reader["Cidade"].ToString();
                        // Some entity properties take columns with other names: Estado fills UF
                        // and Comentarios fills Obs.
                        obj.UF = reader["Estado"].ToString();
                        obj.CEP = reader["CEP"].ToString();
                        obj.FisicaJuridica = reader["Fisica_Juridica"].ToString();
                        obj.CNPJ = reader["CNPJ"].ToString();
                        obj.Inscricao = reader["Inscricao"].ToString();
                        obj.Obs = reader["Comentarios"].ToString();
                        obj.Fone1 = reader["Fone_1"].ToString();
                        obj.Fone2 = reader["Fone_2"].ToString();
                        obj.Fax = reader["Fax"].ToString();
                        // Both e-mail fields are cut to their first 50 characters. A 63-character
                        // address keeps 50, a 20-character one is unchanged, and a NULL becomes an
                        // empty string.
                        obj.Email = reader["email"].ToString().Substring(0,Math.Min(50, reader["email"].ToString().Length));
                        obj.EmailNFe = reader["Email_NFe"].ToString().Substring(0, Math.Min(50, reader["Email_NFe"].ToString().Length));
                        var date = reader["Nascimento"];
                        // A database NULL arrives as DBNull rather than null, and its ToString is
                        // empty. The length test is therefore what leaves Nascimento at its
                        // default.
                        if (date != null)
                        {
                            if (date.ToString().Length > 0)
                                obj.Nascimento = DateTime.Parse(date.ToString());
                        }
                        // bool.Parse accepts the True/False text that a bit column produces. A
                        // NULL here becomes an empty string and throws FormatException.
                        obj.Inativo = bool.Parse(reader["Inativo"].ToString());
                        obj.Bloqueado = bool.Parse(reader["Bloqueado"].ToString());

                        // The first row with a given CNPJ is always added, because the list holds
                        // no match yet. A later row with the same CNPJ in the same page is skipped
                        // only when existeCPF also returns a positive value. The check covers one
                        // page, so a repeat across pages is kept. A page can also hold fewer than
                        // 1000 objects while rows remain.
                        if (BLL.Cli_ForBLL.existeCPF(obj) > 0 && retorno.FindAll(s => s.CNPJ == obj.CNPJ).Count > 0)
                        {
                            // SE o cliente já existe na lista, eu não adiciono ele porque a tabela Cli_For está duplicada em algum registro.
                        }
                        else
                            retorno.Add(obj);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    con.Close();
                }
            }

            return retorno;
        }
    }
}
