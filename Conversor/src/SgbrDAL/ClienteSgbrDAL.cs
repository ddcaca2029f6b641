/*
 * Loads customers from the Firebird tcliente table into Cli_For entities, one page of up to 1000
 * rows per listAll call, while count gives the table's total row count to page against. Each row
 * is split by tipocliente into a legal-entity or individual record. Text fields go through
 * formatMaxLenght. The birth date is kept only inside a fixed range. Both methods open their own
 * connection from ConnectionSgbrDAL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;
using Util.Extensions;

namespace Conversor.SgbrDAL
{
    public class ClienteSgbrDAL
    {
        public static int count()
        {
            int ret = 0;

            using (FbConnection con = new FbConnection(ConnectionSgbrDAL.getCon()))
            {
                try
                {
                    string strSql = @"SELECT COUNT(*) FROM tcliente";

                    FbCommand sqlCmd = new FbCommand(strSql, con);
                    con.Open();
                    object retorno = sqlCmd.ExecuteScalar();
                    if (retorno != null)
                        ret = int.Parse(retorno.ToString());
                    else
                        ret = 0;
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

            return ret;
        }

        public static List<Entity.Cli_For> listAll(int initialrow)
        {
            List<Entity.Cli_For> ret = new List<Entity.Cli_For>();
            // Declared outside the loop so the catch block can name the customer whose row was
            // being mapped when the failure happened.
            Entity.Cli_For cliFor = new Entity.Cli_For();

            FbDataReader dr = null;
            using (FbConnection con = new FbConnection(ConnectionSgbrDAL.getCon()))
            {
                try
                {
                    // initialrow counts the rows to skip in controle order, so 1000 returns rows
                    // 1001 to 2000.
                    string strSql = string.Format(@"SELECT FIRST 1000 SKIP {0} controle,cliente,endereco,complemento,bairro,numero,cidade,uf,pais,cep,tipocliente,rg,cpf,cnpj,ie,grupo,datanascimento,telefone,celular,email,ativo FROM tcliente ORDER BY controle", initialrow);

                    FbCommand sqlCmd = new FbCommand(strSql, con);

                    con.Open();
                    dr = sqlCmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        cliFor = new Entity.Cli_For();

                        // For NULL columns the reader gives DBNull.Value, whose ToString is an
                        // empty string, so NULL text fields end up empty.
                        cliFor.Codigo = int.Parse((dr["controle"] ?? 0).ToString());
                        cliFor.Nome = (dr["cliente"] ?? string.Empty).ToString().formatMaxLenght(50);
                        cliFor.Tipo = Entity.Cli_For.TIPO.CLIENTE.toStringDescription();
                        cliFor.Endereco = (dr["endereco"] ?? string.Empty).ToString().formatMaxLenght(50);
                        cliFor.Numero = (dr["numero"] ?? string.Empty).ToString().formatMaxLenght(10);
                        cliFor.Complemento = (dr["complemento"] ?? string.Empty).ToString().formatMaxLenght(30);
                        cliFor.Bairro = (dr["bairro"] ?? string.Empty).ToString().formatMaxLenght(50);
                        cliFor.Cidade = (dr["cidade"] ?? string.Empty).ToString().formatMaxLenght(50);
                        cliFor.UF = (dr["uf"] ?? string.Empty).ToString().formatMaxLenght(2);
                        cliFor.CEP = (dr["cep"] ?? string.Empty).ToString().formatMaxLenght(10);

                        // Only a tipocliente starting with an uppercase J counts as a legal
                        // entity; anything else, including an empty value, is treated as an
                        // individual.
                        if ((dr["tipocliente"] ?? string.Empty).ToString().StartsWith("J"))
                        {
                            cliFor.FisicaJuridica = Entity.Cli_For.FISICA_JURIDICA.JURIDICA.toStringDescription();
                            cliFor.CNPJ = (dr["cnpj"] ?? string.Empty).ToString().formatMaxLenght(30);
                            cliFor.Inscricao = (dr["ie"] ?? string.Empty).ToString().formatMaxLenght(30);

                            if (string.IsNullOrWhiteSpace(cliFor.Inscricao))
                                cliFor.Tipo_IE = 'N'.ToString();
                            else if (cliFor.Inscricao.ToUpper().Equals("ISENTO"))
                                cliFor.Tipo_IE = 'I'.ToString();
                            else
                                cliFor.Tipo_IE = 'C'.ToString();
                        }
                        else
                        {
                            // For individuals the CPF is stored in the CNPJ field and the RG in
                            // Inscricao, and Tipo_IE is left unset.
                            cliFor.FisicaJuridica = Entity.Cli_For.FISICA_JURIDICA.FISICA.toStringDescription();
                            cliFor.CNPJ = (dr["cpf"] ?? string.Empty).ToString().formatMaxLenght(30);
                            cliFor.Inscricao = (dr["rg"] ?? string.Empty).ToString().formatMaxLenght(30);
                        }

                        cliFor.Fone1 = (dr["telefone"] ?? string.Empty).ToString();
                        cliFor.Fone2 = (dr["celular"] ?? string.Empty).ToString();
                        cliFor.Email = (dr["email"] ?? string.Empty).ToString().formatMaxLenght(50);
                        
                        // Dots are replaced with slashes, so a value written as day.month.year
                        // parses as day/month/year under the current culture. The date is assigned
                        // only when it lies strictly between the two bounds below, so an empty
                        // value or the lower bound itself leaves Nascimento unset.
                        object nasc = (dr["datanascimento"] ?? new DateTime(1900, 1, 1));

                        if (nasc != null)
                        {
                            if (nasc.ToString().Length > 0)
                            {
                                if (DateTime.Parse(nasc.ToString().Replace(".", "/")) > new DateTime(1900, 1, 1) &&
                                    DateTime.Parse(nasc.ToString().Replace(".", "/")) < new DateTime(2500, 1, 1))
                                    cliFor.Nascimento = DateTime.Parse(nasc.ToString().Replace(".", "/"));
                            }
                        }

                        // Inativo is true when ativo starts with N in either case, such as n or N;
                        // an empty value leaves the customer active.
                        cliFor.Inativo = (dr["ativo"] ?? string.Empty).ToString().ToUpper().StartsWith("N");

                        ret.Add(cliFor);
                    }

                }
                catch (Exception ex)
                {
                    // The new message carries whatever Codigo cliFor holds at failure time plus
                    // the text from getExceptionMessage, and replaces the original exception type
                    // with Exception.
                    throw new Exception("Cliente " + cliFor.Codigo.ToString() + " erro: " + Entity.Extensions.getExceptionMessage(ex));
                }
                finally
                {
                    con.Close();
                }

            }

            return ret;
        }
    }
}
