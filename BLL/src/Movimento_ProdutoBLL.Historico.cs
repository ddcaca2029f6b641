using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using Util;
using Util.Collections;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// A product's movement history and its sales charts (by day, weekday and hour).
    /// </summary>
    public partial class Movimento_ProdutoBLL
    {
        /// <summary>
        /// The product's items in the branch's movements (not deleted) dated in the range, with their movement;
        /// the seller, client/supplier and operation are joined only when a configured field names them.
        /// </summary>
        public static List<Movimento_ProdutoWrapper> listByProduto(Produto produto, DateTime dataIN, DateTime dataFN, int filial, List<LayoutImpressaoField> fields)
        {
            var db = new Movimento_ProdutoDAL();
            db.tbl.NeedsVendedor = fields.Any(i => i.Nome.Contains("Vendedor"));
            db.tbl.MovimentoDR.NeedsCliFor = fields.Any(i => i.Nome.Contains("Cli_For"));
            db.tbl.MovimentoDR.NeedsOperacao = fields.Any(i => i.Nome.Contains("Operacao"));
            db.select = db.tbl.selectWithMovimentoToHistorico();
            db.join = db.tbl.joinWithMovimentoToHistorico();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Produto__Codigo)}) AND
                          ({SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo)}) AND
                          ({SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status)}) AND " +
                       SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "IN", "FN");
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Codigo), SqlDbType.VarChar, produto.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, dataIN),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, dataFN)
            };
            db.orderby = SqlField.tableAndField(() => db.tbl.MovimentoDR.Data);
            var lista = db.listByProduto();

            // Each line's balances run from the stock at the end of the day before the range, by calcSaldoFinalEstoque's rule.
            decimal saldo = calcSaldoFinalEstoque(dataIN.AddDays(-1), filial, produto);
            foreach (var item in lista)
            {
                var mp = item.Movimento_Produto;
                item.Saldo_Anterior = saldo;
                if (mp.Efetivado_Estoque && !mp.Desefetivado_Estoque)
                    saldo += mp.Tipo == Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription() ? -mp.Qtde : mp.Qtde;
                item.Saldo_Final = saldo;
            }
            return lista;
        }

        /// <summary>
        /// The product's sale items posted to stock at the branch within the range (whole days).
        /// </summary>
        private static List<Movimento_Produto> listVendasEfetivadasByProduto(DateRange dateRange, string produtoCodigo)
        {
            var db = newEfetivadosByTipoOperacao(produtoCodigo, Operacao.TIPO.VENDA);
            db.select = db.tbl.allFields();
            db.where += " AND " + SqlFilter.betweenOnlyDate(() => db.tbl.Efetivado_Estoque_Data, null, "IN", "FN");
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Estoque_Data, "IN"), SqlDbType.DateTime, dateRange.StartDate));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Estoque_Data, "FN"), SqlDbType.DateTime, dateRange.EndDate));
            return db.listJoin();
        }

        /// <summary>
        /// One row a day with sales: Efetivado_Estoque_Data is the day, Qtde and Valor_Final the day's sums.
        /// </summary>
        public static List<Movimento_Produto> listGraficoDiarioVendaByProduto(DateRange dateRange, string produtoCodigo)
        {
            return somaPorData(listVendasEfetivadasByProduto(dateRange, produtoCodigo), i => i.Efetivado_Estoque_Data.Date);
        }

        /// <summary>
        /// One row an hour of the day with sales: Efetivado_Estoque_Data holds the hour (on the range's first day).
        /// </summary>
        public static List<Movimento_Produto> listGraficoVendaByHora(DateRange dateRange, string produtoCodigo)
        {
            return somaPorData(listVendasEfetivadasByProduto(dateRange, produtoCodigo), i => dateRange.StartDate.Date.AddHours(i.Efetivado_Estoque_Data.Hour));
        }

        /// <summary>
        /// The daily rows regrouped by weekday, Sunday first; each row is dated on the first day of that weekday.
        /// </summary>
        public static List<Movimento_Produto> convertChartDiaSemana(List<Movimento_Produto> diarios)
        {
            return diarios.GroupBy(i => i.Efetivado_Estoque_Data.DayOfWeek).OrderBy(g => g.Key)
                          .Select(g => new Movimento_Produto { Efetivado_Estoque_Data = g.Min(i => i.Efetivado_Estoque_Data), Qtde = g.Sum(i => i.Qtde), Valor_Final = g.Sum(i => i.Valor_Final) })
                          .ToList();
        }

        private static List<Movimento_Produto> somaPorData(List<Movimento_Produto> itens, Func<Movimento_Produto, DateTime> chave)
        {
            return itens.GroupBy(chave).OrderBy(g => g.Key)
                        .Select(g => new Movimento_Produto { Efetivado_Estoque_Data = g.Key, Qtde = g.Sum(i => i.Qtde), Valor_Final = g.Sum(i => i.Valor_Final) })
                        .ToList();
        }

        /// <summary>The item's CFOP column name in the entry grids.</summary>
        public static string getFieldCfop() => Tool.GETNAME((Movimento_Produto i) => i.CFOP);

        /// <summary>The item's ICMS CST column name in the entry grids.</summary>
        public static string getFieldCst() => Tool.GETNAME((Movimento_Produto i) => i.ICMS_CST);

        /// <summary>The item's CSOSN column name in the entry grids.</summary>
        public static string getFieldCsosn() => Tool.GETNAME((Movimento_Produto i) => i.CSOSN);
    }
}
