/*
 * Builds a grouped sales query per product and grade for a date range, runs it, and labels each
 * resulting row A, B or C by its cumulative share of the period's total. The static method fills
 * the DAL object's select, join, where, param, groupby and orderby properties before calling
 * listJoinGroupOrderBy, so all of them must be set before that call. After the fetch, grade
 * records are loaded in one batch and attached to the rows. The rows are then walked in query
 * order, and a running sum of quantity or value is compared with the ClasseA and ClasseB
 * percentage thresholds.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Entity;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using DAL.Reports;
using DALCore.Databases.SqlRecords;
using Util.Enumerators;
using Util.Extensions;
using System;

namespace BLL.Reports
{
    public class RelVendasPorProdutoABCBLL
    {
        /// <summary>
        /// Returns one row per product and grade pair, each with net quantity, net value and an ABC
        /// class, in the order chosen by parameter.Ordem.
        /// </summary>
        public static List<RelVendaProdutoAbc> listVendaPorProdutoABC(RelVendaPorProdutoAbcParameter parameter)
        {
            RelVendaProdutoAbcDAL db = new RelVendaProdutoAbcDAL();

            // The same entry/exit description list is used to filter both the movement type and
            // the item type.
            List<string> produtoProduto = new List<string>() { Movimento_Produto.TIPO.Entrada.toStringDescription(), Movimento_Produto.TIPO.Saida.toStringDescription() };
            List<string> operacaoVE = new List<string>() { Operacao.TIPO.Venda.toStringDescription(), Operacao.TIPO.VendaDia.toStringDescription() };


            // Every non-aggregate column here must also appear in the groupby string built further
            // down, or the grouped query will not match its select list.
            db.select = $@"{SqlField.get(() => db.tbl.ProdutoDR.Nome)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Ordenacao)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Tipo)},
                           {SqlField.get(() => db.tbl.Mov_ProdutoDR.ProdutoGrade__Ide)}," +
                           "\r\n                           " +
                           SqlFunction.getSum(() => db.tbl.Mov_ProdutoDR.Qtde, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN '" + Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription() + "' THEN " + SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Qtde) + " ELSE " + SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Qtde) + " * - 1 END", true, "", true) + "," +
                           "\r\n                           " +
                           SqlFunction.getSum(() => db.tbl.Mov_ProdutoDR.Valor_Final, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN '" + Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription() + "' THEN " + SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Valor_Final) + " ELSE " + SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Valor_Final) + " * - 1 END", true, "", true);

            // The product join passes an empty alias, unlike the movement join, which passes
            // MovimentoDR.TABLE_ALIAS.
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.Inner, db.tbl.Mov_ProdutoDR.TABLE_ALIAS, () => db.tbl.Mov_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.Inner, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Mov_ProdutoDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo, "")}";

            // The named filters become parameter placeholders, and the matching values are added
            // to db.param just below; the IN and FN suffixes tell the start and end date
            // placeholders apart.
            db.where = $@"{SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "IN", "FN")} AND
                          {SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado)} AND
                          {SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado)} AND
                          {SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status)} AND
                          {SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo, produtoProduto)} AND
                          {SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, operacaoVE)} AND
                          {SqlFilter.inForString(() => db.tbl.Mov_ProdutoDR.Tipo, produtoProduto)}";

            // Only effected movements that are not un-effected and whose status differs from
            // RegistroExcluido pass the filters; booleans are sent as Int parameters.
            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Int, true));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Int, false));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Registro.Status.RegistroExcluido.toInt()));

            // Each optional filter applies only when its code is non-zero, so a zero code means
            // all branches, operations or sellers.
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }

            if (parameter.Operacao.Codigo.isNotZero())
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.MovimentoDR.Operacao__Codigo)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operacao__Codigo), SqlDbType.Int, parameter.Operacao.Codigo));
            }

            if (parameter.Vendedor.Codigo.isNotZero())
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.Mov_ProdutoDR.Vendedor__Codigo)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Mov_ProdutoDR.Vendedor__Codigo), SqlDbType.Int, parameter.Vendedor.Codigo));
            }

            db.groupby = SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.ProdutoGrade__Ide);

            // If Ordem is neither Quantidade nor Valor, orderby stays empty and the running sum
            // below follows whatever row order the query returns.
            db.orderby = string.Empty;
            if (parameter.Ordem.Equals(RelVendaPorProdutoAbcParameter.ORDEM_REL_VENDA.Quantidade))
            {
                db.orderby += SqlOrderBy.descendingOnlyField(() => db.tbl.Mov_ProdutoDR.Qtde);
            }
            else if (parameter.Ordem.Equals(RelVendaPorProdutoAbcParameter.ORDEM_REL_VENDA.Valor))
            {
                db.orderby += SqlOrderBy.descendingOnlyField(() => db.tbl.Mov_ProdutoDR.Valor_Final);
            }

            var listRetorno = db.listJoinGroupOrderBy();
            // Rows from the query carry only a grade Ide, so the full grade records are fetched in
            // one call for the distinct Ides and then swapped into every row that shares that Ide.
            if (listRetorno.Any(x => x.Produto.SelectedGrade.Ide.isNotEmpty()))
            {
                List<ProdutoGrade> listaGrade = ProdutoGradeBLL.listByIde(listRetorno.Select(x => x.Produto.SelectedGrade.Ide).Distinct().ToList());

                foreach (ProdutoGrade pg in listaGrade)
                {
                    foreach (RelVendaProdutoAbc i in listRetorno.Where(x => x.Produto.SelectedGrade.Ide.Equals(pg.Ide)))
                        i.Produto.SelectedGrade = pg;
                }
            }

            List<RelVendaProdutoAbc> listRetornoMontagem = new List<RelVendaProdutoAbc>();
            decimal somaQtdeVal = 0;
            // Casting to decimal? and falling back with ?? 0 gives a total of 0 for an empty
            // result. The value total is used for every Ordem other than Quantidade.
            decimal totalQuantidadeValor = parameter.Ordem.Equals(RelVendaPorProdutoAbcParameter.ORDEM_REL_VENDA.Quantidade) ? listRetorno.Sum(x => (decimal?)x.Mov_Produto.Qtde) ?? 0 : listRetorno.Sum(x => (decimal?)x.Mov_Produto.Valor_Final) ?? 0;
            decimal porcetagemCalculada;
            foreach (RelVendaProdutoAbc registro in listRetorno)
            {
                // The running sum adds the current row before its percentage is computed, so a
                // row's share includes its own amount.
                somaQtdeVal += parameter.Ordem.Equals(RelVendaPorProdutoAbcParameter.ORDEM_REL_VENDA.Quantidade) ? registro.Mov_Produto.Qtde : registro.Mov_Produto.Valor_Final;
                // When the total is zero or negative, for example when net returns outweigh sales,
                // no division happens and ClassificacaoAbc is left unset, but the row is still
                // returned.
                if (totalQuantidadeValor > 0)
                {
                    porcetagemCalculada = (somaQtdeVal / totalQuantidadeValor) * 100;
                    // Example: total 200, rows 100, 60 and 40, ClasseA 80, ClasseB 95. The first
                    // row reaches 50% and gets A. The second reaches 80%, which is not below 80,
                    // so it gets B. The third reaches 100% and gets C.
                    registro.ClassificacaoAbc = porcetagemCalculada < parameter.ClasseA ? "A" : porcetagemCalculada < parameter.ClasseB ? "B" : "C";
                }
                listRetornoMontagem.Add(registro);
            }
            return listRetornoMontagem;
        }
    }
}
