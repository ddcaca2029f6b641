/*
 * Reads employees from the source MySQL database for conversion. count gives the total number of
 * rows in funcionarios, and listAll returns one page of them as Funcionario objects, joined with
 * city, state and job title. Each method opens its own connection from ConnectionFacilDAL.getCon
 * and closes it before returning. A caller can therefore call count once and then call listAll
 * with rising offsets.
 */
using Entity;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;

namespace Conversor.FacilDAL
{
	class FuncionarioFacilDAL
	{
		/// <summary>
		/// Any exception from opening or querying is rethrown unchanged, and the finally block
		/// closes the connection whether or not the query succeeded.
		/// </summary>
		static public int count()
		{
			int retorno = 0;

			using (MySqlConnection objConn = new MySqlConnection(ConnectionFacilDAL.getCon()))
			{
				try
				{
					MySqlCommand objSQL = new MySqlCommand(@"SELECT COUNT(*) FROM `funcionarios`", objConn);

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
		/// MySQL reads LIMIT a, b as "skip a rows, then return at most b", so finalrow acts as a
		/// page size. For example, listAll(200, 100) yields rows 201 to 300 in Cod_Funcionario
		/// order.
		/// </summary>
		static public List<Funcionario> listAll(int initialrow, int finalrow)
		{

			var lista = new List<Funcionario>();
			MySqlDataReader dr = null;

			using (MySqlConnection objConn = new MySqlConnection(ConnectionFacilDAL.getCon()))
			{
				try
				{
					// Left joins throughout, so an employee with no city or no job title is still
					// read, with those fields empty.
					MySqlCommand objSQL = new MySqlCommand(@"SELECT 
                                        * 
                                        FROM
                                            funcionarios 
                                        LEFT JOIN `cidades` 
                                            ON `funcionarios`.`Cod_Cidade` = `cidades`.`Cod_Cidade` 
                                        LEFT JOIN `ufs` 
                                            ON `ufs`.`Cod_UF` = `cidades`.`Cod_UF`  
                                        LEFT JOIN `cargos` 
                                            ON `cargos`.`Cod_Cargo` = `funcionarios`.`Cod_Cargo` 
                                        ORDER BY `funcionarios`.`Cod_Funcionario` 
                                        LIMIT @InitialRow, @EndRow", objConn);

					objSQL.Parameters.AddWithValue("@InitialRow", initialrow);
					objSQL.Parameters.AddWithValue("@EndRow", finalrow);

					objConn.Open();
					dr = objSQL.ExecuteReader();
					while (dr.Read())
					{
						var item = new Funcionario();
						// The source code is shifted up by one, so a Cod_Funcionario of 0 becomes
						// Codigo 1 and 41 becomes 42.
						item.Codigo = Int32.Parse(dr["Cod_Funcionario"].ToString()) + 1;
						item.Nome = dr["funNome"].ToString();
						item.Endereco = dr["funRua"].ToString();
						item.Bairro = dr["funBairro"].ToString();
						item.Cidade = dr["cidCidade"].ToString();
						item.UF = dr["ufsUF"].ToString();
						item.CEP = dr["funCEP"].ToString();
						item.Cargo = dr["crgCargo"].ToString();
						item.Comp = dr["funComplemento"].ToString();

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
