/*
 * Loads a product's commission bands by product code. getByProduto runs the query, resolves each
 * aliased column to an ordinal once, then calls fill for every row. The ordinals live in static
 * fields shared by both methods, so fill only reads the right columns after getByProduto has set
 * them for the current reader.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Util.Enumerators;
using Util.Extensions;

namespace DAL
{
    public class oldProdutos_ComissaoDAL
    {
        /// <summary>
        /// Column ordinals cached per query. Each getByProduto call overwrites them before its
        /// first row is filled.
        /// </summary>
        static int pc_Ide,
                    pc_Produto__Codigo,
                    pc_Produto__Ide,
                    pc_Margem_Inicial,
                    pc_Margem_Final,
                    pc_Comissao_Perc,
                    pc_Comissao_Valor,
                    pc_Data_Alteracao;

        public static List<Produto_Comissao> getByProduto(string codigo)
        {
            List<Produto_Comissao> list = new List<Produto_Comissao>();
            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    // The quoted aliases such as 'pc.Ide' are exactly the names the GetOrdinal
                    // calls below look up, so renaming either side breaks the other.
                    string cmdSql = @"SELECT 
                                    pc.Ide AS 'pc.Ide',
                                    pc.Produto__Codigo AS 'pc.Produto__Codigo',
                                    pc.Produto__Ide AS 'pc.Produto__Ide',
                                    pc.Margem_Inicial AS 'pc.Margem_Inicial',
                                    pc.Margem_Final AS 'pc.Margem_Final',
                                    pc.Comissao_Perc AS 'pc.Comissao_Perc',
                                    pc.Comissao_Valor AS 'pc.Comissao_Valor',
                                    pc.Data_Alteracao AS 'pc.Data_Alteracao'
                                    FROM Produto_Comissao pc
                                    WHERE pc.Produto__Codigo = @produto__codigo
                                    AND pc.Status <> @status";
                    SqlCommand cmd = new SqlCommand(cmdSql, con);
                    cmd.Parameters.Add("@produto__codigo", SqlDbType.VarChar).Value = codigo;
                    cmd.Parameters.Add("@status", SqlDbType.Int).Value = Registro.Status.TODOS.toInt();
                    con.Open();

                    dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    // Ordinals come from the result schema, so they resolve before the first Read,
                    // even when no rows come back.
                    pc_Ide = dr.GetOrdinal("pc.Ide");
                    pc_Produto__Codigo = dr.GetOrdinal("pc.Produto__Codigo");
                    pc_Produto__Ide = dr.GetOrdinal("pc.Produto__Ide");
                    pc_Margem_Inicial = dr.GetOrdinal("pc.Margem_Inicial");
                    pc_Margem_Final = dr.GetOrdinal("pc.Margem_Final");
                    pc_Comissao_Perc = dr.GetOrdinal("pc.Comissao_Perc");
                    pc_Comissao_Valor = dr.GetOrdinal("pc.Comissao_Valor");
                    pc_Data_Alteracao = dr.GetOrdinal("pc.Data_Alteracao");
                    while (dr.Read())
                    {
                        list.Add(fill(dr));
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
                    con.Close();
                }
            }
            return list;
        }

        /// <summary>
        /// Copies only non-NULL columns. A NULL leaves that property at whatever the
        /// Produto_Comissao constructor set.
        /// </summary>
        private static Produto_Comissao fill(SqlDataReader dr)
        {
            var obj = new Produto_Comissao();

            if (dr[pc_Ide] != DBNull.Value)
                obj.Ide = dr.GetGuid(pc_Ide);
            if (dr[pc_Produto__Codigo] != DBNull.Value)
                obj.Produto__Codigo = dr.GetString(pc_Produto__Codigo);
            if (dr[pc_Produto__Ide] != DBNull.Value)
                obj.Produto__Ide = dr.GetGuid(pc_Produto__Ide);
            if (dr[pc_Margem_Inicial] != DBNull.Value)
                obj.Margem_Inicial = dr.GetDecimal(pc_Margem_Inicial);
            if (dr[pc_Margem_Final] != DBNull.Value)
                obj.Margem_Final = dr.GetDecimal(pc_Margem_Final);
            if (dr[pc_Comissao_Perc] != DBNull.Value)
                obj.Comissao_Perc = dr.GetDecimal(pc_Comissao_Perc);
            if (dr[pc_Comissao_Valor] != DBNull.Value)
                obj.Comissao_Valor = dr.GetDecimal(pc_Comissao_Valor);
            if (dr[pc_Data_Alteracao] != DBNull.Value)
                obj.Data_Alteracao = dr.GetDateTime(pc_Data_Alteracao);

            return obj;
        }
    }
}
