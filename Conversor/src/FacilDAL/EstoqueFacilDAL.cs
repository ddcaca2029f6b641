/*
 * Reads stock rows of the store whose lojNum_Filial is 0, joined to their sub-items, either as a
 * count or as pages of Estoque_Atual. Each entry holds the item code and the current, minimum and
 * ideal quantities. listAll can also keep only items registered, readjusted or changed within
 * recent days, and can drop inactive items. count applies only the inactive filter, so with
 * ultimosDias above zero listAll can return fewer rows in total than count reports.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace Conversor.FacilDAL
{
    class EstoqueFacilDAL
    {
        public static Int32 count(Boolean incluirInativos = true)
        {
            Int32 count = 0;
            String query = "SELECT COUNT(*) FROM Estoque " +
                                   "INNER JOIN Lojas ON Estoque.Cod_Loja = Lojas.Cod_Loja\r\n" +
                                   "LEFT JOIN Sub_Itens ON Estoque.Cod_Sub_Item = Sub_Itens.Cod_Sub_Item             \r\n" +
                                   "WHERE lojNum_Filial = 0 ";
            if (!incluirInativos) query += " AND subInativo = 0";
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
        /// Empty text, which is also how a null column reads, becomes zero. Anything else goes to
        /// decimal.Parse in the current culture and throws if it is not a number.
        /// </summary>
        public static decimal VerificaCampoDecimal(String campo)
        {
            return campo == string.Empty ? decimal.Zero : decimal.Parse(campo);
        }

        public static List<Entity.Estoque_Atual> listAll(Int32 initialrow, Int32 finalrow, Int32 ultimosDias = 0, Boolean importInativos = true)
        {
            List<Entity.Estoque_Atual> lista = new List<Entity.Estoque_Atual>();
            // Declared before the loop so the catch can name the item of the row being built.
            // Produto is set first, so a failing quantity reports its own item code.
            Entity.Estoque_Atual obj = new Entity.Estoque_Atual();
            MySqlDataReader reader = null;      
            // With ultimosDias 7, the cutoff is the date seven days before today, written as
            // yyyy-MM-dd, and an item passes if any of its three dates is on or after it. Zero or
            // less adds no filter.
            String ultimosProdutos = ultimosDias <= 0 ? string.Empty : " AND(`sub_itens`.`subDt_Cadastro` >= '" + DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd") + @"'
                            OR `sub_itens`.`subDt_Reajuste` >= '" + DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd") + @"'
                            OR `sub_itens`.`subDt_Alteracao` >= '" + DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd") + @"') ";
            String strInativos = !importInativos? " AND subInativo = 0 " : string.Empty;
            // The subInativo and date tests read columns of the left-joined Sub_Itens, so when
            // either filter is used, a stock row without a sub-item fails it and is dropped. LIMIT
            // skips initialrow rows and returns at most finalrow.
            String query = @"SELECT Estoque.* FROM Estoque 
                                   INNER JOIN Lojas ON Estoque.Cod_Loja = Lojas.Cod_Loja
                                   LEFT JOIN Sub_Itens ON Estoque.Cod_Sub_Item = Sub_Itens.Cod_Sub_Item             
                                   WHERE lojNum_Filial = 0 " + ultimosProdutos + " " + strInativos + @"
                                   ORDER BY  sub_itens.Cod_Sub_Item
                                   LIMIT @InitialRow, @EndRow";
            using (var conn = new MySqlConnection(ConnectionFacilDAL.getCon()))
            {
                try
                {
                    var command = new MySqlCommand(query, conn);
                    command.Parameters.AddWithValue("@InitialRow", initialrow);
                    command.Parameters.AddWithValue("@EndRow", finalrow);
                    command.CommandTimeout = 600;
                    conn.Open();
                    reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        obj = new Entity.Estoque_Atual();
                        obj.Produto = reader["Cod_Sub_Item"].ToString();
                        obj.Qtde = VerificaCampoDecimal(reader["estEstoque_Atual"].ToString());
                        obj.Estoque_Minimo = VerificaCampoDecimal(reader["estEstoque_Min"].ToString());
                        obj.Estoque_Ideal = VerificaCampoDecimal(reader["estEstoque_Ideal"].ToString());
                        lista.Add(obj);
                    }
                 }
                 catch (Exception ex)
                 {
                    throw new Exception("Estoque " + obj.Produto + " erro: " + Entity.Extensions.getExceptionMessage(ex));
                 }
                 finally
                 {
                    conn.Close();
                 }
            }
            return lista;
        }
    }
}
