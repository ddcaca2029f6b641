/*
 * Loads the effective entry and production movements of one product under one price table within a
 * date range, then reduces them to a day-by-day list of price changes. The first method builds the
 * filtered join query and binds its parameters. The second takes that list and keeps only the days
 * where the price moves.
 */
namespace BLL
{
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;
    using DAL;
    using DALCore.Databases.SqlRecords;
    using Util;
    using Util.Extensions;
    using Entity;
    using Util.Collections;

    public class ProdutoPrecoHistoricoBLL
    {
        /// <summary>
        /// Returns every movement row that is not inactive, is effected, is not reversed, and falls
        /// inside the range, newest first and, within a day, highest price first; a null produto or
        /// produtoPreco throws when its parameter is built.
        /// </summary>
        public static List<ProdutoPrecoHistorico> listAllMovimentos(Produto produto, ProdutoPreco produtoPreco, DateRange dateRange)
        {
            // Only movements whose type description is ENTRADA or PRODUCAO pass the IN filter.
            var enums = new List<string>() { Movimento_Produto.TIPO.ENTRADA.toStringDescription(), Movimento_Produto.TIPO.PRODUCAO.toStringDescription() };
            ProdutoPrecoHistoricoDAL db = new ProdutoPrecoHistoricoDAL();
            db.select = db.tbl.allFields();
            db.join = db.tbl.joinDefultMovimento();
            db.where = $@"({SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status)}) AND
                          ({SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data
                                                         ,null
                                                         ,"IN"
                                                         ,"FN")}) AND 
                          ({SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado)}) AND 
                          ({SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado)}) AND 
                          ({SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, enums)}) AND 
                          ({SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Produto__Codigo)}) AND 
                          ({SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Tabela_Preco__Ide)})
                          ";
            var param = new List<SqlParameter>();
            param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.INATIVO.toInt()));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, true));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false));
            // The IN and FN suffixes must match the placeholders named in the between filter
            // above; only the date part of each bound is sent.
            param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, dateRange.StartDate.Date));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, dateRange.EndDate.Date));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Produto__Codigo), System.Data.SqlDbType.VarChar, produto.Codigo));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Tabela_Preco__Ide), System.Data.SqlDbType.UniqueIdentifier, produtoPreco.TabelaPreco.Ide));
            db.param = param;
            return (from p in db.listJoin()
                    orderby p.Data descending, p.Preco descending
                    select p).ToList();
        }

        /// <summary>
        /// Groups by calendar day and price, sorts by day, then keeps a row only when both its
        /// price and its day differ from the last row kept.
        /// </summary>
        public static List<ProdutoPrecoHistorico> getGroupByPreco(List<ProdutoPrecoHistorico> lo)
        {

            List<ProdutoPrecoHistorico> lf = new List<ProdutoPrecoHistorico>();

            // OrderBy is stable, so for input from listAllMovimentos each day's highest price
            // stays first after sorting.
            var ls = (from p in lo
                      group p by new { p.Data.Date, p.Preco } into pg
                      select new ProdutoPrecoHistorico
                      {
                          Data = pg.Key.Date,
                          Preco = pg.Max(v => v.Preco)
                      }).OrderBy(p => p.Data).ToList();

            var livro = Tool.getDefaultDateTime();
            // The -1 start lets the first row pass the price test unless its price is -1.
            var preco = -1m;

            foreach (var item in ls)
            {
                // Rows (day1,12), (day1,10), (day2,12), (day3,15) keep day1 at 12, skip the rest
                // of day1, skip day2 because the price is the same, and keep day3 at 15.
                if (preco != item.Preco && item.Data.Date != livro)
                {
                    lf.Add(item);
                    preco = item.Preco;
                    livro = item.Data;
                }
            }
            return lf;
        }
    }
}
