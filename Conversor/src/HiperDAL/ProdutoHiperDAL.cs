/*
 * Reads products from the Hiper database and turns each one into an Entity.Produto with its tax
 * class, unit, codes, NCM and prices. count() counts products other than id 0. listAll() returns
 * one page of up to 1000 products ordered by id, joined to their tax rule and optionally limited
 * to products created or changed within the last ultimosDias days. For each positive cost or sale
 * price, listAll() asks BLL.ProdutoPrecoBLL for a price object for that table and fills it with
 * the value read here.
 */
using System;
using Entity;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Conversor.HiperDAL
{
    public class ProdutoHiperDAL
    {
        public static int count()
        {
            var count = 0;

            using (SqlConnection con = new SqlConnection(ConnectionHiperDAL.getCon()))
            {
                try
                {
                    var sql =
                        $@"SELECT COUNT(*) FROM Produto WHERE (id_produto <> '0')";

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
        /// custo and venda are the price tables that the cost and sale prices attach to, and their
        /// Ide values select the price objects. objProd lives outside the loop so the catch block
        /// can name the product being read when an error happened.
        /// </summary>
        public static List<Entity.Produto> listAll(int initialrow, Entity.TabelaPreco custo, Entity.TabelaPreco venda, int ultimosDias = 0)
        {
            List<Entity.Produto> result = new List<Entity.Produto>();
            Entity.Produto objProd = new Entity.Produto();

            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(ConnectionHiperDAL.getCon()))
            {
                try
                {
                    // With ultimosDias 7, the cutoff is today minus seven days as yyyy-MM-dd text,
                    // and a product qualifies when its creation or its last change is on or after
                    // that day. With 0 or less, no filter is added.
                    var where = (ultimosDias > 0) ? " AND (tp.Data_Hora_Cadastro >= '" + DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd") + @"'
                                        OR tp.Data_Hora_Alteracao >= '" + DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd") + @"')" : string.Empty;

                    // CLASSE_DE_IMPOSTO maps the first two characters of the tax rule name to 1
                    // through 7, so a name starting with "60" gives 2; no match gives 1 through
                    // ISNULL. Codigo_Fornecedor1 takes the internal reference when it is not empty
                    // and otherwise the first barcode longer than 7 characters. The inner join
                    // leaves out products without a row in regra_tributacao_produto.
                    var sql =
                        $@"SELECT
                        tp.id_produto,
                        tp.nome,
                        ISNULL(CASE
                        WHEN(select SUBSTRING(nome, 1, 2) from regra_tributacao WHERE id_regra_tributacao = t1.id_regra_tributacao) = '00' THEN 1-- COLOCAR ID DA CLASSE DE IMPOSTO
                        WHEN(select SUBSTRING(nome, 1, 2) from regra_tributacao WHERE id_regra_tributacao = t1.id_regra_tributacao) = '60' THEN 2-- COLOCAR ID DA CLASSE DE IMPOSTO
                        WHEN(select SUBSTRING(nome, 1, 2) from regra_tributacao WHERE id_regra_tributacao = t1.id_regra_tributacao) = '40' THEN 3-- COLOCAR ID DA CLASSE DE IMPOSTO
                        WHEN(select SUBSTRING(nome, 1, 2) from regra_tributacao WHERE id_regra_tributacao = t1.id_regra_tributacao) = '41' THEN 4-- COLOCAR ID DA CLASSE DE IMPOSTO
                        WHEN(select SUBSTRING(nome, 1, 2) from regra_tributacao WHERE id_regra_tributacao = t1.id_regra_tributacao) = '10' THEN 5-- COLOCAR ID DA CLASSE DE IMPOSTO
                        WHEN(select SUBSTRING(nome, 1, 2) from regra_tributacao WHERE id_regra_tributacao = t1.id_regra_tributacao) = '20' THEN 6-- COLOCAR ID DA CLASSE DE IMPOSTO
                        WHEN(select SUBSTRING(nome, 1, 2) from regra_tributacao WHERE id_regra_tributacao = t1.id_regra_tributacao) = '70' THEN 7-- COLOCAR ID DA CLASSE DE IMPOSTO
                        END, 1) AS CLASSE_DE_IMPOSTO,
                        ISNULL((select u.sigla from unidade_medida u where u.id_unidade_medida = tp.id_unidade_medida), 'UN') as UNIDADE,
                        tp.preco_custo,
                        tp.preco_venda,
                        tp.markup_varejo,
                        ISNULL(CASE
                        WHEN COALESCE(tp.referencia_interna_produto, '') = '' THEN(select top 1 b.codigo_barras from produto_sinonimo b where len(b.codigo_barras) > 7 and b.id_produto = tp.id_produto)
                        ELSE COALESCE(tp.referencia_interna_produto,'') END, '') AS Codigo_Fornecedor1,
                        (select top 1 b.codigo_barras from produto_sinonimo b where len(b.codigo_barras) > 7 and b.id_produto = tp.id_produto) AS Codigo_EAN,
                        tp.id_marca_produto,
                        COALESCE((select TOP 1 quantidade from view_hiperpdv_saldo_estoque where view_hiperpdv_saldo_estoque.id_produto = tp.id_produto),0) AS ESTOQUE,
                        tp.id_ncm
                        FROM PRODUTO tp
                        INNER JOIN regra_tributacao_produto t1 ON t1.id_produto = tp.id_produto

                        WHERE (tp.id_produto <> '0') {where} ORDER BY tp.id_produto
                        OFFSET @InitialRow ROWS FETCH NEXT 1000 ROWS ONLY";

                    SqlCommand cmd = new SqlCommand(sql, con);
                    cmd.Parameters.AddWithValue("@InitialRow", initialrow);
                    con.Open();

                    dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        objProd = new Entity.Produto();
                        objProd.Codigo = dr["id_produto"].ToString();
                        objProd.Nome = (dr["nome"].ToString());
                        // A product without a brand keeps the default brand code.
                        if (dr["id_marca_produto"] != DBNull.Value)
                            objProd.objMarca.Codigo = int.Parse(dr["id_marca_produto"].ToString());
                        // Because of the ISNULL in the query, this column always holds a number
                        // from 1 to 7 for int.Parse.
                        objProd.ClasseImposto.Codigo = int.Parse(dr["CLASSE_DE_IMPOSTO"].ToString());
                        objProd.Unidade.Unidade = (dr["UNIDADE"].ToString());
                        objProd.Codigo_Fabricante1 = (dr["Codigo_Fornecedor1"].ToString());
                        // The query returns only barcodes longer than 7 characters. A 13-character
                        // one is kept as the EAN, and any other length, including the empty text
                        // of a missing barcode, goes to Codigo_Fabricante2.
                        var cEAN = dr["Codigo_EAN"].ToString();
                        if (cEAN.Length == 13)
                            objProd.Codigo_EAN = cEAN;
                        else
                            objProd.Codigo_Fabricante2 = cEAN;

                        // Dots are removed, so "1234.56.78" becomes "12345678".
                        objProd.NCM = dr["id_ncm"].ToString().Replace(".", "").Trim();

                        var pcusto = FacilDAL.ProdutoFacilDAL.VerificaCampoDecimal(dr["preco_custo"].ToString());
                        var pvenda = FacilDAL.ProdutoFacilDAL.VerificaCampoDecimal(dr["preco_venda"].ToString());
                        var mvarejo = FacilDAL.ProdutoFacilDAL.VerificaCampoDecimal(dr["markup_varejo"].ToString());

                        // The margin is the markup over cost in percent: cost 10 and sale 15 give
                        // ((15 - 10) / 10) * 100 = 50. It is computed only when cost is positive,
                        // which also keeps the division away from zero.
                        if (pcusto > 0)
                        {
                            objProd.Margem = ((pvenda - pcusto) / pcusto) * 100;
                            var objPrecoCusto = BLL.ProdutoPrecoBLL.get(objProd.Codigo, custo.Ide);
                            objPrecoCusto.TabelaPreco = custo;
                            objPrecoCusto.Produto__Codigo = objProd.Codigo;
                            objPrecoCusto.Preco = pcusto;
                            objProd.Precos.Add(objPrecoCusto);
                        }

                        // A sale price of zero or less adds no sale entry. A positive one uses the
                        // retail markup as its margin when that is above zero, and otherwise the
                        // margin computed from cost.
                        if (pvenda > 0)
                        {
                            var objPrecoVenda = BLL.ProdutoPrecoBLL.get(objProd.Codigo, venda.Ide);
                            objPrecoVenda.TabelaPreco = venda;
                            objPrecoVenda.Produto__Codigo = objProd.Codigo;
                            objPrecoVenda.Preco = pvenda;
                            objPrecoVenda.Margem = (mvarejo > 0)?mvarejo:objProd.Margem;
                            objProd.Precos.Add(objPrecoVenda);
                        }

                        result.Add(objProd);
                    }
                }
                catch (Exception e)
                {
                    // Any error is replaced by a new Exception whose text holds the code of the
                    // current objProd and the message from getExceptionMessage.
                    throw new Exception("Produto " + objProd.Codigo + " erro: " + e.getExceptionMessage());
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
