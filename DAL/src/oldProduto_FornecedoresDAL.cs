/*
 * Loads a product's supplier links with plain ADO.NET, outside the repository base. getByProduto
 * opens its own connection and runs a parameterised query that skips rows whose status is
 * Excluido. It stores each column's ordinal in static fields, then has fill map every row through
 * those fields. fill therefore works only after getByProduto has set the ordinals.
 */
using Entity;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using Util.Enumerators;
using Util.Extensions;

namespace DAL
{
    public class oldProduto_FornecedoresDAL
    {
        /// <summary>
        /// Column ordinals shared by every call: getByProduto writes them and fill reads them. The
        /// column list is fixed, so each call writes the same values.
        /// </summary>
        static int pf_Ide,
               pf_Produto__Codigo,
               pf_Produto__Ide,
               pf_Cli_For__Codigo,
               pf_Codigo_Fornecedor,
               pf_Cli_For__Ide,
               pf_Data_Alteracao,
               pf_Status,
               pf_Caixa_Com;
        /// <summary>
        /// Each column is null-checked, so a NULL leaves that property at its default instead of
        /// making a typed getter throw.
        /// </summary>
        private static Produto_Fornecedores fill(SqlDataReader dr)
        {
            Produto_Fornecedores o = new Produto_Fornecedores();
            if (dr[pf_Ide] != DBNull.Value) o.Ide = dr.GetGuid(pf_Ide);
            if (dr[pf_Produto__Codigo] != DBNull.Value) o.Produto__Codigo = dr.GetString(pf_Produto__Codigo);
            if (dr[pf_Produto__Ide] != DBNull.Value) o.Produto__Ide = dr.GetGuid(pf_Produto__Ide);
            if (dr[pf_Cli_For__Codigo] != DBNull.Value) o.Cli_For__Codigo = dr.GetInt64(pf_Cli_For__Codigo);
            if (dr[pf_Codigo_Fornecedor] != DBNull.Value) o.Codigo_Fornecedor = dr.GetString(pf_Codigo_Fornecedor);
            if (dr[pf_Cli_For__Ide] != DBNull.Value) o.Cli_For__Ide = dr.GetGuid(pf_Cli_For__Ide);
            if (dr[pf_Data_Alteracao] != DBNull.Value) o.Data_Alteracao = dr.GetDateTime(pf_Data_Alteracao);
            if (dr[pf_Status] != DBNull.Value) o.Status = dr.GetInt32(pf_Status);
            if (dr[pf_Caixa_Com] != DBNull.Value) o.Caixa_Com = dr.GetDecimal(pf_Caixa_Com);
            return o;
        }

        public static List<Produto_Fornecedores> getByProduto(string codigo)
        {
            List<Produto_Fornecedores> l = new List<Produto_Fornecedores>();
            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    // Each column is aliased with its 'pf.' prefix, and GetOrdinal below looks
                    // columns up by those exact alias names.
                    string sql = @"SELECT 
                                    pf.Ide AS 'pf.Ide',
                                    pf.Produto__Codigo AS 'pf.Produto__Codigo',
                                    pf.Produto__Ide AS 'pf.Produto__Ide',
                                    pf.Cli_For__Codigo AS 'pf.Cli_For__Codigo',
                                    pf.Codigo_Fornecedor AS 'pf.Codigo_Fornecedor',
                                    pf.Cli_For__Ide AS 'pf.Cli_For__Ide',
                                    pf.Data_Alteracao AS 'pf.Data_Alteracao',
                                    pf.Status AS 'pf.Status',
                                    pf.Caixa_Com AS 'pf.Caixa_Com'
                                    FROM Produto_Fornecedores pf
                                    WHERE pf.Produto__Codigo = @produto__codigo
                                    AND pf.Status <> @status";
                    SqlCommand cmd = new SqlCommand(sql, con);
                    // The product code is sent as a VarChar parameter rather than concatenated
                    // into the SQL.
                    cmd.Parameters.Add("@produto__codigo", System.Data.SqlDbType.VarChar).Value = codigo;
                    // Rows in the deleted status are excluded, using the enum's integer value as
                    // the parameter.
                    cmd.Parameters.Add("@status", System.Data.SqlDbType.Int).Value = EnumExtension.toInt(Registro.Status.Excluido);
                    con.Open();
                    // CloseConnection makes closing the reader also close con.
                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    pf_Ide = dr.GetOrdinal("pf.Ide");
                    pf_Produto__Codigo = dr.GetOrdinal("pf.Produto__Codigo");
                    pf_Produto__Ide = dr.GetOrdinal("pf.Produto__Ide");
                    pf_Cli_For__Codigo = dr.GetOrdinal("pf.Cli_For__Codigo");
                    pf_Codigo_Fornecedor = dr.GetOrdinal("pf.Codigo_Fornecedor");
                    pf_Cli_For__Ide = dr.GetOrdinal("pf.Cli_For__Ide");
                    pf_Data_Alteracao = dr.GetOrdinal("pf.Data_Alteracao");
                    pf_Status = dr.GetOrdinal("pf.Status");
                    pf_Caixa_Com = dr.GetOrdinal("pf.Caixa_Com");
                    while (dr.Read())
                    {
                        l.Add(fill(dr));
                    }

                }
                catch
                {
                    throw;
                }
                finally
                {
                    // dr is still null if the query throws before ExecuteReader, so the Close
                    // call here is made only once the reader exists.
                    if (dr != null) dr.Close();
                    // Closing con again after the reader has closed it is harmless; it also covers
                    // a failure that happens before the reader exists.
                    con.Close();
                }
            }
            // If no rows match, the result is an empty list.
            return l;
        }
    }
}
