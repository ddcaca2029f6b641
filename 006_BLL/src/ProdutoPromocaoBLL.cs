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
