/*
 * Builds and runs two sales reports over stored movements by filling the select, join, where,
 * group-by and parameter list of a fresh RelVendasDAL with SQL fragments, then running it. list
 * returns one row per product and grade, with signed quantity and total, filtered by date, branch,
 * classification, operation, cashier, product and supplier, then loads grades and sorts in memory.
 * widgetVendasDiaria returns one row per day of a range for the logged-in branch, with a
 * zero-default total on days that have no sales. Each SQL filter is added together with the
 * parameter it names, so clauses and parameters must be changed in pairs.
 */
using DAL.Reports;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports.Comercial;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Util.Extensions;

namespace BLL.Reports
{
    public class RelVendasBLL
    {
        private static DAL.Repositorys.MovimentoRepository db = new DAL.Repositorys.MovimentoRepository();

        /// <summary>
        /// Sobrescreve o list da _db, permitindo agrupar o resultado por produto
        /// </summary>
        public static List<Entity.Reports.RelVendas> list(RelVendaProdutoParameter parameter)
        {
            // A new DAL object per call keeps select, where and param from carrying over between
            // reports, since every part below is assigned or appended on this instance.
            RelVendasDAL db = new RelVendasDAL();

            // Item types kept by the final where clause; sale and return are always included, and
            // the additional type is appended below only when IncluirAdicionais is set.
            List<string> TIPOS_VENDA_DEVOLUCAO = new List<string>() { Entity.Movimento_Produto.TIPO.VENDA.toStringDescription(), Entity.Movimento_Produto.TIPO.DEVOLUCAO.toStringDescription() };
            // Additional subtypes allowed when additionals are included; used only by the filter
            // near the end of the where section.
            List<int> TIPOS_VENDA_DEVOLUCAO_VD_AD = new List<int>() { Entity.Adicional.TIPO_ADICIONAL.ADICIONAIS.toInt(), Entity.Adicional.TIPO_ADICIONAL.VENDA_DIRETA.toInt() };

            // Passes the stock flag to the table object before any SQL is built, matching the
            // ExibirEstoque block below that adds the stock column, join and group-by field.
            db.tbl.joinEstoqueAtual = parameter.ExibirEstoque;

            if (parameter.IncluirAdicionais) TIPOS_VENDA_DEVOLUCAO.Add(Entity.Movimento_Produto.TIPO.ADICIONAL.toStringDescription());

            #region SELECT
            // Every plain column here must also appear in the group-by list, or the grouped query
            // fails; the stock column added later follows the same rule.
            db.select = SqlField.get(() => db.tbl.ProdutoDR.Tipo, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Codigo, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Codigo_Ordenacao, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Ide, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Nome, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Fracionado, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Utiliza_Mais_De_2_Casas_Decimais, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Qtde_Decimal, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Preco_Decimal, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide, null) + ",\r\n" +
                        SqlFunction.getSum(() => db.tbl.Qtde,
                                      null,
                                      null,
                                      "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo, null) + 
                                        " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde, null) +
                                        " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde, null) + " * - 1 END", 
                                      true, "", true) + ",\r\n" +
                        SqlFunction.getSum(() => db.tbl.Total, null, null, "(CASE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo, null) + 
                                                           " WHEN 'A' THEN 0 ELSE (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo, null) + 
                                                           " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final, null) + 
                                                           " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final, null) + " * - 1 END) END)",  true, "", true) + "\r\n";
            #endregion

            #region JOIN
            // Inner joins link each item row to its movement and to its product, so item rows
            // without a matching movement or product are not counted.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, 
                              db.tbl.MovimentoDR.TABLE_ALIAS, 
                              () =>  db.tbl.Movimento_ProdutoDR.Movimento__Ide,
                              () => db.tbl.MovimentoDR.Ide,
                              db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, null, null) + "\r\n" +
                      SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, 
                              db.tbl.ProdutoDR.TABLE_ALIAS, 
                              () => db.tbl.Movimento_ProdutoDR.Produto__Ide, 
                              () => db.tbl.ProdutoDR.Ide, "", null, null);
            #endregion

            #region WHERE
            // Picks the date column and the end bound of the range; all branches use the 'IN' and
            // 'FN' suffixes in both the between filter and its two parameters, so the parameter
            // names line up.
            switch (parameter.TipoData)
            {                
                // Movement date filter whose end date is pushed to the end of that day through
                // endOfDay, so movements later on the last day still fall inside the range.
                case Util.Enumerators.TipoData.DATA:
                    db.where = SqlFilter.between(() => db.tbl.MovimentoDR.Data, null, "IN", "FN");
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN", null), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN", null), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
                    break;
                // Filters the same movement date column as DATA, but passes EndDate as given,
                // without the end-of-day adjustment.
                case Util.Enumerators.TipoData.EMISSAO:
                    db.where = SqlFilter.between(() => db.tbl.MovimentoDR.Data, null, "IN", "FN");
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN", null), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN", null), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
                    break;
                // Filters on the item's stock posting date instead of the movement date, again
                // with EndDate as given.
                case Util.Enumerators.TipoData.SAIDA:
                    db.where = SqlFilter.between(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, null, "IN", "FN");
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "IN", null), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "FN", null), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
                    break;
                // Any other TipoData value stops the report with a user-facing message before a
                // query is run.
                default: throw new Util.Exceptions.ExceptionFP("Selecione um tipo de data válido");
            }
            // Common filters appended after the date clause: branch, posted and not reversed
            // movements, status different from the parameter value, sale-or-return operation
            // types, and the item types built above.
            db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo, null, null, false, null) + " AND\r\n" +
                       SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado, null, null, false, null) + " AND\r\n" +
                       SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado, null, null, false, null) + " AND\r\n" +
                       SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status, null, null) + " AND\r\n" +
                       SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Entity.Operacao.getTipoVndDev(), null) + " AND\r\n" +
                       SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, TIPOS_VENDA_DEVOLUCAO, null);

            // Values for the common filters above; the status parameter is Apagado, so together
            // with notEqual the report leaves out deleted movements.
            db.param.AddRange(new List<System.Data.SqlClient.SqlParameter>()
                             {
                                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo, null, null), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado, null, null), System.Data.SqlDbType.Bit, true),
                                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado, null, null), System.Data.SqlDbType.Bit, false),
                                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status, null, null), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
                             });

            // Each optional filter below adds a clause and its parameter only when its value is
            // set: a nonzero code or a nonempty Ide; a zero code or empty Ide means no restriction
            // on that field.
            if (parameter.Classificacao.Classe.Codigo.isNotZero())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.ProdutoDR.Classe, null, null, false, null) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe, null, null), System.Data.SqlDbType.Int, parameter.Classificacao.Classe.Codigo));
            }
            if (parameter.Classificacao.Subclasse.Codigo.isNotZero())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse, null, null, false, null) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse, null, null), System.Data.SqlDbType.Int, parameter.Classificacao.Subclasse.Codigo));
            }
            if (parameter.Classificacao.Grupo.Codigo.isNotZero())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo, null, null, false, null) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo, null, null), System.Data.SqlDbType.Int, parameter.Classificacao.Grupo.Codigo));
            }
            if (parameter.Classificacao.Familia.Codigo.isNotZero())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.ProdutoDR.Familia, null, null, false, null) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia, null, null), System.Data.SqlDbType.Int, parameter.Classificacao.Familia.Codigo));
            }
            // Brand is matched by its unique identifier, so the parameter is typed
            // UniqueIdentifier instead of Int.
            if (parameter.Classificacao.Marca.Ide.isNotEmpty())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca, null, null, false, null) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca, null, null), System.Data.SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
            }
            // Operation and cashier filters act on the movement header, unlike the classification
            // filters above, which act on the product.
            if (parameter.Operacao.Codigo.isNotZero())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.MovimentoDR.Operacao__Codigo, null, null, false, null) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operacao__Codigo, null, null), System.Data.SqlDbType.Int, parameter.Operacao.Codigo));
            }
            if (parameter.OperadorCaixa.Codigo.isNotZero())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.MovimentoDR.Operador__Codigo, null, null, false, null) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operador__Codigo, null, null), System.Data.SqlDbType.Int, parameter.OperadorCaixa.Codigo));
            }
            // Product filter matches the product code as text, so the value is sent as VarChar.
            if (parameter.Produto.getCodigo.isNotEmpty())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.ProdutoDR.Codigo, null, null, false, null) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo, null, null), System.Data.SqlDbType.VarChar, parameter.Produto.getCodigo));
            }
            // Limits the additional subtype to the two values listed above; the condition is ANDed
            // onto the whole where clause, so it applies to every item row in the result.
            if (parameter.IncluirAdicionais)
            {
                db.where += " AND " + SqlFilter.inForInt(() => db.tbl.Movimento_ProdutoDR.Adicional__Tipo, TIPOS_VENDA_DEVOLUCAO_VD_AD, null);
            }
            #endregion

            #region GROPBY
            // Group-by keys: the product fields and grade Ide from the select, plus classification
            // and brand fields, so each output row is one product and grade pair.
            db.groupby = SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Ordenacao, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Ide, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Fracionado, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Utiliza_Mais_De_2_Casas_Decimais, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Preco_Decimal, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Qtde_Decimal, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Classe, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Subclasse, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Grupo, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Familia, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Marca, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo, null) + "\r\n";
            #endregion

            #region OTIMIZACOES
            // With a supplier set, the product is inner joined to one supplier link under the
            // "JOIN" alias, so products with no link to that supplier drop out of the report.
            if (parameter.Fornecedor.Ide.isNotEmpty())
            {
                // The TOP 1 subquery picks a supplier link whose product key matches the item's:
                // the grade code when the product type is GRADE, the plain product code otherwise,
                // and whose supplier is the requested one.
                db.join += "INNER JOIN " + db.tbl.ProdutoDR.Produto_FornecedorDR.customTable_Alias("JOIN") +
                           " ON " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Ide, "JOIN") +
                           " = (SELECT TOP 1 " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Ide, null) +
                           " FROM " + db.tbl.ProdutoDR.Produto_FornecedorDR.TABLE_ALIAS + 
                           " WHERE (((CASE WHEN " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo, null) + 
                           " = '" + Entity.Produto.TIPO.GRADE.toStringDescription() + 
                           "' THEN " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Produto__Codigo_Grade, null) + 
                           " ELSE " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Produto__Codigo, null) + 
                           " END) = (CASE WHEN " + 
                           SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo, null) + " = '" + Entity.Produto.TIPO.GRADE.toStringDescription() + 
                           "' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Produto__Codigo_Grade, null) + 
                           " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Produto__Codigo, null) + " END)) " +
                           "AND (" + SqlFilter.equal(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Cli_For__Ide, null, null, false, null) + ")))";

                // The where clause tests the aliased supplier column, while the subquery tests the
                // unaliased one, so each needs its own parameter name.
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Cli_For__Ide, "JOIN", null, false, null) + ")";

                // Both parameters carry the same supplier Ide; one is named with the "JOIN" alias
                // for the where clause and one without it for the subquery.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Cli_For__Ide, "JOIN", null), System.Data.SqlDbType.UniqueIdentifier, parameter.Fornecedor.Ide));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Cli_For__Ide, null, null), System.Data.SqlDbType.UniqueIdentifier, parameter.Fornecedor.Ide));
            }
            if (parameter.ExibirEstoque)
            {
                // Stock quantity is added after the main select is built, so it is prefixed with a
                // comma here.
                db.select += ", " + SqlField.get(() => db.tbl.EstoqueAtualDR.Qtde, null);
                // Stock rows are matched on product code, branch and grade code together, so each
                // item meets the stock row of its own branch and grade; items without such a row
                // are dropped by the inner join.
                db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.INNER,
                                   db.tbl.EstoqueAtualDR.TABLE_ALIAS,
                                   new List<Expression<Func<int>>>()
                                   {
                                       () => db.tbl.Movimento_ProdutoDR.Produto__Codigo,
                                       () => db.tbl.MovimentoDR.Filial__Codigo,
                                       () => db.tbl.Movimento_ProdutoDR.Produto__Codigo_Grade
                                   },
                                   new List<Expression<Func<int>>>()
                                   {
                                       () => db.tbl.EstoqueAtualDR.Produto,
                                       () => db.tbl.EstoqueAtualDR.Filial,
                                       () => db.tbl.EstoqueAtualDR.Produto__Codigo_Grade
                                   },
                                   "", null, null, false);
                // The stock quantity is not aggregated, so it must join the group-by keys as well.
                db.groupby += ", " + SqlField.tableAndField(() => db.tbl.EstoqueAtualDR.Qtde, null);
            }
            #endregion

            // Runs the assembled query; everything after this point works on the returned rows in
            // memory.
            List<Entity.Reports.RelVendas> list = db.listVendasProdutos();
            #region TRATAMENTO GRADE
            // Grade rows get their grade loaded in one call for the distinct grade Ides instead of
            // one lookup per row.
            if (list.Any(i => i.Movimento_Produto.ProdutoGrade__Ide.isNotEmpty()))
            {
                List<Entity.Reports.RelVendas> tempRelGrade = list.Where(i => i.Movimento_Produto.ProdutoGrade__Ide.isNotEmpty()).ToList();
                List<ProdutoGrade> tempGradeList = ProdutoGradeBLL.listByIde(tempRelGrade.GroupBy(i => i.Movimento_Produto.ProdutoGrade__Ide).Select(i => i.First().Movimento_Produto.ProdutoGrade__Ide).ToList());
                foreach (var relatorioVenda in tempRelGrade)
                {
                    // A grade Ide that listByIde does not return gets an empty ProdutoGrade, so
                    // SelectedGrade is not left null on grade rows.
                    relatorioVenda.Produto.SelectedGrade = tempGradeList.FirstOrDefault(i => i.Ide.Equals(relatorioVenda.Movimento_Produto.ProdutoGrade__Ide)) ?? new ProdutoGrade();
                }
            }
            #endregion

            #region TRATAMENTO ORDEM
            // Quantity and total sort descending, code and name ascending, and the date option
            // sorts by date then cashier code with a missing cashier taken as 0; any other Ordem
            // value keeps the order the query returned.
            if (parameter.Ordem.Equals(RelVendaProdutoParameter.ORDEM_REL_VENDA.QTDE))      list = list.OrderByDescending(i => i.Qtde).ToList();
            else if (parameter.Ordem.Equals(RelVendaProdutoParameter.ORDEM_REL_VENDA.TOTAL)) list = list.OrderByDescending(i => i.Total).ToList();
            else if (parameter.Ordem.Equals(RelVendaProdutoParameter.ORDEM_REL_VENDA.CODIGO))    list = list.OrderBy(i => i.Produto.getCodigo_PadraoFilialOrdenado).ToList();
            else if (parameter.Ordem.Equals(RelVendaProdutoParameter.ORDEM_REL_VENDA.DESCRICAO)) list = list.OrderBy(i => i.Produto.getNome).ToList();
            else if (parameter.Ordem.Equals(RelVendaProdutoParameter.ORDEM_REL_VENDA.ORDEM_DATAE_OPERADOR)) list = list.OrderBy(i => i.Data).ThenBy(i => i.Operador_Caixa?.Codigo ?? 0).ToList();
            #endregion
            return list;
        }


        /// <summary>
        /// Sobrescreve o methodo 'list', pois antes de rodar a consulta eh preenchidas todas as datas do periodo informado.
        /// Rodando a consulta, ela preenche as datas existentes encontradas
        /// </summary>
        public static List<Entity.Reports.RelVendas> widgetVendasDiaria(DateTime datain,DateTime datafn)
        {
            #region instanciando a consulta
            // A new DAL object per call, as in list, so no query parts are shared with earlier
            // calls.
            RelVendasDAL db = new RelVendasDAL();
            #endregion

            #region int das datas iniciais
            // Pre-fills one row per calendar day of the range, so days without sales still appear
            // with the default Total.
            List<Entity.Reports.RelVendas> datasList = new List<Entity.Reports.RelVendas>();

            // Starts one day early because the loop adds a day before storing each date.
            DateTime tempData = datain.AddDays(-1);

            // Each pass moves tempData forward one day and stores its date part; with datain at
            // midnight of day 1 and datafn at midnight of day 3, the loop stores days 1, 2 and 3
            // and stops when tempData equals datafn. A datafn time later than datain's time of day
            // adds one more day.
            while (tempData < datafn)
            {
                datasList.Add(new Entity.Reports.RelVendas()
                {
                    Data = (tempData = tempData.AddDays(1)).Date
                });
            }
            #endregion

            #region parameters adicionais
            // Operation types counted by the widget: sales and returns.
            List<string> tipos_venda_devolucao = new List<string>() {
                Entity.Operacao.TIPO.VENDA.toStringDescription(),
                Entity.Operacao.TIPO.DEVOLUCAO.toStringDescription()
            };
            #endregion

            #region select
            // Total sum is signed by operation type: 'VND' rows add Total_Final and other rows
            // subtract it, so a day with 100 sold and 30 returned gives 70; the date is cast to a
            // date so all movements of one day fall in one group.
            db.select = SqlField.get(() => db.tbl.MovimentoDR.Filial__Codigo, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.MovimentoDR.Efetivado, null) + ",\r\n" +
                        SqlField.get(() => db.tbl.MovimentoDR.Desefetivado, null) + ",\r\n" +
                        SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data, null) + "  AS " + SqlField.asTableAndField(() => db.tbl.Data, null) + ",\r\n" +
                        SqlFunction.getSum(() => db.tbl.Total, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao, null) + " WHEN 'VND' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Total_Final, null) + " ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Total_Final, null) + " * - 1 END", true, "", true) + "\r\n";
            #endregion
            #region JOIN
            // The join part holds only the movement table alias; this query reads from that one
            // table.
            db.join = db.tbl.MovimentoDR.TABLE_ALIAS ?? "";
            #endregion
            #region where
            // Filters the branch, the range by date only, sale and return operations, and posted,
            // non-reversed movements; the 'IN' and 'FN' suffixes match the parameters below.
            db.where = SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo, null, null, false, null) + " AND\r\n" +
                       SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "IN", "FN") + " AND\r\n" +
                       SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, tipos_venda_devolucao, null) + " AND\r\n" +
                       SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado, null, null, false, null) + " AND\r\n" +
                       SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado, null, null, false, null) + "\r\n";
            #endregion
            #region param
            // The branch comes from the logged-in session rather than a caller argument, and the
            // range bounds are passed exactly as received.
            db.param.AddRange(new List<System.Data.SqlClient.SqlParameter>()
                             {
                                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo, null, null), System.Data.SqlDbType.Int, Entity.Login.get.Filial.Codigo),
                                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN", null), System.Data.SqlDbType.DateTime, datain),
                                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN", null), System.Data.SqlDbType.DateTime, datafn),
                                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado, null, null), System.Data.SqlDbType.Bit, true),
                                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado, null, null), System.Data.SqlDbType.Bit, false)
                             });
            #endregion
            #region groupby
            // Groups by branch, the cast date and the two flags, which are all the non-aggregated
            // columns selected above, giving one row per day.
            db.groupby = SqlField.tableAndField(() => db.tbl.MovimentoDR.Filial__Codigo, null) + ",\r\n" +
                         SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.MovimentoDR.Efetivado, null) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.MovimentoDR.Desefetivado, null) + "\r\n";
            #endregion
            #region orderBy
            // Sorts by the cast date column through its output alias.
            db.orderby = SqlOrderBy.ascendingOnlyField(() => db.tbl.Data, null, null) ?? "";
            #endregion

            // Runs the query; its rows hold only the days that had movements.
            List<Entity.Reports.RelVendas> list = db.listForWidget();

            // Copies each day's total onto the pre-filled row with the same date, so the returned
            // list is the full day range and not the query result.
            foreach (var temp in list)
            {
                datasList.Where(i => i.Data == temp.Data).FirstOrDefault().Total = temp.Total;
            }

            return datasList;
        }
    }
}
