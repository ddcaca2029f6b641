/*
 * Builds the queries behind a client's purchase history and a product's past stock balance from
 * movement product lines. listByCliente chains LINQ expression filters into a deferred query,
 * while the other methods build SQL text fragments plus named parameters and hand them to
 * Movimento_ProdutoDAL. listMovProdHistoricoCliente drives the history: it loads the client's
 * latest outgoing lines, batch-loads their related lines, promotions, CEST, units and prices, then
 * attaches them to each line in memory. calcSaldoFinalEstoque and the two line counters query the
 * same table for totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Data.Entity;

using DAL;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;

using Util.Extensions;
using Entity;
using DALCore.Databases;
using Util.Exceptions;

namespace BLL
{
    public partial class Movimento_ProdutoBLL
    {
        /// <summary>
        /// Filters are ANDed in a fixed chain (movement type, client, effective state, then an
        /// optional date range), and the IQueryable from listByJoinProduto_Movimento runs only when
        /// the caller enumerates it.
        /// </summary>
        public static IQueryable<Movimento_ProdutoWrapper> listByCliente(DateTime datain, DateTime datafn, string tipo, Guid cliente)
        {
            System.Linq.Expressions.Expression<Func<Movimento_ProdutoWrapper, bool>> where = null;
            System.Linq.Expressions.Expression<Func<Movimento_ProdutoWrapper, bool>> whereData = null;
            System.Linq.Expressions.Expression<Func<Movimento_ProdutoWrapper, bool>> whereTipo = null;
            System.Linq.Expressions.Expression<Func<Movimento_ProdutoWrapper, bool>> whereEfetivado = null;
            System.Linq.Expressions.Expression<Func<Movimento_ProdutoWrapper, bool>> whereCliente = null;

            string tipoApagado = 'C'.ToString();
            string tipoInsumoApagado = 'D'.ToString();

            whereTipo = e => e.Movimento.Tipo == tipo;
            whereCliente = e => e.Movimento.Cli_For__Ide == cliente;
            // Keeps movements that are effective and not undone, and drops any line whose own Tipo
            // is 'C' or 'D', whatever the movement type.
            whereEfetivado = i => i.Movimento.Efetivado && !i.Movimento.Desefetivado && !(i.Movimento_Produto.Tipo.Equals(tipoApagado) || i.Movimento_Produto.Tipo.Equals(tipoInsumoApagado));

            where = whereTipo;
            where = Utility.And(where, whereCliente);
            where = Utility.And(where, whereEfetivado);

            // Only bounds that pass isNotDefaultDate are applied, and TruncateTime compares whole
            // days, so both bounds are inclusive; with datain on the 1st and datafn at its
            // default, every movement from the 1st onward passes.
            if (datain.isNotDefaultDate() == true && datafn.isNotDefaultDate() == true)
                whereData = i => DbFunctions.TruncateTime(i.Movimento.Data) >= datain.Date && DbFunctions.TruncateTime(i.Movimento.Data) <= datafn.Date;
            else if (datain.isNotDefaultDate() == true)
                whereData = i => DbFunctions.TruncateTime(i.Movimento.Data) >= datain.Date;
            else if (datafn.isNotDefaultDate() == true)
                whereData = i => DbFunctions.TruncateTime(i.Movimento.Data) <= datafn.Date;

            // whereData is only assigned when a bound exists, so it is combined under the same
            // condition to avoid passing null to And.
            if (datain.isNotDefaultDate() == true || datafn.isNotDefaultDate() == true)
                where = Utility.And(where, whereData);

            return db.listByJoinProduto_Movimento(where);
        }

        /// <summary>
        /// Returns at most ten lines for the client and branch, newest first by movement date and
        /// then by sequence, so ties on the same date keep the latest sequence first.
        /// </summary>
        public static List<Movimento_ProdutoWrapper> listMovProdJoinForHistoricoCliente(int filial, Guid cliente = default(Guid))
        {
            Movimento_ProdutoDR tbl = new Movimento_ProdutoDR();
            string movSaida = 'S'.ToString();

            string select = "TOP 10 " + tbl.allFields() + ", " + tbl.MovimentoDR.allFields() + ", " + tbl.ProdutoDR.allFields();
            string join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, tbl.MovimentoDR.TABLE_ALIAS, (() => tbl.Movimento__Ide), (() => tbl.MovimentoDR.Ide), tbl.TABLE_ALIAS)
                + "\r\n                             " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, tbl.ProdutoDR.TABLE_ALIAS, (() => tbl.Produto__Codigo), (() => tbl.ProdutoDR.Codigo), "");

            // Each placeholder made by SqlFilter.equal must have a parameter built from the same
            // field expression in param; both Tipo filters receive 'S', so the movement and the
            // line itself must both be outgoing, and Efetivado true with Desefetivado false keeps
            // only effective movements.
            string where = "(" + SqlFilter.equal(() => tbl.MovimentoDR.Cli_For__Ide) + ") AND\r\n                              (" + SqlFilter.equal(() => tbl.MovimentoDR.Filial__Codigo) + ") AND\r\n                              (" + SqlFilter.equal(() => tbl.MovimentoDR.Tipo) + ") AND\r\n                              (" + SqlFilter.equal(() => tbl.Tipo) + ") AND\r\n                              (" + SqlFilter.equal(() => tbl.MovimentoDR.Efetivado) + ") AND\r\n                              (" + SqlFilter.equal(() => tbl.MovimentoDR.Desefetivado) + ")";
            string order = SqlOrderBy.descending(() => tbl.MovimentoDR.Data) + ", " + SqlOrderBy.descending(() => tbl.MovimentoDR.Sequencia);
            var param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => tbl.MovimentoDR.Cli_For__Ide), SqlDbType.UniqueIdentifier, cliente),
                SqlDbParameter.create(SqlFilter.get(() => tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => tbl.MovimentoDR.Tipo), SqlDbType.VarChar, movSaida),
                SqlDbParameter.create(SqlFilter.get(() => tbl.Tipo), SqlDbType.VarChar, movSaida),
                SqlDbParameter.create(SqlFilter.get(() => tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false),
            };

            return new Movimento_ProdutoDAL().listMovProdJoinForHistoricoCliente(select, join, where, param, order);
        }

        /// <summary>
        /// ides are line ids matched against Relacionado__Ide; TOP 10 caps the total rows across
        /// all ids together, not ten per id.
        /// </summary>
        public static List<Movimento_ProdutoWrapper> listRelacionadosForHistoricoCliente(List<String> ides)
        {
            Movimento_ProdutoDR tbl = new Movimento_ProdutoDR();

            string select = "TOP 10 " + tbl.allFields() + ", " + tbl.ProdutoDR.allFields();
            string join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, tbl.ProdutoDR.TABLE_ALIAS, (() => tbl.Produto__Codigo), (() => tbl.ProdutoDR.Codigo), tbl.TABLE_ALIAS) ?? "";
            string where = "(" + SqlFilter.inForString(() => tbl.Relacionado__Ide, ides) + ")";

            return new Movimento_ProdutoDAL().listRelacionadosForHistoricoCliente(select, join, where);
        }

        public static List<Movimento_ProdutoWrapper> listMovProdHistoricoCliente(int filial, Cli_For cliente, Operacao operacao)
        {
            List<ProdutoPreco> listPrecosMov = new List<ProdutoPreco>();
            List<ProdutoPreco> listPrecosRel = new List<ProdutoPreco>();

            List<Movimento_ProdutoWrapper> list = listMovProdJoinForHistoricoCliente(filial, cliente.Ide);
            // An empty history stops the whole load with a user-facing exception, so no lookup
            // queries run.
            if (!list.Any()) throw new ExceptionFP("Não foram encontrados pedidos antigos do cliente atual");

            // These are the history lines' own Ide values as strings, used for the IN filter on
            // related lines.
            List<string> produtosIdes = list.Select(i => i.Movimento_Produto.Ide.ToString()).ToList();
            // The price lookup takes product codes; a null code becomes an empty string so the
            // list holds no nulls.
            List<string> fornecedoresIdes = list.Select(i => i.Movimento_Produto.Produto__Codigo ?? "").ToList();

            List<Guid> produtoIdes = list.Select(i => i.Movimento_Produto.Produto__Ide).ToList();
            // Promotions are fetched once for all products and split per line in the loop below,
            // rather than queried per line.
            List<ProdutoPromocao> listProdutoPromocao = ProdutoPromocaoBLL.listByProdutosIdes(produtoIdes);

            // The ids of the history lines are passed here: their additions and combination lines
            // point back to them through Relacionado__Ide.
            List<Movimento_ProdutoWrapper> relacionados =  listRelacionadosForHistoricoCliente(produtosIdes);
            List<string> moviRelacionadosProdutosIdes = relacionados.Select(i => i.Movimento_Produto.Produto__Codigo).ToList();

            List<CEST> listCEST = CESTBLL.listByIde(list.Select(i => i.Produto.CEST).ToList());

            List<Guid> unidadeIdes = list.Select(i => i.Produto.Unidade_Venda__Ide).ToList();
            unidadeIdes.AddRange(list.Select(i => i.Produto.UnidadeTributavel__Ide).ToList());     
            // Sale and tax unit ids are merged and deduplicated with GroupBy, so a unit shared by
            // several products or used for both roles is requested once.
            List<Unidades> listUnidades = UnidadeBLL.listByIde(unidadeIdes.GroupBy(i => i).Select(i => i.Key).ToList());

            // fornecedoresIdes has one entry per history line, so it is never empty past the check
            // above; the second check matters because a history may have no related lines.
            if (fornecedoresIdes.Any()) listPrecosMov = ProdutoPrecoBLL.list(fornecedoresIdes);
            if (moviRelacionadosProdutosIdes.Any()) listPrecosRel = ProdutoPrecoBLL.list(moviRelacionadosProdutosIdes);

            foreach (var item in list)
            {
                item.Precos.AddRange(listPrecosMov.Where(p => p.Produto__Codigo == item.Movimento_Produto.Produto__Codigo));
                item.Produto.Promocao.AddRange(listProdutoPromocao.Where(i => i.Produto__Ide == item.Movimento_Produto.Produto__Ide));
                // Missing lookups fall back to new empty objects, so later code can read CESTobj,
                // Unidade and UnidadeTributavel without null checks.
                item.Produto.CESTobj = listCEST.FirstOrDefault(i => i.Ide == item.Produto.CEST) ?? new CEST();
                item.Produto.Unidade = listUnidades.FirstOrDefault(u => u.Ide == item.Produto.Unidade_Venda__Ide) ?? new Unidades();
                item.Produto.UnidadeTributavel = listUnidades.FirstOrDefault(u => u.Ide == item.Produto.UnidadeTributavel__Ide) ?? new Unidades();

                // Attaches every related line that points back to this line.
                foreach (var v in relacionados.Where(i => i.Movimento_Produto.Relacionado__Ide == item.Movimento_Produto.Ide))
                {
                    // The count covers every related line sharing this Relacionado__Ide, whatever
                    // its type; a line with two COMBINADO lines and one other related line gives
                    // each COMBINADO line a count of 3.
                    if (v.Movimento_Produto.Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription()))
                        v.Movimento_Produto.Qtd_Combinacoes_Atual = relacionados.Where(i => i.Movimento_Produto.Relacionado__Ide == v.Movimento_Produto.Relacionado__Ide).ToList().Count();

                    // Prices of a related line go on its Produto.Precos, while a history line's
                    // prices go on item.Precos.
                    v.Produto.Precos.AddRange(listPrecosRel.Where(p => p.Produto__Codigo == v.Movimento_Produto.Produto__Codigo));
                    item.Relacionados.Add(v.Movimento_Produto);
                }
            }

            return list;
        }

        /// <summary>
        /// Works backward from the current stock: the CASE yields Qtde for lines of type SAIDA and
        /// -Qtde otherwise, so the sum adds back what left after the date and removes what came in.
        /// With stock 50, a later outflow of 5 and a later inflow of 20, the sum is 5 - 20 = -15
        /// and the result is 35.
        /// </summary>
        public static decimal calcSaldoFinalEstoque(DateTime datafn, int filial, Produto produto)
        {
            decimal estoque = Estoque_AtualBLL.getEstoque__Qtde(filial, produto);

            Movimento_ProdutoDAL db = new Movimento_ProdutoDAL();
            db.select = SqlFunction.getSum(() => db.tbl.Valor_Final, 
                                            null, 
                                            null, 
                                            "CASE " + SqlField.tableAndField(() => db.tbl.Tipo) +
                                            " WHEN '" + Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription() + "' THEN " + SqlField.tableAndField(() => db.tbl.Qtde) + 
                                            " ELSE " + SqlField.tableAndField(() => db.tbl.Qtde) + " * - 1 END", true) ?? "";
            db.join = db.tbl.joinWithMovimento();
            // The date filter is strictly greater than the end of datafn's day, so movements on
            // datafn itself stay inside the returned balance; only stock-effective, not undone
            // lines of this product and branch count.
            db.where = "(" + SqlFilter.greater(() => db.tbl.MovimentoDR.Data) + ") AND \r\n                          (" + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + ") AND \r\n                          (" + SqlFilter.equal(() => db.tbl.Produto__Codigo) + ") AND \r\n                          (" + SqlFilter.equal(() => db.tbl.Desefetivado_Estoque) + ") AND \r\n                          (" + SqlFilter.equal(() => db.tbl.Efetivado_Estoque) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data), SqlDbType.DateTime, datafn.endOfDay()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Codigo), SqlDbType.VarChar, produto.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado_Estoque), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Estoque), SqlDbType.Bit, true),
            };

            decimal calced_Estoque = db.calcSaldoFinalEstoque();

            return estoque + calced_Estoque;
        }

        /// <summary>
        /// Counts the lines of one movement; with filtraCancelados only lines whose Tipo is 'E' or
        /// 'S' are counted, so lines of any other type are left out.
        /// </summary>
        public static int getTotalLinhas(Movimento obj, bool filtraCancelados = false)
        {
            Movimento_ProdutoDAL db = new Movimento_ProdutoDAL();
            db.where = SqlFilter.equal(() => db.tbl.Movimento__Ide) ?? "";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento__Ide), SqlDbType.UniqueIdentifier, obj.Ide),
            };

            if (filtraCancelados)
            {
                List<string> itens = new List<string> { 'E'.ToString(), 'S'.ToString() };
                // The type filter is appended with AND to the movement filter, so it narrows the
                // count and needs no parameter of its own.
                db.where += " AND (" + SqlFilter.inForString(() => db.tbl.Tipo, itens) + ")";
            }

            return db.count();
        }

        /// <summary>
        /// Same count done through db.Get; when a unitOfWork is given, the query runs on its
        /// Context instead of the default one.
        /// </summary>
        public static int old_getTotalLinhas(Movimento obj, bool filtraCancelados = false, DAL.Repositorys.UnitOfWork unitOfWork = null)
        {
            string entrada = 'E'.ToString();
            string saida = 'S'.ToString();
            var count = unitOfWork == null ? (
                (filtraCancelados == true) ? (int?)db.Get(i => i.Movimento__Ide.Equals(obj.Ide) && (i.Tipo.Equals(entrada) || i.Tipo.Equals(saida))).Count() : 
                                             (int?)db.Get(i => i.Movimento__Ide.Equals(obj.Ide)).Count()) : 
                                            (
                (filtraCancelados == true) ? (int?)db.Get(i => i.Movimento__Ide.Equals(obj.Ide) && (i.Tipo.Equals(entrada) || i.Tipo.Equals(saida)), unitOfWork.Context).Count() : 
                                             (int?)db.Get(i => i.Movimento__Ide.Equals(obj.Ide), unitOfWork.Context).Count());

            if (count == null) count = 0;
            return count.Value;
        }
    }
}
