/*
 * Reads open receivables from the treceber table of a Firebird database and maps each one into a
 * receivable Financeiro_Conta. A row counts as open when valorpago is '0' and valororiginal is
 * above '0'. count() and listAll() apply the same condition, and listAll() returns pages of up to
 * 1000 rows through FIRST and SKIP. The connection string comes from ConnectionSgbrDAL.getCon(),
 * and branch and seller codes from Login.get.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using Entity;
using System.Collections.Generic;
using System.Data;
using Util.Extensions;

namespace Conversor.SgbrDAL
{
    public class RecebiveisSgbrDAL
    {
        public static int count()
        {
            var count = 0;

            using (FbConnection con = new FbConnection(ConnectionSgbrDAL.getCon()))
            {
                try
                {
                    FbCommand cmd = new FbCommand("SELECT COUNT(*) FROM treceber WHERE valorpago = '0' AND valororiginal > '0'", con);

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

        public static List<Financeiro_Conta> listAll(int initialrow)
        {
            List<Financeiro_Conta> result = new List<Financeiro_Conta>();

            FbDataReader dr = null;

            using (FbConnection con = new FbConnection(ConnectionSgbrDAL.getCon()))
            {
                try
                {
                    // The ORDER BY gives FIRST/SKIP the same row order on every page.
                    var sql =
                        $@"SELECT FIRST 1000 SKIP {initialrow} 
                        controle,nparcela,qtdeparcela,datahoracadastro,datavencimento,codcliente,especie,valororiginal,valorpago,descricaolancamento,quitada FROM treceber WHERE valorpago = '0' AND valororiginal > '0' ORDER BY controle, nparcela, RDB$DB_KEY";

                    FbCommand cmd = new FbCommand(sql, con);

                    con.Open();

                    dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        Financeiro_Conta objreceber = new Financeiro_Conta();
                        // Each installment gets a new Guid, and the constant fields below are the
                        // same for every row.
                        objreceber.Ide = Guid.NewGuid();
                        objreceber.Filial__Codigo = Login.get.Filial.Codigo; 
                        objreceber.Pagar_Receber = Financeiro_Conta.PAGAR_RECEBER.RECEBER.toStringDescription();
                        objreceber.Tipo = Financeiro_Conta.TIPO.PARCELAMENTO.toStringDescription();
                        objreceber.Tipo_Conta = Financeiro_Conta.TIPO_CONTA.CARTEIRA.toStringDescription();
                        objreceber.Situacao = Financeiro_Conta.SITUACAO.ABERTA.toStringDescription();
                        objreceber.Tela_Origem = Financeiro_Conta.TELA_LINK._costurasys.ToString();

                        objreceber.Caixa__Codigo = 1; // SEMPRE COLOCAR ESSE CAIXA NO ID 1
                        // codcliente goes through long.Parse, so an empty or non-numeric value
                        // throws and ends the whole page.
                        objreceber.Cliente__Codigo = long.Parse(dr["codcliente"].ToString());
                        objreceber.Plano_Conta__Codigo = 10004; // SEMPRE COLOCAR PLANO CONTA PADRAO VENDA 
                        objreceber.Vendedor__Codigo = Login.get.User.Codigo;
                        // The description is the entry text followed by control, installment and
                        // installment count. "VENDA" with controle 12, installment 2 of 3 gives
                        // "VENDA 12-2/3", cut to 100 characters.
                        objreceber.Descricao = (dr["descricaolancamento"].ToString() + " " +
                            dr["controle"].ToString() + "-" + dr["nparcela"].ToString() + "/" + dr["qtdeparcela"].ToString()).formatMaxLenght(100);
                        // Dates are converted to text and their dots replaced by slashes before
                        // toDateTime, so a day.month.year text is read with slash separators.
                        objreceber.Emissao = (dr["datahoracadastro"] ?? DateTime.Now).ToString().Replace(".", "/").toDateTime();
                        objreceber.Vencimento = (dr["datavencimento"] ?? DateTime.Now).ToString().Replace(".", "/").toDateTime();
                        objreceber.Vencimento = (dr["datavencimento"] ?? DateTime.Now).ToString().Replace(".", "/").toDateTime();
                        // The original amount becomes the value. valorpago is 0 for every row
                        // returned, so Valor_Final starts equal to it.
                        objreceber.Valor = (dr["valororiginal"].ToString()).toDecimal();
                        objreceber.Valor_Final = objreceber.Valor;
                        // Parcela_Descricao reuses the control-installment text, such as "12-2/3",
                        // cut to 30 characters.
                        objreceber.Parcela_Descricao = (dr["controle"].ToString() + "-" + dr["nparcela"].ToString() + "/" + dr["qtdeparcela"].ToString()).ToString().formatMaxLenght(30);
                        objreceber.Data_Criacao = DateTime.Now;
                        objreceber.Data_Alteracao = objreceber.Data_Criacao;

                        result.Add(objreceber);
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
