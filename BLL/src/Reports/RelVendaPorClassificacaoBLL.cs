/*
 * Builds and runs one grouped SQL query that totals sold quantity and value per product for a
 * single branch and date range. The query is set up as text pieces on the DAL object: select
 * columns, joins, where clause, named parameters and group by list. One branch chosen by the
 * grouping option may then add a classification code and name to the select, join and group by
 * pieces. Only after every piece is in place does the final call combine them, run the query and
 * return the report rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DAL.Reports;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Util.Enumerators;
using System.Data;
using Entity.Parameters.Reports;

namespace BLL.Reports
{
    /// <summary>
    /// Has no state of its own; every query piece lives on the DAL object made inside the call.
    /// </summary>
    public class RelVendaPorClassificacaoBLL
    {
        /// <summary>
        /// Reads the branch code, the start and end dates and the grouping option from the
        /// parameter. If the grouping option matches none of the five checked values, the rows
        /// carry no classification columns.
        /// </summary>
        public static List<RelVendaPorClassificacao> list(RelVendaPorClassificacaoParameter parameter)
        {
            // The brace after this line opens a plain block scope, not an object initializer, so
            // every later step works on the same db instance.
            var db = new RelVendaPorClassificacaoDAL(); {
 
                // Each sum turns values negative unless the movement type is 'S'. For example, an
                // 'S' movement with quantity 3 and another movement type with quantity 1 for the
                // same product give 3 + (-1) = 2. The value sum works the same way on Valor_Final.
                // The sums are tied to the Qtde and Valor fields of the report row.
                db.select = SqlField.get(() => db.tbl.ProdutoDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Tipo) + @",
                           " + SqlField.get(() => db.tbl.MovimentoProdutoDR.Filial__Codigo) + @",
                           " + SqlField.get(() => db.tbl.MovimentoProdutoDR.Produto__Codigo) + @",
                           " + SqlField.get(() => db.tbl.EstoqueDR.Qtde) + @",
                           " + SqlFunction.getSum(() => db.tbl.Qtde, null, null, @"CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + @" WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Qtde) + @" ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Qtde) + @" * - 1 END", true, "", true) + @", 
                           " + SqlFunction.getSum(() => db.tbl.Valor, null, null, @"CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + @" WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final) + @" ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final) + @" * - 1 END", true, "", true) + @"
                           ";

                // Both inner joins drop any movement item that has no matching movement or
                // product. The stock join matches on both product and the movement's branch, so
                // stock comes from the branch being reported. Because it is a left join, a product
                // with no stock record still appears, with a null stock quantity.
                db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Movimento__Ide,() => db.tbl.MovimentoDR.Ide, db.tbl.MovimentoProdutoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS,() => db.tbl.MovimentoProdutoDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo) + @" 
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.EstoqueDR.TABLE_ALIAS, new List<Expression<Func<int>>>() { () => db.tbl.MovimentoProdutoDR.Produto__Codigo, () => db.tbl.MovimentoDR.Filial__Codigo }, new List<Expression<Func<int>>>() { () => db.tbl.EstoqueDR.Produto, () => db.tbl.EstoqueDR.Filial }) + @"
                        ";

                // Each filter here writes a named placeholder, and its value is added to db.param
                // below under the name SqlFilter.get makes for the same field. The two lists limit
                // the rows to the listed operation types and item types. If a filter is added here
                // without a matching parameter, the query has an undefined placeholder.
                db.where = SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND 
                          " + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data) + @" AND 
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND 
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, new List<string>()
                        {
                          EnumExtension.toStringDescription(Operacao.TIPO.VENDA_DE_MERCADORIA),
                          EnumExtension.toStringDescription(Operacao.TIPO.SUBTRACAO_DO_ESTOQUE_FISCAL)
                        }) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoProdutoDR.Tipo, new List<string>()
                        {
                          EnumExtension.toStringDescription(Movimento_Produto.TIPO.VENDA_CONSUMIDOR),
                          EnumExtension.toStringDescription(Movimento_Produto.TIPO.VENDA_NORMAL)
                        });

                // A new list is needed each time because the placeholders above have no values
                // until these entries are added.
                db.param = new List<SqlParameter>();
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
                // The "IN" and "FN" suffixes name the lower and upper bounds that betweenOnlyDate
                // uses. They must stay the same in both places.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                // The end date goes through endOfDay so the upper bound covers movements recorded
                // later on the last day of the range, not only up to its start.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
                // Together with the next parameter, this keeps only movements with Efetivado true
                // and Desefetivado false.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false));
                // Excludes deleted movements.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()));

                // The group by list must repeat every column selected outside the two sums,
                // including the stock quantity. Otherwise SQL Server rejects the query. The select
                // list uses SqlField.get, while this list uses the table-qualified names.
                db.groupby = SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Ordenacao)  + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1)  + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao)  + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2)  + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao)  + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN)  + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao)  + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome)  + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo)  + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Filial__Codigo)  + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Produto__Codigo)  + @",
                            " + SqlField.tableAndField(() => db.tbl.EstoqueDR.Qtde)  + @"
                           ";

                #region CASO HOUVE CLASSIFICAÇÃO
 
                // Every branch adds its code and name under the same two aliases,
                // CodigoClassificacao and NomeClassificacao, so the rows have the same shape
                // whichever grouping is chosen. It also adds those columns to the group by list,
                // which the aggregate query requires. Each branch uses a left join, so products
                // with no classification stay in the report with a null code and name.
                if (parameter.Agrupamento.Equals(RelVendaPorClassificacao.AGRUPAMENTO.CLASSE))
                {
                    db.select += @", " + SqlField.tableAndField(() => db.tbl.ClasseDR.Codigo) + " AS " + SqlField.asTableAndField(() => db.tbl.CodigoClassificacao) + @", 
                                  " + SqlField.tableAndField(() => db.tbl.ClasseDR.Nome) + " AS " + SqlField.asTableAndField(() => db.tbl.NomeClassificacao);
                    db.join += SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.ClasseDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Classe, () => db.tbl.ClasseDR.Codigo);
                    db.groupby += @", " + SqlField.tableAndField(() => db.tbl.ClasseDR.Codigo) + @", 
                                   " + SqlField.tableAndField(() => db.tbl.ClasseDR.Nome);
                }
                else if (parameter.Agrupamento.Equals(RelVendaPorClassificacao.AGRUPAMENTO.SUBCLASSE))
                {
                    // The subclass branch follows the same pattern as the class branch, using the
                    // product's Subclasse field.
                    db.select += @", " + SqlField.tableAndField(() => db.tbl.SubclasseDR.Codigo) + " AS " + SqlField.asTableAndField(() => db.tbl.CodigoClassificacao) + @", 
                                  " + SqlField.tableAndField(() => db.tbl.SubclasseDR.Nome) + " AS " + SqlField.asTableAndField(() => db.tbl.NomeClassificacao);
                    db.join += SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.SubclasseDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Subclasse, () => db.tbl.SubclasseDR.Codigo);
                    db.groupby += @", " + SqlField.tableAndField(() => db.tbl.SubclasseDR.Codigo) + @", 
                                   " + SqlField.tableAndField(() => db.tbl.SubclasseDR.Nome);
                }
                else if (parameter.Agrupamento.Equals(RelVendaPorClassificacao.AGRUPAMENTO.GRUPO))
                {
                    // The group branch takes its code and name from the product's Grupo link.
                    db.select += @", " + SqlField.tableAndField(() => db.tbl.GrupoDR.Codigo) + @" AS " + SqlField.asTableAndField(() => db.tbl.CodigoClassificacao) + @",
                                  " + SqlField.tableAndField(() => db.tbl.GrupoDR.Nome) + @" AS " + SqlField.asTableAndField(() => db.tbl.NomeClassificacao);
                    db.join += SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.GrupoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Grupo, () => db.tbl.GrupoDR.Codigo);
                    db.groupby += @", " + SqlField.tableAndField(() => db.tbl.GrupoDR.Codigo) + @", 
                                   " + SqlField.tableAndField(() => db.tbl.GrupoDR.Nome);
                }
                else if (parameter.Agrupamento.Equals(RelVendaPorClassificacao.AGRUPAMENTO.FAMILIA))
                {
                    // The family branch takes its code and name from the product's Familia link.
                    db.select += @", " + SqlField.tableAndField(() => db.tbl.FamiliaDR.Codigo) + @" AS " + SqlField.asTableAndField(() => db.tbl.CodigoClassificacao) + @",
                                  " + SqlField.tableAndField(() => db.tbl.FamiliaDR.Nome) + @" AS " + SqlField.asTableAndField(() => db.tbl.NomeClassificacao);
                    db.join += SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.FamiliaDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Familia, () => db.tbl.FamiliaDR.Codigo);
                    db.groupby += @", " + SqlField.tableAndField(() => db.tbl.FamiliaDR.Codigo) + @", 
                                   " + SqlField.tableAndField(() => db.tbl.FamiliaDR.Nome);
                }
                else if (parameter.Agrupamento.Equals(RelVendaPorClassificacao.AGRUPAMENTO.MARCA))
                {
                    db.select += @", " + SqlField.tableAndField(() => db.tbl.MarcaDR.Codigo) + " AS " + SqlField.asTableAndField(() => db.tbl.CodigoClassificacao) + @", 
                                  " + SqlField.tableAndField(() => db.tbl.MarcaDR.Nome) + " AS " + SqlField.asTableAndField(() => db.tbl.NomeClassificacao);
                    // Unlike the other branches, the brand is matched on MarcaDR.Ide, yet the code
                    // column selected and grouped is MarcaDR.Codigo.
                    db.join += SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.MarcaDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Marca, () => db.tbl.MarcaDR.Ide);
                    db.groupby += @", " + SqlField.tableAndField(() => db.tbl.MarcaDR.Codigo) + @", 
                                   " + SqlField.tableAndField(() => db.tbl.MarcaDR.Nome);
                }
                #endregion

                // Runs the query built from the select, join, where, parameter and group by pieces
                // set above, and returns one row per group.
                return db.listJoinGroupBy();
            }
        }
    }
}
