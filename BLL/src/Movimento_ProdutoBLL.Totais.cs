using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Totals of a product's items over the movements of one operation type at the logged-in
    /// branch, counting only items posted to stock and not reversed.
    /// </summary>
    public partial class Movimento_ProdutoBLL
    {
        private static Movimento_ProdutoDAL newEfetivadosByTipoOperacao(string produtoCodigo, Operacao.TIPO tipoOperacao)
        {
            var db = new Movimento_ProdutoDAL();
            db.join = db.tbl.joinWithMovimento();
            db.where = $@"({SqlFilter.equal<int>(() => db.tbl.Produto__Codigo)}) AND
                          ({SqlFilter.equal<int>(() => db.tbl.Efetivado_Estoque)}) AND
                          ({SqlFilter.equal<int>(() => db.tbl.Desefetivado_Estoque)}) AND
                          ({SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Filial__Codigo)}) AND
                          ({SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Tipo_Operacao)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Produto__Codigo), SqlDbType.VarChar, produtoCodigo),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Efetivado_Estoque), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Desefetivado_Estoque), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Tipo_Operacao), SqlDbType.VarChar, tipoOperacao.toStringDescription()),
            };
            return db;
        }

        /// <summary>
        /// The largest quantity of the product in a single item of that operation type, 0 when
        /// there is none.
        /// </summary>
        public static decimal getTotalMovItemByTipoOperacao(string produtoCodigo, Operacao.TIPO tipoOperacao)
        {
            var db = newEfetivadosByTipoOperacao(produtoCodigo, tipoOperacao);
            db.field = "ISNULL(MAX(" + SqlField.tableAndField(() => db.tbl.Qtde) + "), 0)";
            return db.execScalarJoin();
        }

        /// <summary>
        /// How many other sale items reached the given quantity.
        /// </summary>
        public static int countTotalItensMaioresVenda(string produtoCodigo, decimal maiorVenda)
        {
            var db = newEfetivadosByTipoOperacao(produtoCodigo, Operacao.TIPO.VENDA);
            db.where += " AND (" + SqlFilter.greaterEqual(() => db.tbl.Qtde) + ")";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Qtde), SqlDbType.Decimal, maiorVenda));
            db.field = "COUNT(*)";
            int count = (int)db.execScalarJoin();
            return count > 0 ? count - 1 : 0;
        }

        /// <summary>
        /// The stock-posting date of the product's latest item of that operation type, the default
        /// date when there is none.
        /// </summary>
        public static DateTime getDataEfetivacaoUltimoMovimentoByTipoOperacao(string produtoCodigo, Operacao.TIPO tipoOperacao)
        {
            var db = newEfetivadosByTipoOperacao(produtoCodigo, tipoOperacao);
            object o = db.db.executeScalar("SELECT MAX(" + SqlField.tableAndField(() => db.tbl.Efetivado_Estoque_Data) + ") FROM " + db.join + " WHERE " + db.where, db.param.ToArray());
            return o == null || o is DBNull ? Util.Tool.getDefaultDateTime() : Convert.ToDateTime(o);
        }

        /// <summary>
        /// The product's purchase items posted to stock at the branch, oldest posting first.
        /// </summary>
        public static List<Movimento_Produto> listComprasEfetivadasByProduto(string produtoCodigo)
        {
            var db = newEfetivadosByTipoOperacao(produtoCodigo, Operacao.TIPO.COMPRA);
            db.select = db.tbl.allFields();
            db.orderby = SqlField.tableAndField(() => db.tbl.Efetivado_Estoque_Data);
            db.skip = 0;
            db.take = 0;
            return db.listUltimasCompras();
        }
    }
}
