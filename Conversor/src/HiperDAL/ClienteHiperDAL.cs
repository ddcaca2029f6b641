/*
 * Reads client and supplier rows from the Hiper SQL Server database and maps each one onto an
 * Entity.Cli_For. count() returns the number of rows in entidade. listAll() returns one page of up
 * to 1000 of those rows, ordered by id_entidade, so stepping initialrow by 1000 from 0 walks the
 * counted rows. Each method opens its own connection from ConnectionHiperDAL.getCon(), which
 * rereads the configuration file on every call, and neither method keeps state between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Util.Extensions;

namespace Conversor.HiperDAL
{
    public class ClienteHiperDAL
    {
        /// <summary>
        /// Runs SELECT COUNT(*) as a scalar and parses its text form into an int. Any failure is
        /// rethrown with its original stack trace, and the finally block closes the connection
        /// either way.
        /// </summary>
        public static int count()
        {
            var count = 0;

            using (SqlConnection con = new SqlConnection(ConnectionHiperDAL.getCon()))
            {
                try
                {
                    var sql =
                        $@"SELECT COUNT(*) FROM entidade";

                    SqlCommand cmd = new SqlCommand(sql, con);
                    con.Open();

                    var contador = cmd.ExecuteScalar();

                    if (contador != null)
                        count = int.Parse(contador.ToString());
                    else
                        count = 0;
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

            return count;
        }

        /// <summary>
        /// initialrow is a zero-based offset, so for initialrow 2000 the query skips 2000 rows and
        /// yields at most rows 2001 to 3000 in id_entidade order. An offset past the end gives an
        /// empty list.
        /// </summary>
        public static List<Entity.Cli_For> listAll(int initialrow)
        {
            List<Entity.Cli_For> result = new List<Entity.Cli_For>();

            SqlDataReader dr = null;

            using (SqlConnection con = new SqlConnection(ConnectionHiperDAL.getCon()))
            {
                try
                {
                    // The LEFT JOIN on cidade keeps entities without a city, so count() matches
                    // the rows paging returns.
                    var sql =
                        $@"
                        SELECT entidade.*, pessoa_fisica.*, pessoa_juridica.*, cidade.Nome as cidadeNome, cidade.uf as cidadeUF FROM entidade
                        left join pessoa_fisica on entidade.id_entidade=pessoa_fisica.id_entidade
                        left join pessoa_juridica on entidade.id_entidade=pessoa_juridica.id_entidade
                        left join cidade ON cidade.id_cidade = entidade.id_cidade order by entidade.id_entidade
                        OFFSET @InitialRow ROWS FETCH NEXT 1000 ROWS ONLY";
                    SqlCommand cmd = new SqlCommand(sql, con);
                    cmd.Parameters.AddWithValue("@InitialRow", initialrow);

                    con.Open();

                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        Entity.Cli_For obj = new Entity.Cli_For();

                        obj.Codigo = int.Parse(dr["id_entidade"].ToString());
                        // Each text value goes through formatMaxLenght with its own limit: 50 for
                        // the name here, 10 for the street number and 2 for the UF.
                        obj.Nome = (dr["nome"].ToString()).formatMaxLenght(50);
                        // flag_fornecedor is read through its text form, so bool.Parse needs
                        // "True" or "False". A row with the flag set is typed FORNECEDOR and every
                        // other row CLIENTE.
                        obj.Tipo = (bool.Parse(dr["flag_fornecedor"].ToString())) ? Entity.Cli_For.TIPO.FORNECEDOR.toStringDescription() : Entity.Cli_For.TIPO.CLIENTE.toStringDescription();
                        obj.Fantasia = (dr["nome_fantasia"] ?? string.Empty).ToString().formatMaxLenght(50);
                        obj.Endereco = (dr["logradouro"].ToString()).formatMaxLenght(50);
                        obj.Numero = (dr["numero_endereco"].ToString()).formatMaxLenght(10);
                        obj.Complemento = (dr["complemento"].ToString()).formatMaxLenght(30);
                        obj.Bairro = (dr["bairro"].ToString()).formatMaxLenght(50);
                        obj.Cidade = (dr["cidadeNome"] ?? string.Empty).ToString().formatMaxLenght(50);
                        obj.UF = (dr["cidadeUF"] ?? string.Empty).ToString().formatMaxLenght(2);
                        obj.CEP = (dr["cep"].ToString()).formatMaxLenght(10);

                        // Only the text "2" selects the legal-entity branch with CNPJ and IE. Any
                        // other value, including NULL (whose text is empty), falls into the
                        // natural-person branch.
                        if (dr["tipo_entidade"].ToString().Equals("2")) //Pessoa Juridica
                        {
                            obj.FisicaJuridica = Entity.Cli_For.FISICA_JURIDICA.JURIDICA.toStringDescription();
                            obj.CNPJ = (dr["cnpj"].ToString()).formatMaxLenght(30);
                            obj.Inscricao = (dr["ie"].ToString()).formatMaxLenght(30);

                            // Blank or whitespace IE means NAO_CONTRIBUINTE, the word ISENTO in
                            // any letter case means ISENTO, and any other text means CONTRIBUINTE.
                            // For example, "isento" upper-cases to "ISENTO" and matches.
                            if (string.IsNullOrWhiteSpace(obj.Inscricao))
                                obj.Tipo_IE = Entity.Cli_For.TIPO_IE.NAO_CONTRIBUINTE.toStringDescription();
                            else if (obj.Inscricao.ToUpper().Equals("ISENTO"))
                                obj.Tipo_IE = Entity.Cli_For.TIPO_IE.ISENTO.toStringDescription();
                            else
                                obj.Tipo_IE = Entity.Cli_For.TIPO_IE.CONTRIBUINTE.toStringDescription();
                        } 
                        else
                        {
                            // Natural persons reuse the CNPJ field for the CPF and Inscricao for
                            // the RG, and Tipo_IE is left unset for them.
                            obj.FisicaJuridica = Entity.Cli_For.FISICA_JURIDICA.FISICA.toStringDescription();
                            obj.CNPJ = (dr["cpf"].ToString()).formatMaxLenght(30);
                            obj.Inscricao = (dr["rg"].ToString()).formatMaxLenght(30);
                        }

                        // Only the number part is cut to 28 characters and the area code is
                        // prepended whole, so DDD "11" and number "987654321" give "11987654321".
                        obj.Fone1 = dr["fone_primario_ddd"].ToString() + (dr["fone_primario_numero"].ToString()).formatMaxLenght(28);
                        obj.Fone2 = dr["fone_secundario_ddd"].ToString() + (dr["fone_secundario_numero"].ToString()).formatMaxLenght(28);
                        obj.Email = (dr["email"].ToString()).formatMaxLenght(50);
                        obj.Limite_Credito = dr["limite_credito"].ToString().toDecimal();

                        // A NULL date reads as DBNull, whose text is empty, so the Length check
                        // leaves Nascimento unset instead of passing empty text to DateTime.Parse.
                        object dt = dr["data_nascimento"];
                        if (dt != null)
                        {
                            if (dt.ToString().Length > 0)
                                obj.Nascimento = DateTime.Parse(dt.ToString());
                        }

                        dt = dr["data_hora_cadastro"];
                        if (dt != null)
                            if (dt.ToString().Length > 0)
                                obj.DataCadastro = DateTime.Parse(dt.ToString());

                        // Inativo is true only when the column's text is exactly "1".
                        obj.Inativo = dr["inativo"].ToString().Equals("1");

                        result.Add(obj);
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

            return result;
        }
    }
}
