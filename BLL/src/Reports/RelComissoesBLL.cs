/*
 * Builds and runs commission report queries by filling the select, join, where, parameter,
 * group-by and order-by strings of data-access objects with SQL fragments from helper classes,
 * then calling their list methods. The widget query sums signed item values per salesperson for
 * the logged-in branch. The commissioned-client listing runs one base query twice, once per
 * commissioned-client slot on the movement. A chain of private helpers builds that base, and its
 * where clause and parameter list must branch on the same conditions so every placeholder gets a
 * value.
 */
using DAL.Reports;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Util.Enumerators;
using Util.Extensions;

namespace BLL.Reports
{
    public class RelComissoesBLL
    {
        /// <summary>
        /// Returns net sales per salesperson between datain and datafn for the logged-in branch,
        /// ordered by the summed value descending. datafn is bound as given, so if it is at
        /// midnight, movements later on that day fall outside the range.
        /// </summary>
        public static List<RelComissoes> widgetVendasPorFuncionario(DateTime datain, DateTime datafn)
        {
            var db = new RelComissoesDAL();

            // Items of type 'S' add their final value and any other type subtracts it, so a 100
            // sale and a 40 return in the same group sum to 60. The plain columns here must match
            // the group-by list below.
            db.select = SqlField.get(() => db.tbl.MovimentoDR.Efetivado) + @",
                           " + SqlField.get(() => db.tbl.MovimentoDR.Desefetivado) + @",
                           " + SqlField.get(() => db.tbl.Movimento_ProdutoDR.Filial__Codigo) + @",
                           " + SqlField.get(() => db.tbl.FuncionarioDR.Codigo) + @",
                           " + SqlField.get(() => db.tbl.FuncionarioDR.Nome) + @",
                           " + SqlFunction.getSum(() => db.tbl.Valor, null, null, @"CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + @" WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + @" ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + @" * - 1 END") + @"
                          ";

            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.FuncionarioDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Vendedor__Ide, () => db.tbl.FuncionarioDR.Ide) + @"
                        ";

            // Keeps movements in the date range with a sale or return operation and input or
            // output item types. They must also be not cancelled, effected and not undone, and
            // belong to one branch. The placeholders named by these filters are filled by the
            // parameters built below.
            db.where = SqlFilter.between(() => db.tbl.MovimentoDR.Data, null, "IN", "FN") + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Movimento.tipoOperacaoVendaOuDevolucao()) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Movimento_Produto.getTipoEntradaSaida()) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @"
                         ";

            // Each parameter name is built from the same field and suffix as its filter, such as
            // Data with "IN" and "FN" for the between range. A filter without a matching entry
            // here would have no value when the query runs. Status is bound to CANCELADO for the
            // not-equal filter, so cancelled movements are excluded.
            db.param.AddRange(new List<SqlParameter>
            {
                SqlDbParameter.create( SqlFilter.get( () => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, datain ),
                SqlDbParameter.create( SqlFilter.get( () => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, datafn ),
                SqlDbParameter.create( SqlFilter.get( () => db.tbl.MovimentoDR.Efetivado ), System.Data.SqlDbType.Bit, true ),
                SqlDbParameter.create( SqlFilter.get( () => db.tbl.MovimentoDR.Desefetivado ), System.Data.SqlDbType.Bit, false ),
                SqlDbParameter.create( SqlFilter.get( () => db.tbl.MovimentoDR.Filial__Codigo ), System.Data.SqlDbType.Int, Login.get.Filial.Codigo ),
                SqlDbParameter.create( SqlFilter.get( () => db.tbl.MovimentoDR.Status ), System.Data.SqlDbType.Int, Registro.Status.CANCELADO.toInt() )
            });

            db.groupby = SqlField.tableAndField(() => db.tbl.MovimentoDR.Efetivado) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Desefetivado) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Filial__Codigo) + @",
                            " + SqlField.tableAndField(() => db.tbl.FuncionarioDR.Codigo) + @",
                            " + SqlField.tableAndField(() => db.tbl.FuncionarioDR.Nome) + @"
                           ";

            // The fallback to an empty string keeps orderby non-null if the helper returns null.
            db.orderby = SqlOrderBy.descendingOnlyField(() => db.tbl.Valor) ?? "";

            return db.listForWidget();
        }

        /// <summary>
        /// Listar Comissões de Clientes Comissionados.
        /// * Agrupar na consulta pois nao deu para fazer na view.
        /// </summary>
        public static List<RelComissoesClienteComissionado> listComissoesClienteComissionado(RelComissaoParameter parameter)
        {
            //Lista de Comissao Comissionado 1
            var db = createDalForClienteComissionado(parameter);

            // The base select ends with a comma, so this sum completes it. It applies the same
            // sign rule as the value column to commission 1: a 5 commission on an 'S' item adds 5,
            // and on any other item it subtracts 5.
            db.select += SqlFunction.getSum(() => db.tbl.ComissaoFinal, null, null, @"CASE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo) + @" WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.ValorComissaoComissionado1) + @" ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.ValorComissaoComissionado1) + @" * - 1 END");

            // The commissioned client is joined under the shared alias used by the select,
            // group-by and optional where filter, so those fragments resolve to commissioned
            // client 1 here. A LEFT JOIN keeps movements with no client in this slot, with empty
            // commissioned-client columns, unless the client filter is on.
            db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.ClienteComissionadoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.ClienteComissionado1__Ide, () => db.tbl.ClienteComissionadoDR.Ide, "", null, db.tbl.ALIAS_COMISSIONADO);

            var list = db.listJoinGroupBy();

            //Lista de Comissao Comissionado 2
            db = createDalForClienteComissionado(parameter);

            // A fresh DAL is needed here, because += would otherwise append a second sum and a
            // second join onto the first query's strings.
            db.select += SqlFunction.getSum(() => db.tbl.ComissaoFinal, null, null, @"CASE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo) + @" WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.ValorComissaoComissionado2) + @" ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.ValorComissaoComissionado2) + @" * - 1 END");

            // This is the same join as above but on slot 2, so the shared alias now resolves to
            // commissioned client 2.
            db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.ClienteComissionadoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.ClienteComissionado2__Ide, () => db.tbl.ClienteComissionadoDR.Ide, "", null, db.tbl.ALIAS_COMISSIONADO);

            // The results are concatenated, not merged: a movement with both slots filled yields a
            // row in each part, and slot 1 rows come first.
            list.AddRange(db.listJoinGroupBy());

            return list;
        }

        /// <summary>
        /// Builds the shared part of the commissioned-client query. The select and join are left
        /// open for the caller to extend. The where clause and parameters are built from the same
        /// parameter object, so the date and client branches chosen in each match.
        /// </summary>
        private static RelComissoesClienteComissionadoDAL createDalForClienteComissionado(RelComissaoParameter parameter)
        {
            var db = new RelComissoesClienteComissionadoDAL();

            db.select = selectForComissionado(db);

            db.join = joinForComissionado(db);

            db.where = whereForComissionado(db, parameter);

            db.param = paramForComissionado(db, parameter);

            db.groupby = groupByForComissionado(db);

            return db;
        }

        private static string selectForComissionado(RelComissoesClienteComissionadoDAL db)
        {
            // The select ends with a trailing comma after the value sum, so a caller must append
            // another select column before running the query. Every plain column here reappears in
            // groupByForComissionado.
            return SqlField.get(() => db.tbl.MovimentoDR.Data) + @",
                      " + SqlField.get(() => db.tbl.MovimentoDR.Sequencia) + @",
                      " + SqlField.get(() => db.tbl.ClienteComissionadoDR.Codigo, db.tbl.ALIAS_COMISSIONADO) + @",
                      " + SqlField.get(() => db.tbl.ClienteComissionadoDR.Nome, db.tbl.ALIAS_COMISSIONADO) + @",
                      " + SqlField.get(() => db.tbl.ClienteDR.Codigo) + @",
                      " + SqlField.get(() => db.tbl.ClienteDR.Nome) + @",
                      " + SqlFunction.getSum(() => db.tbl.ValorFinal, null, null, @"CASE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo) + @" WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + @" ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + @" * - 1 END") + @",
                     ";
        }

        private static string joinForComissionado(RelComissoesClienteComissionadoDAL db)
        {
            // Item rows are the base table. The movement is LEFT joined to them, and the
            // movement's customer/supplier is then INNER joined, which drops items whose movement
            // has no match.
            return SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.MovimentoDR.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.MovimentoDR.Cli_ForDR.Ide);
        }

        private static string whereForComissionado(RelComissoesClienteComissionadoDAL db, RelComissaoParameter parameter)
        {
            // Operation and item types are matched by their enum description strings.
            var tiposOperacao = new List<string> { Operacao.TIPO.VENDA.toStringDescription(), Operacao.TIPO.DEVOLUCAO.toStringDescription() };
            var tipoItemEntradaSaida = new List<string> { Movimento_Produto.TIPO.ENTRADA_MERCADORIA_PARA_INDUSTRIALIZACAO_RETORNANDO.toStringDescription(), Movimento_Produto.TIPO.SAIDA_MERCADORIA.toStringDescription() };
            string where =
            SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                              " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                              " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                              " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, tiposOperacao) + @" AND
                              " + SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, tipoItemEntradaSaida);

            // DATA_MOVIMENTO and DATA_COMISSAO_PARCIAL both filter on the movement date, and
            // DATA_FINAL_ESTOQUE filters on the item's stock-effective date. Any other value adds
            // no date filter. paramForComissionado takes the same branch, so the IN and FN
            // placeholders get values.
            if (parameter.TipoData.Equals(TipoData.DATA_MOVIMENTO))
                where += @" AND " + SqlFilter.between(() => db.tbl.MovimentoDR.Data, null, "IN", "FN");
            else if (parameter.TipoData.Equals(TipoData.DATA_COMISSAO_PARCIAL))
                where += @" AND " + SqlFilter.between(() => db.tbl.MovimentoDR.Data, null, "IN", "FN");
            else if (parameter.TipoData.Equals(TipoData.DATA_FINAL_ESTOQUE))
                where += @" AND " + SqlFilter.between(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, null, "IN", "FN");

            // This filter uses the shared alias, so it limits whichever commissioned-client slot
            // the caller joins.
            if (parameter.Cliente.Ide.isNotEmpty())
                where += @" AND " + SqlFilter.equal(() => db.tbl.ClienteComissionadoDR.Ide, db.tbl.ALIAS_COMISSIONADO);

            return where;
        }

        private static List<SqlParameter> paramForComissionado(RelComissoesClienteComissionadoDAL db, RelComissaoParameter parameter)
        {
            List<SqlParameter> param;

            // Branch and effected/undone flags are always bound, because their filters are always
            // in the where clause. The branch comes from the report parameter, not from the login
            // as in the widget query.
            param = new List<SqlParameter>
            {
                SqlDbParameter.create( SqlFilter.get( () => db.tbl.MovimentoDR.Filial__Codigo) , System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create( SqlFilter.get( () => db.tbl.MovimentoDR.Efetivado ), System.Data.SqlDbType.Bit, true ),
                SqlDbParameter.create( SqlFilter.get( () => db.tbl.MovimentoDR.Desefetivado ), System.Data.SqlDbType.Bit, false )
            };

            if (parameter.TipoData.Equals(TipoData.DATA_MOVIMENTO)) 
            {
                param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                // Each date option pushes the end to end of day, so movements later on the last
                // day are included.
                param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(TipoData.DATA_COMISSAO_PARCIAL))
            {
                param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(TipoData.DATA_FINAL_ESTOQUE))
            {
                // The stock-date option binds names built from Efetivado_Estoque_Data, so they
                // match its between filter rather than the movement-date one.
                param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }

            // This is bound as a unique identifier only when the same test added the client filter
            // in whereForComissionado.
            if (parameter.Cliente.Ide.isNotEmpty())
                param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClienteComissionadoDR.Ide, db.tbl.ALIAS_COMISSIONADO), System.Data.SqlDbType.UniqueIdentifier, parameter.Cliente.Ide));

            return param;
        }

        private static string groupByForComissionado(RelComissoesClienteComissionadoDAL db)
        {
            // Groups by every plain select column, so each row is one movement (date and sequence)
            // per commissioned client and customer, and the select sums total that movement's
            // items.
            return SqlField.tableAndField(() => db.tbl.MovimentoDR.Data) + @",
                                 " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Sequencia) + @",
                                 " + SqlField.tableAndField(() => db.tbl.ClienteComissionadoDR.Codigo, db.tbl.ALIAS_COMISSIONADO) + @",
                                 " + SqlField.tableAndField(() => db.tbl.ClienteComissionadoDR.Nome, db.tbl.ALIAS_COMISSIONADO) + @",
                                 " + SqlField.tableAndField(() => db.tbl.ClienteDR.Codigo) + @",
                                 " + SqlField.tableAndField(() => db.tbl.ClienteDR.Nome);
        }
    }
}
