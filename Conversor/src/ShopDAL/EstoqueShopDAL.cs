/*
 * Reads the stock rows of one Filial from Estoque_Atual, joined to Produtos, leaving out product
 * '0'. count(filial) gives the total, and listAll(filial, initialrow) returns pages of up to 1000
 * Estoque_Atual objects ordered by Ordem. Both queries use the same inner join and filters. Stock
 * rows without a matching product are neither counted nor listed, so the total matches what paging
 * reaches.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Conversor.ShopDAL
{
    public class EstoqueShopDAL
    {
        /// <summary>
        /// COntar o total de registros da tabela da filial informada, sem o produto 0 que é uitilizado pelos sistemas.
        /// </summary>
        /// <ide2>1.7.09</ide2>
        /// <returns></returns>
        public static int count(int filial)
        {
            int retorno = 0;
            using (var con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    // Produto is compared with the text '0', the same way listAll filters it.
                    string sSQL = @"SELECT COUNT(*) FROM Estoque_Atual INNER JOIN
                        Produtos ON Estoque_Atual.Produto = Produtos.Codigo 
                        WHERE (Estoque_Atual.Produto <> '0') 
                        AND (Estoque_Atual.Filial = @Filial)";
                    cmd.CommandText = sSQL;
                    cmd.Parameters.AddWithValue("@Filial", filial);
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
        /// Listar todos os registros da tabela da filial informada. Produto 0 não é exibido.
        /// </summary>
        /// <ide2>1.7.09</ide2>
        /// <returns></returns>
        public static List<Entity.Estoque_Atual> listAll(int filial, int initialrow)
        {
            List<Entity.Estoque_Atual> retorno = new List<Entity.Estoque_Atual>();
            SqlDataReader reader = null;
            using (var con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    // Selecting both tables' columns lets one reader fill the stock figures and
                    // the Tamanho and Cor values read below. Paging works as elsewhere: 1500 rows
                    // give 1000 at initialrow 0 and 500 at initialrow 1000.
                    cmd.CommandText = @"SELECT Estoque_Atual.*, Produtos.*
                            FROM  Estoque_Atual INNER JOIN 
                            Produtos ON Estoque_Atual.Produto = Produtos.Codigo  
                            WHERE (Produto <> '0') AND (Filial = @Filial)
                            ORDER BY Ordem
                            OFFSET @InitialRow ROWS FETCH NEXT 1000 ROWS ONLY";
                    cmd.Parameters.AddWithValue("@InitialRow", initialrow);
                    cmd.Parameters.AddWithValue("@Filial", filial);
                    cmd.Connection = con;
                    con.Open();
                    reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (reader.Read())
                    {
                        Entity.Estoque_Atual obj = new Entity.Estoque_Atual();
                        obj.Filial = int.Parse(reader["Filial"].ToString());
                        obj.Produto = reader["Produto"].ToString();
                        // The quantity comes from the column named Estoque_Atual, which is also
                        // the table's name. A NULL in any of these numeric or date columns becomes
                        // an empty string and makes Parse throw.
                        obj.Qtde = decimal.Parse(reader["Estoque_Atual"].ToString());
                        obj.Estoque_Minimo = decimal.Parse(reader["Estoque_Minimo"].ToString());
                        obj.Estoque_Ideal = decimal.Parse(reader["Estoque_Ideal"].ToString());
                        obj.Data_Alteracao = DateTime.Parse(reader["Ultima_Data"].ToString());
                        // Every row read here is marked as Iniciado.
                        obj.Iniciado = true;
                        obj.Tamanho = int.Parse(reader["Tamanho"].ToString());
                        obj.Cor = int.Parse(reader["Cor"].ToString());
                        // When Cor or Tamanho is above 0, Produto__Codigo_Grade is Produto
                        // followed by Tamanho and Cor, each padded to four digits. Produto 123,
                        // Tamanho 2 and Cor 15 give 12300020015. With both at 0, the property
                        // keeps its default.
                        if (obj.Cor > 0 || obj.Tamanho > 0)
                            obj.Produto__Codigo_Grade = obj.Produto + obj.Tamanho.ToString("0000") + obj.Cor.ToString("0000");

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
