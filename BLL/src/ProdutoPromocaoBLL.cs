using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Business rules for the promotions of a product (wholesale from a quantity, by time, take
    /// n pay m) and the promotional price they give.
    /// </summary>
    public class ProdutoPromocaoBLL
    {
        /// <summary>
        /// Promotional unit price from the table price: the percentage off when given, else the
        /// amount off; "take qtde pay qtdeAPagar" spreads the price of the units paid over the
        /// units taken. Rounded to the product's price decimals; never below zero.
        /// </summary>
        public static decimal calculaValorPromocao(ProdutoPromocao.TIPO tipo, decimal preco, decimal perc, decimal valor, int casasDecimais, decimal qtde = 0m, decimal qtdeAPagar = 0m)
        {
            decimal resultado;
            if (tipo.Equals(ProdutoPromocao.TIPO.LEVE_PAGUE) && qtde.isGreaterThanZero())
                resultado = preco * qtdeAPagar / qtde;
            else if (perc.isGreaterThanZero())
                resultado = preco - (preco * perc / 100m);
            else
                resultado = preco - valor;

            if (resultado < 0m) resultado = 0m;
            return Math.Round(resultado, casasDecimais < 0 ? 2 : casasDecimais, MidpointRounding.AwayFromZero);
        }

        public static void isValid(ProdutoPromocao o)
        {
            if (o.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (o.Produto__Ide.isEmpty()) throw new ExceptionFP("Produto da promoção é obrigatório.");
            if (o.Tipo.Equals(ProdutoPromocao.TIPO.NONE.toInt())) throw new ExceptionFP("Tipo da promoção é obrigatório.");
        }

        public static bool valNotExists(Guid ide)
        {
            ProdutoPromocaoDAL db = new ProdutoPromocaoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            return db.notExists();
        }

        /// <summary>
        /// Saves the promotion; with the product given, it is tied to that product first.
        /// </summary>
        public static void save(ProdutoPromocao obj, Produto produto = null)
        {
            if (produto != null)
            {
                obj.Produto__Ide = produto.Ide;
                obj.Produto__Codigo = produto.Codigo;
            }
            obj.Ide = obj.Ide.genGuidIfEmpty();
            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
            isValid(obj);

            ProdutoPromocaoDAL db = new ProdutoPromocaoDAL();
            if (valNotExists(obj.Ide))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// Adds the promotion to the product's list (saved with the product), tied to it.
        /// </summary>
        public static void addItemPromocao(Produto produto, ProdutoPromocao item)
        {
            item.Ide = item.Ide.genGuidIfEmpty();
            item.Produto__Ide = produto.Ide;
            item.Produto__Codigo = produto.Codigo;
            if (item.Tipo.Equals(ProdutoPromocao.TIPO.NONE.toInt())) throw new ExceptionFP("Tipo da promoção é obrigatório.");
            produto.Promocao.Add(item);
        }

        /// <summary>
        /// Marks the product's promotion removed; saving the product stores it so.
        /// </summary>
        public static void removeItemPromocao(Produto produto, Guid ide)
        {
            ProdutoPromocao item = produto.Promocao.FirstOrDefault(i => i.Ide.Equals(ide));
            if (item == null) throw new ExceptionFP("Promoção não encontrada.");
            item.Status = Registro.Status.Registro_Removido.toInt();
        }

        /// <summary>
        /// Copies the active promotions of the product to each product given, in one transaction.
        /// </summary>
        public static void clonarPromocaoTransaction(List<Produto> produtos, Produto origem)
        {
            try
            {
                DALCore.Databases.DbHelper.get.BeginTransaction();
                foreach (Produto destino in produtos.Where(i => i != null && i.Ide.isNotEmpty() && !i.Ide.Equals(origem.Ide)))
                    foreach (ProdutoPromocao promocao in origem.Promocao_OnlyActive)
                    {
                        ProdutoPromocao copia = promocao.deepClone();
                        copia.Ide = Guid.Empty;
                        save(copia, destino);
                    }
                DALCore.Databases.DbHelper.get.Commit();
            }
            catch
            {
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Copies the active promotions of the product to its related products.
        /// </summary>
        public static void clonarPromocaoRelacionadoTransaction(Produto produto) =>
            clonarPromocaoTransaction(ProdutoBLL.listRelacionados(produto), produto);

        public static List<ProdutoPromocao> listByProduto(Guid produtoIde) => listByProdutosIdes(new List<Guid> { produtoIde });

        /// <summary>
        /// The live promotions of the products.
        /// </summary>
        public static List<ProdutoPromocao> listByProdutosIdes(List<Guid> produtoIdes)
        {
            if (!produtoIdes.Any()) return new List<ProdutoPromocao>();
            ProdutoPromocaoDAL db = new ProdutoPromocaoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.inForGuid(() => db.tbl.Produto__Ide, produtoIdes)) + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()) };
            return db.list();
        }

        public static List<ProdutoPromocao> listJoinTabelaByProdutoIde(Guid produtoIde) => listJoinTabelaByListProdutoIde(new List<Guid> { produtoIde });

        /// <summary>
        /// The live promotions of the products with their price table.
        /// </summary>
        public static List<ProdutoPromocao> listJoinTabelaByListProdutoIde(List<Guid> produtoIdes)
        {
            List<ProdutoPromocao> lista = listByProdutosIdes(produtoIdes);
            Dictionary<Guid, TabelaPreco> tabelas = lista.Select(i => i.Tabela__Ide).Distinct().ToDictionary(i => i, i => TabelaPrecoBLL.get(i));
            foreach (ProdutoPromocao p in lista)
                p.Tabela = tabelas[p.Tabela__Ide];
            return lista;
        }

        public static void delByProdutoIde(Guid produtoIde)
        {
            ProdutoPromocaoDAL db = new ProdutoPromocaoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, produtoIde) };
            db.del();
        }

        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            ProdutoPromocaoDAL db = new ProdutoPromocaoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide);
            db.where = SqlFilter.parenteses(SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide, "old"));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }

        #region cálculo no movimento
        /// <summary>
        /// Applies to the items of the movement the promotion each product has for the item's
        /// price table at this moment: the discount goes into Valor_Promocao. Quantity rules are
        /// taken over all the lines of the same product and table: "a partir de" (and by quantity)
        /// from Qtde units on, "a cada" and "leve e pague" for every full Qtde units; QtdeMaxima
        /// caps the units in promotion.
        /// </summary>
        public static void calcPromocao(Movimento movimento)
        {
            if (movimento == null) return;
            var itens = movimento.ProdutosOnlyEntradaSaida.Where(i => i.Produto != null && i.Produto.Ide.isNotEmpty()).ToList();
            if (!itens.Any()) return;

            List<ProdutoPromocao> promocoes = listJoinTabelaByListProdutoIde(itens.Select(i => i.Produto.Ide).Distinct().ToList())
                                                .Where(i => isVigenteAgora(i, DateTime.Now)).ToList();

            foreach (var grupo in itens.GroupBy(i => new { Produto = i.Produto.Ide, Tabela = i.Tabela_Preco?.Ide ?? Guid.Empty }))
            {
                decimal qtdeTotal = grupo.Sum(i => i.Qtde);
                ProdutoPromocao promocao = promocoes
                    .Where(i => i.Produto__Ide.Equals(grupo.Key.Produto) && (i.Tabela__Ide.isEmpty() || i.Tabela__Ide.Equals(grupo.Key.Tabela)))
                    .Where(i => qtdeEmPromocao(i, qtdeTotal) > 0)
                    .OrderByDescending(i => i.Qtde).FirstOrDefault();

                decimal restante = promocao == null ? 0 : qtdeEmPromocao(promocao, qtdeTotal);
                foreach (Movimento_Produto item in grupo)
                {
                    decimal qtde = Math.Min(item.Qtde, restante);
                    restante -= qtde;
                    if (promocao == null || qtde <= 0)
                    {
                        item.Valor_Promocao = 0m;
                        item.ProdutoPromocao = new ProdutoPromocao();
                    }
                    else
                    {
                        decimal preco = calculaValorPromocao((ProdutoPromocao.TIPO)promocao.Tipo, item.Valor_Unit, promocao.Perc, promocao.Valor, item.Produto.Preco_Decimal, promocao.Qtde, promocao.QtdeAPagar);
                        item.Valor_Promocao = Math.Round((item.Valor_Unit - preco) * qtde, 2, MidpointRounding.AwayFromZero);
                        item.ProdutoPromocao = promocao;
                    }
                    new Movimento_ProdutoBLL().calcularTotais(movimento, item, true, false, true);
                }
            }
            movimento.calcTotais();
        }

        /// <summary>
        /// Units of qtdeTotal that the promotion covers (0 when its quantity rule isn't met).
        /// </summary>
        private static decimal qtdeEmPromocao(ProdutoPromocao p, decimal qtdeTotal)
        {
            decimal qtde;
            if (p.isAtacarejoACada() || p.isAtacarejoACadaPorTempo() || p.isLevePague())
                qtde = p.Qtde > 0 ? Math.Floor(qtdeTotal / p.Qtde) * p.Qtde : 0;
            else if (p.isAtacarejoAPartir() || p.isAtacarejoAPartirPorTempo() || p.isTempoEQtde())
                qtde = qtdeTotal >= p.Qtde ? qtdeTotal : 0;
            else
                qtde = qtdeTotal;
            return p.QtdeMaxima > 0 ? Math.Min(qtde, p.QtdeMaxima) : qtde;
        }

        /// <summary>
        /// A promotion holds on its dates (none set means always) and, for the timed kinds, in its
        /// hours and on its weekdays (DiaSemana flags: 1 Monday ... 64 Sunday; 0 means every day).
        /// </summary>
        private static bool isVigenteAgora(ProdutoPromocao p, DateTime agora)
        {
            DateTime vazio = Util.Tool.getDefaultDateTime();
            if (!p.Status.isNotApagado()) return false;
            if (!p.DataIn.Equals(vazio) && agora.Date < p.DataIn.Date) return false;
            if (!p.DataFn.Equals(vazio) && agora.Date > p.DataFn.Date) return false;
            bool porTempo = p.isTempo() || p.isTempoEQtde() || p.isAtacarejoAPartirPorTempo() || p.isAtacarejoACadaPorTempo() || p.isLevePague();
            if (!porTempo) return true;
            int flagDia = 1 << (((int)agora.DayOfWeek + 6) % 7);
            if (p.DiaSemana > 0 && (p.DiaSemana & flagDia) == 0) return false;
            if (!p.HoraIn.Equals(vazio) && !p.HoraFn.Equals(vazio) && (agora.TimeOfDay < p.HoraIn.TimeOfDay || agora.TimeOfDay > p.HoraFn.TimeOfDay)) return false;
            return true;
        }
        #endregion

        #region bridge
        public static int countProdutoPromocao()
        {
            ProdutoPromocaoDAL db = new ProdutoPromocaoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN"));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.count();
        }

        public static List<ProdutoPromocao> listByBridge()
        {
            ProdutoPromocaoDAL db = new ProdutoPromocaoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN"));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            db.orderby = SqlField.onlyField(() => db.tbl.Produto__Codigo);
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;
            return db.listPagination();
        }
        #endregion
    }
}
