/*
 * Reads open receivable instalments from the source MySQL database and maps each one to a
 * Financeiro_Conta for the logged-in branch and user. count and listAll apply the same WHERE
 * clause, so the total from count matches the rows that paging through listAll yields. The
 * selection keeps instalments with no payment date, a positive value and a movement that is not
 * cancelled. The movement type must either have tmvEntrada_Saida_Valor = 1 or be one of two fixed
 * type codes.
 */
using Entity;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using Util.Extensions;

namespace Conversor.FacilDAL
{
	class RecebiveisFacilDAL
	{
		/// <summary>
		/// This filter must stay identical to the one in listAll; any difference makes the paging
		/// total disagree with the rows actually read.
		/// </summary>
		static public int count()
		{
			int retorno = 0;

			using (MySqlConnection objConn = new MySqlConnection(ConnectionFacilDAL.getCon()))
			{
				try
				{
					MySqlCommand objSQL = new MySqlCommand(@"SELECT 
                                         COUNT(*) 
                                         FROM
                                            parcelas
                                            LEFT JOIN movimentos ON parcelas.Cod_Movimento = movimentos.Cod_Movimento
                                            LEFT JOIN tipos_movimento ON movimentos.Cod_Tipo_Movimento = tipos_movimento.cod_tipo_movimento
                                         WHERE
                                            ISNULL(pardt_pagamento) AND (tmvEntrada_Saida_Valor = 1 OR movimentos.Cod_Tipo_Movimento IN (-17,-1)) 
                                            AND movimentos.movCancelado = 0 AND parValor > 0", objConn);

					objConn.Open();
					Object obj = objSQL.ExecuteScalar();
					if (obj != null)
						retorno = int.Parse(obj.ToString());
					else
						retorno = 0;
				}
				catch
				{
					throw;
				}
				finally
				{
					objConn.Close();
				}
			}

			return retorno;
		}
		/// <summary>
		/// finalrow is the MySQL LIMIT row count, so it is the page size rather than an end
		/// position.
		/// </summary>
		static public List<Financeiro_Conta> listAll(int initialrow, int finalrow)
		{
			var lista = new List<Financeiro_Conta>();
			MySqlDataReader dr = null;

			using (MySqlConnection objConn = new MySqlConnection(ConnectionFacilDAL.getCon()))
			{
				try
				{
					// Rows are ordered by movement and instalment number so the row order stays
					// stable between pages.
					MySqlCommand objSQL = new MySqlCommand(@"SELECT
                                            *
                                         FROM
                                            parcelas
                                            LEFT JOIN movimentos ON parcelas.Cod_Movimento = movimentos.Cod_Movimento
                                            LEFT JOIN tipos_movimento ON movimentos.Cod_Tipo_Movimento = tipos_movimento.cod_tipo_movimento
                                         WHERE
                                            ISNULL(pardt_pagamento) AND (tmvEntrada_Saida_Valor = 1 OR movimentos.Cod_Tipo_Movimento IN (-17, -1)) 
                                            AND movimentos.movCancelado = 0 AND parValor > 0
                                         ORDER BY parcelas.Cod_Movimento, parcelas.Num_Parcela
                                         LIMIT @InitialRow, @EndRow", objConn);

					objSQL.Parameters.AddWithValue("@InitialRow", initialrow);
					objSQL.Parameters.AddWithValue("@EndRow", finalrow);

					objConn.Open();
					dr = objSQL.ExecuteReader();
					while (dr.Read())
					{
						var item = new Financeiro_Conta();
						// Every account gets a fresh Guid, so reading the same page twice produces
						// records with different identifiers.
						item.Ide = Guid.NewGuid();
						item.Filial__Codigo = Login.get.Filial.Codigo;
						// Pagar_Receber, Tipo, Tipo_Conta, Situacao, Tela_Origem, Caixa__Codigo
						// and Plano_Conta__Codigo take fixed values for every converted
						// receivable, and the seller comes from the logged-in user. Only the
						// customer, dates, amount and instalment fields come from the row.
						item.Pagar_Receber = 'R'.ToString();
						item.Tipo = 'P'.ToString();
						item.Tipo_Conta = 'C'.ToString();
						item.Situacao = 'A'.ToString();
						item.Tela_Origem = Financeiro_Conta.TELA_LINK.Conversor.ToString();
						item.Caixa__Codigo = 1;
						// long.Parse throws when Cod_Cliente comes back as empty text, as it does
						// for a null column, and the read then ends through the rethrow below.
						item.Cliente__Codigo = long.Parse(dr["Cod_Cliente"].ToString());
						item.Plano_Conta__Codigo = 10004;
						item.Vendedor__Codigo = Login.get.User.Codigo;

						// Movement 55, instalment 2 of 3, gives "FACIL Mov.55 parc. 2/3".
						item.Descricao = "FACIL Mov." + dr["Cod_Movimento"].ToString() + " parc. " + dr["Num_Parcela"].ToString() + "/" + dr["parQuant_Parcelas"].ToString();

						// A date that does not come out later than Util.Tool.getDefaultDateTime is
						// replaced by the current time; the due date and the original due date
						// below follow the same rule.
						DateTime dt = dr["movDt_movimento"].ToString().toDateTime();
						if (dt > Util.Tool.getDefaultDateTime())
							item.Emissao = dt;
						else
							item.Emissao = DateTime.Now;

						dt = dr["parDt_Vencimento"].ToString().toDateTime();
						if (dt > Util.Tool.getDefaultDateTime())
							item.Vencimento = dt;
						else
							item.Vencimento = DateTime.Now;

						dt = dr["parDt_Vencimento_Original"].ToString().toDateTime();
						if (dt > Util.Tool.getDefaultDateTime())
							item.Vencimento_Original = dt;
						else
							item.Vencimento_Original = DateTime.Now;

						item.Valor = decimal.Parse(dr["parValor"].ToString());
						// The final value starts equal to the instalment value, and the creation
						// and change times share one instant.
						item.Valor_Final = item.Valor;
						item.Parcela_Numero = int.Parse(dr["Num_Parcela"].ToString());
						item.Parcela_Descricao = dr["Num_Parcela"].ToString() + "/" + dr["parQuant_Parcelas"].ToString();
						item.Data_Criacao = DateTime.Now;
						item.Data_Alteracao = item.Data_Criacao;

						lista.Add(item);
					}
				}
				catch
				{
					throw;
				}
				finally
				{
					if (dr != null)
						dr.Close();
					objConn.Close();
				}
			}
			return lista;
		}
	}
}
