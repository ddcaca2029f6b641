/*
 * Reads customers of the source database, each joined to its city and state, and turns them into
 * Cli_For entities marked with Tipo "C". count reports all rows of the clientes table. listAll
 * returns one ordered page and may return fewer entries, because a row is dropped when
 * Cli_ForBLL.existeCPF reports its document and the same page already holds that CNPJ. Both
 * methods open and close their own connection from ConnectionFacilDAL.getCon.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using Util;
using Util.Extensions;
using BLL;

namespace Conversor.FacilDAL
{
    class ClienteFacilDAL
    {
        public static Int32 count()
        {
            Int32 count = 0;
            String query = "SELECT COUNT(*) FROM Clientes";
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
        /// initialrow is the number of rows skipped and finalrow the most rows read, as in MySQL
        /// LIMIT a, b.
        /// </summary>
        public static List<Entity.Cli_For> listAll(Int32 initialrow, Int32 finalrow)
        {
            List<Entity.Cli_For> retorno = new List<Entity.Cli_For>();
            MySqlDataReader reader = null;
            // The left join to ufs comes after the left join to cidades, so a customer without a
            // matching city has null city and state columns and the row is still kept.
            String query = "SELECT * " +
                           "FROM" +
                           "  clientes " +
                           "  LEFT JOIN `cidades` " +
                           "    ON `clientes`.`Cod_Cidade` = `cidades`.`Cod_Cidade` " +
                           "  LEFT JOIN `ufs` " +
                           "    ON `ufs`.`Cod_UF` = `cidades`.`Cod_UF` " +
                           "ORDER BY `clientes`.`Cod_Cliente` " +
                           "LIMIT @InitialRow, @EndRow"; 
            using (var conn = new MySqlConnection(ConnectionFacilDAL.getCon()))
            {
                try
                {
                    var command = new MySqlCommand(query, conn);
                    command.Parameters.AddWithValue("@InitialRow", initialrow);
                    command.Parameters.AddWithValue("@EndRow", finalrow);
                    command.CommandTimeout = Entity.Connection.getConnectionBuilder().ConnectTimeout;
                    conn.Open();
                    reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        Entity.Cli_For cli = new Entity.Cli_For();
                        cli.Codigo = Int32.Parse(reader["cod_cliente"].ToString());
                        // The company name is used when present; an empty or null cliRazao_Social
                        // falls back to cliNome_Cliente, which is also kept as Fantasia.
                        cli.Nome = reader["cliRazao_Social"].ToString() == string.Empty ? reader["cliNome_Cliente"].ToString() : reader["cliRazao_Social"].ToString();
                        cli.Tipo = "C";
                        cli.Fantasia = reader["cliNome_Cliente"].ToString();
                        cli.Endereco = reader["cliRua"].ToString();
                        cli.Complemento = reader["cliComplem"].ToString();
                        cli.Bairro = reader["cliBairro"].ToString();
                        // Without a matching city, the joined columns are null and read as empty
                        // text, so Cidade and UF become empty strings.
                        cli.Cidade = reader["cidCidade"].ToString();
                        cli.Numero = reader["cliNumero"].ToString();
                        cli.UF = reader["ufsUF"].ToString();
                        cli.CEP = reader["cliCEP"].ToString();
                        // Boolean.Parse accepts only the text True or False, in any letter case,
                        // so a column reading back as anything else throws. True gives "F" and
                        // false gives "J".
                        cli.FisicaJuridica = (Boolean.Parse(reader["cliFisico"].ToString())) ? "F" : "J";
                        cli.CNPJ = reader["cliCNPJ_CPF"].ToString();
                        cli.Inscricao = reader["cliIE_RG"].ToString();
                        // Tipo_IE is set only for "J" customers: a blank Inscricao gives "N",
                        // "ISENTO" in any letter case gives "I", and anything else gives "C". For
                        // "F" customers it is left unassigned.
                        if (cli.FisicaJuridica.Equals("J"))
                        {
                            if (String.IsNullOrWhiteSpace(cli.Inscricao)) cli.Tipo_IE = 'N'.ToString();
                            else if (cli.Inscricao.ToUpper().Equals("ISENTO")) cli.Tipo_IE = 'I'.ToString();
                            else cli.Tipo_IE = 'C'.ToString();
                        }
                        cli.Obs = reader["cliObs"].ToString();
                        cli.Fone1 = reader["cliTelefone"].ToString().formatMaxLenght(30);
                        cli.Fone2 = reader["cliCelular"].ToString();
                        cli.Fax = reader["cliFax"].ToString();
                        cli.Email = reader["cliEMail"].ToString();
                        // A date not later than Tool.getDefaultDateTime() leaves Nascimento or
                        // DataCadastro unassigned.
                        DateTime data = reader["cliDt_Nascimento"].ToString().toDateTime();
                        if (data > Tool.getDefaultDateTime()) cli.Nascimento = data;
                        data = reader["cliDt_Cadastro"].ToString().toDateTime();
                        if (data > Tool.getDefaultDateTime()) cli.DataCadastro = data;
                        cli.Inativo = Boolean.Parse(reader["cliInativo"].ToString());
                        cli.Limite_Credito = Decimal.Parse(reader["cliLimite_Credito"].ToString());
                        // Both checks must hold to skip a row. The first customer with a given
                        // CNPJ text in a page is kept and later ones in that page are dropped;
                        // pages are not compared with each other.
                        if (Cli_ForBLL.existeCPF(cli) > 0 && retorno.FindAll(obj => obj.CNPJ == cli.CNPJ).Count > 0) continue;
                        retorno.Add(cli);
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    if (reader != null) reader.Close();
                    conn.Close();
                }
            }
            return retorno;
        }
    }
}
