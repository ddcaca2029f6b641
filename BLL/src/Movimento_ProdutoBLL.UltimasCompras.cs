/*
 * Lists a product's past sales in the logged-in branch, and adds a combined item or kit to a
 * table's movement inside one transaction. The sales query keeps only items whose stock effect was
 * applied and not reversed, and returns them newest first, one page at a time. The insert shares
 * the ambient DbHelper.get transaction, so opening a new table movement and including the item are
 * committed or rolled back together.
 */
using DAL;
using System;
using System.Collections.Generic;
using Entity;
using Util.Extensions;
using Util.Enumerators;
using System.Data.SqlClient;
using System.Data;
using Util;
using ApiMercos;
using DAL.Repositorys;
using DAL.DataRecords;
using DALCore.Databases;
using System.Transactions;
using DevExpress.Xpf.Printing;
using System.Runtime;
using System.Linq.Expressions;
using DALCore.Databases.SqlRecords;

namespace BLL
{
    public partial class Movimento_ProdutoBLL
    {
        private static DAL.Repositorys.Movimento_ProdutoRepository db = new DAL.Repositorys.Movimento_ProdutoRepository();

        /// <summary>
        /// Joins each item to its Movimento so the branch and operation-type filters can apply,
        /// then returns one page; for example skip 20 and take 10 gives the 21st to 30th most
        /// recent sales.
        /// </summary>
        public static List<Movimento_Produto> listUltimasCompras(Guid ideProduto, int skip, int take)
        {
            var db = new Movimento_ProdutoDAL();
            db.select = db.tbl.allFields() ?? "";
            db.join = db.tbl.joinWithMovimento();
            // The five ANDed placeholders each pair with one parameter in db.param below, so a
            // filter added here also needs its parameter there.
            db.where = $@"({SqlFilter.equal<int>(() => db.tbl.Produto__Ide)}) AND 
                          ({SqlFilter.equal<int>(() => db.tbl.Efetivado_Estoque)}) AND  
                          ({SqlFilter.equal<int>(() => db.tbl.Desefetivado_Estoque)}) AND
                          ({SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Filial__Codigo)}) AND  
                          ({SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Tipo_Operacao)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, ideProduto),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Efetivado_Estoque), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Desefetivado_Estoque), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Tipo_Operacao), SqlDbType.VarChar, Operacao.TIPO.VENDA.toStringDescription()),
            };
            // Sorting by stock-effect date descending is what makes skip and take page from the
            // newest sale back.
            db.orderby = SqlOrderBy.descending<int>(() => db.tbl.Efetivado_Estoque_Data) ?? "";
            db.skip = skip;
            db.take = take;
            return db.listUltimasCompras();
        }

        /// <summary>
        /// Incluíndo Combinado e/ou Kit
        /// </summary>
        public static Movimento_Produto incluirCombinadoOuKitTransaction(Movimento movimento, Mesa mesa, int qtdePessoasNaMesa, Movimento_Produto movimentoProdutoPrincipal, Movimento_Produto movimentoProdutoCombinadoOuKit, bool isKit)
        {
            // Any exception from validation, opening the movement or including the item rolls back
            // all of it and is rethrown to the caller.
            try
            {
                DbHelper.get.BeginTransaction();
                // An empty Ide means the movement is not yet stored, so the table is checked and a
                // movement opened first; isReserva is true unless the Gourmet setting, or failing
                // that the PDV setting, allows products without stock, and it defaults to true
                // when both are null.
                if (movimento.Ide.isEmpty())
                {
                    MovimentoBLL.validMesaEmAberto(mesa, movimento);
                    movimento = Movimento_MesaBLL.abrirMovimentoMesa(mesa, Login.get.Filial, movimento, qtdePessoasNaMesa, isReserva: !(Login.get.Gourmet?.ProdSemEstoque ?? Login.get.PDV?.ProdSemEstoque ?? false));
                }
                Movimento_Produto movimento_produto = incluirCombinadoOuKit(movimento, movimentoProdutoPrincipal, movimentoProdutoCombinadoOuKit, false, isKit);
                DbHelper.get.Commit();
                return movimento_produto;
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
    }
}
