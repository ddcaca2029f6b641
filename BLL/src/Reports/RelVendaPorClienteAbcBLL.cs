/*
 * Builds a per-client sales ranking with an ABC class for each client. It validates the
 * parameters, has the DAL object run one grouped query over sale and return movements, and then
 * gives each row a class from its running share of the total. The select, join, where, parameter,
 * group-by and order-by parts are all set on the same DAL object before the list call. Each
 * condition in the where text is added together with the parameter it names. Return lines are
 * subtracted inside the query, so a client's totals are net.
 */
using DAL.Reports;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util.Extensions;

namespace BLL.Reports
{
    public class RelVendaPorClienteAbcBLL
    {
        /// <summary>
        /// Throws on the first rule broken, so later checks assume the earlier ones passed. Equal
        /// ClasseA and ClasseB pass, and then no row can get class B, because B needs a share at
        /// least ClasseA but below ClasseB. The last call checks that the logged-in user may see
        /// sales for the chosen branch.
        /// </summary>
        private static void isValidRel(RelVendaParameter parameter)
        {
            if(parameter.ReportBase.Filial.Codigo.isZero()) throw new System.Exception("Filial é obrigatório.");
            if(parameter.ReportBase.DateRange.StartDate.isDefaultDate()) throw new System.Exception("Data inicial é obrigatória.");
            if(parameter.ReportBase.DateRange.EndDate.isDefaultDate()) throw new System.Exception("Data final é obrigatória.");
            if(parameter.ClasseA > 98) throw new System.Exception("Classificação A não pode ser superior a 98");
            if(parameter.ClasseB < parameter.ClasseA) throw new System.Exception("Classificação B não pode ser menor que A");
            Login.get.User.checkFilial(Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators.PermissaoAcessoFilial.Venda, parameter.ReportBase.Filial);
        }
        public static List<RelVendaPorClienteAbc> listVendaPorClienteABC(RelVendaPorClienteAbcParameter parameter)
        {
            // Validation runs before any SQL is built, so bad input never reaches the database.
            isValidRel(parameter);

            RelVendaClienteAbcDAL db = new RelVendaClienteAbcDAL();
            // The count is taken over distinct movement ids, so a sale with several product lines
            // counts once. Both sums use a CASE: SAIDA lines add their quantity or final value,
            // and any other type adds it times minus one. For example, a sale of 10 units and a
            // return of 3 give a net quantity of 7.
            db.select = SqlField.get(() => db.tbl.Cli_ForDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.Cli_ForDR.Codigo) + @",
                           " + SqlFunction.getCount(() => db.tbl.QtdeVendas, null, null, "DISTINCT " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Ide)) + @",
                           " + SqlFunction.getSum(() => db.tbl.QtdeProdutos, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo)
                            + " WHEN '" + Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()
                            + "' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Qtde)
                            + " ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Qtde) + " * - 1 END") + @",
                           " + SqlFunction.getSum(() => db.tbl.ValorTotal, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo)
                            + " WHEN '" + Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()
                            + "' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final)
                            + " ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final) + " * - 1 END");

            // Product lines join to their movement, and the movement joins to its client, so each
            // result row groups lines by client.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide);

            // The date range, Efetivado, Desefetivado and Status conditions are placeholders
            // filled by the list below. The two IN lists are built from fixed type sets. Only
            // product lines of the entry/exit types, on sale or return operations, are counted.
            db.where = SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoProdutoDR.Tipo, Movimento_Produto.getTipoEntradaSaida()) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Movimento.tipoOperacaoVendaOuDevolucao());

            // Each parameter name comes from the same field expression as its filter, and the date
            // range uses the IN and FN suffixes for its two bounds. Status is compared with
            // not-equal, so inactive movements drop out.
            db.param = new List<SqlParameter>()
            {
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate),
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Int, true),
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Int, false),
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.INATIVO.toInt())
            };

            // Each optional filter is added only when its code is non-zero. Its clause and its
            // parameter are appended together, so the placeholders and the parameter list stay in
            // step.
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }
            if (parameter.Operacao.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Operacao__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operacao__Codigo), System.Data.SqlDbType.Int, parameter.Operacao.Codigo));
            }
            if (parameter.Fornecedor.Codigo.isNotZero())
            {
                // Despite the Fornecedor name, this filter limits the rows to one client code.
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Cli_ForDR.Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_ForDR.Codigo), System.Data.SqlDbType.Int, parameter.Fornecedor.Codigo));
            }
            if (parameter.Vendedor.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoProdutoDR.Vendedor__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoProdutoDR.Vendedor__Codigo), System.Data.SqlDbType.Int, parameter.Vendedor.Codigo));
            }

            // Grouping uses both name and code, so two clients with the same name stay separate.
            db.groupby = SqlField.tableAndField(() => db.tbl.Cli_ForDR.Nome) + @",
                            " + SqlField.tableAndField(() => db.tbl.Cli_ForDR.Codigo);
            // When no ranking option matches, orderby stays empty.
            db.orderby = "";
            if (parameter.OrdemRelatorioClienteAbc.Equals(Entity.Parameters.Reports.Comercial.RelVendaParameter.ORDEM_REL_VENDA_CLIENTE_ABC.QTDE_PRODUTOS))
                db.orderby = db.orderby + SqlOrderBy.descendingOnlyField(() => db.tbl.QtdeProdutos);
            else if (parameter.OrdemRelatorioClienteAbc.Equals(Entity.Parameters.Reports.Comercial.RelVendaParameter.ORDEM_REL_VENDA_CLIENTE_ABC.VALOR_TOTAL))
                db.orderby = db.orderby + SqlOrderBy.descendingOnlyField(() => db.tbl.ValorTotal);
            else if (parameter.OrdemRelatorioClienteAbc.Equals(Entity.Parameters.Reports.Comercial.RelVendaParameter.ORDEM_REL_VENDA_CLIENTE_ABC.QTDE_VENDAS))
                db.orderby = db.orderby + SqlOrderBy.descendingOnlyField(() => db.tbl.QtdeVendas);

            List<RelVendaPorClienteAbc> lParam = db.listJoinGroupOrderBy();

            List<RelVendaPorClienteAbc> lRetorno = new List<RelVendaPorClienteAbc>();
            
            decimal decAcumulado = 0;
            // The total uses Ordem, while the row order comes from OrdemRelatorioClienteAbc, so
            // the running share is taken over the rows sorted by the quantity or value chosen in
            // Ordem. The nullable cast makes an empty list sum to 0.
            decimal decTotal = parameter.Ordem.Equals(Entity.Parameters.Reports.Comercial.RelVendaParameter.ORDEM_REL_VENDA.QUANTIDADE) ? lParam.Sum(x => (decimal?)x.Qtde) ?? 0 : lParam.Sum(x => (decimal?)x.ValorTotal) ?? 0;
            // The running share needs rows from the largest to the smallest measure. Take totals
            // 50, 30, 15 and 5 out of 100, with ClasseA 80 and ClasseB 95. The running shares are
            // 50, 80, 95 and 100, which give A, B, C and C. A share exactly at a threshold moves
            // to the next class.
            foreach (RelVendaPorClienteAbc rel in lParam.OrderByDescending(x => parameter.Ordem.Equals(Entity.Parameters.Reports.Comercial.RelVendaParameter.ORDEM_REL_VENDA.QUANTIDADE) ? x.Qtde : x.ValorTotal).ToList())
            {
                // Rows are accumulated from the largest to the smallest measured metric, while the
                // returned list keeps the order set by db.orderby above.
                decAcumulado += parameter.Ordem.Equals(Entity.Parameters.Reports.Comercial.RelVendaParameter.ORDEM_REL_VENDA.QUANTIDADE) ? rel.Qtde : rel.ValorTotal;
                // This guard avoids division by zero. A total of zero or below, for example when
                // returns exceed sales, leaves Classificacao unset on every row.
                if (decTotal > 0)
                {
                    decimal decPorcento = ((decAcumulado / decTotal) * 100);
                    rel.Classificacao = decPorcento < parameter.ClasseA ? "A" : decPorcento < parameter.ClasseB ? "B" : "C";
                }
                lRetorno.Add(rel);
            }

            // The classes are written onto the row objects taken from lParam.
            return lParam;

        }

    }

   
}
