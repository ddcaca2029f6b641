/*
 * Reads open receivables (situacao 1) from the documento_receber table of the Hiper database and
 * turns each into a receivable Entity.Financeiro_Conta. count() and listAll() share the same
 * filter, so paging listAll() by 1000 from initialrow 0 covers the counted rows in
 * id_documento_receber order. Branch and seller codes are taken from the current Login.get, not
 * from the source row.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Util.Extensions;

namespace Conversor.HiperDAL
{
    public class RecebiveisHiperDAL
    {
        public static int count()
        {
            var count = 0;

            using (SqlConnection con = new SqlConnection(ConnectionHiperDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"SELECT COUNT(*) FROM documento_receber
                        WHERE (situacao = 1)", con);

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

        public static List<Entity.Financeiro_Conta> listAll(int initialrow)
        {
            List<Entity.Financeiro_Conta> result = new List<Entity.Financeiro_Conta>();

            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(ConnectionHiperDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"SELECT * FROM documento_receber
                        WHERE (situacao = 1)
                        ORDER BY id_documento_receber
                        OFFSET @InitialRow ROWS FETCH NEXT 1000 ROWS ONLY", con);
                    // initialrow is passed as a parameter, so 0 returns the first 1000 rows and
                    // 1000 the next ones.
                    cmd.Parameters.AddWithValue("@InitialRow", initialrow);
                    
                    con.Open();

                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        Entity.Financeiro_Conta objreceber = new Entity.Financeiro_Conta();
                        // Each row gets a fresh Guid as Ide, and the values set below are the same
                        // for every row, marking it as an open receivable installment of type
                        // carteira.
                        objreceber.Ide = Guid.NewGuid();
                        objreceber.Filial__Codigo = Login.get.Filial.Codigo;
                        objreceber.Pagar_Receber = Financeiro_Conta.PAGAR_RECEBER.RECEBER.toStringDescription();
                        objreceber.Tipo = Financeiro_Conta.TIPO.PARCELAMENTO.toStringDescription();
                        objreceber.Tipo_Conta = Financeiro_Conta.TIPO_CONTA.CARTEIRA.toStringDescription();
                        objreceber.Situacao = Financeiro_Conta.SITUACAO.ABERTA.toStringDescription();
                        objreceber.Tela_Origem = Financeiro_Conta.TELA_LINK._costurasys.ToString();

                        objreceber.Caixa__Codigo = 1; // SEMPRE COLOCAR ESSE CAIXA NO ID 1
                        // The client code is copied from id_entidade, the same column that
                        // ClienteHiperDAL uses as Cli_For.Codigo.
                        objreceber.Cliente__Codigo = long.Parse(dr["id_entidade"].ToString());
                        objreceber.Plano_Conta__Codigo = 10004; // SEMPRE COLOCAR PLANO CONTA PADRAO VENDA 
                        objreceber.Vendedor__Codigo = Login.get.User.Codigo;
                        // The document description and number are joined with a space and cut to
                        // 100 characters, so "Venda" and "123" give "Venda 123".
                        objreceber.Descricao = (dr["descricao"].ToString() + " " + dr["numero_documento_receber"].ToString()).formatMaxLenght(100);
                        objreceber.Emissao = (dr["data_emissao"] ?? DateTime.Now).ToString().toDateTime();
                        objreceber.Vencimento = (dr["data_vencimento"] ?? DateTime.Now).ToString().toDateTime();
                        // The original due date is used only when no current due date is set.
                        if (dr["data_vencimento"] == DBNull.Value)
                            objreceber.Vencimento = (dr["data_vencimento_original"] ?? DateTime.Now).ToString().toDateTime();
                        objreceber.Valor = dr["valor"].ToString().toDecimal();
                        // Valor_Final starts equal to the original value, and nothing here adds
                        // discount or interest.
                        objreceber.Valor_Final = objreceber.Valor;
                        objreceber.Parcela_Descricao = (dr["numero_documento_receber"].ToString()).formatMaxLenght(30);
                        // Creation and change timestamps share one DateTime.Now reading, so both
                        // hold the same moment.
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
