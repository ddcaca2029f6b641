/*
 * Business logic for the line items of a stock transfer, reached through two data paths: the SQL
 * DAL, whose where, param and field members must be set before its action call, and the repository
 * used for reads and bulk changes. save asks valNotExists whether the Ide is already stored and
 * then inserts or updates. list loads a transfer's items and hydrates each one through fill, and
 * delProdutos builds on list. geraTransferencia_ProdutosByListMovimento_Produto only builds items
 * in memory on the transfer. saveMovimento_Produto turns one item into a stock movement and
 * adjusts stock.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using DAL;
using DAL.Repositorys;
using Util;
using BLL.Configs;
using DALCore.Databases.SqlRecords;

namespace BLL
{
    public class Transferencia_ProdutoBLL
    {
        #region OPERAÇÕES

        /// <summary>
        /// Returns the DAL's notExists result for a parameterized filter on Ide; the where text and
        /// the parameter list must both be set before notExists runs.
        /// </summary>
        public static bool valNotExists(Transferencia_Produto obj)
        {
            Transferencia_ProdutoDAL db = new Transferencia_ProdutoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }

        public static void save(Transferencia_Produto obj)
        {
            // The Ide is filled before the existence check, so a newly generated Ide normally
            // takes the insert path below.
            obj.Ide = obj.Ide.genGuidIfEmpty();

            //So irá atualizar o Data_Alteração caso não seja uma chamada do Bridge
            if (!Login.get.IsSyncBridge)
                obj.Data_Alteracao = System.DateTime.Now;
            
            Transferencia_ProdutoDAL db = new Transferencia_ProdutoDAL();
            // Costs one extra query per save; insert or update is chosen only by whether the Ide
            // is already stored.
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        #endregion

        #region VALIDAÇÕES

        /// <summary>
        /// Rewrites Produto__Ide on every row that holds the old value, e.g. A→B turns all rows
        /// with A into B. The field and where both name the same column, told apart only by the
        /// "old" suffix, which must match the suffix on the second parameter.
        /// </summary>
        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            Transferencia_ProdutoDAL db = new Transferencia_ProdutoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide, "old") + ")";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo)
            };

            db.updateField();
        }

        /// <summary>
        /// Same old-to-new rewrite as updateProdutoIde, applied to ProdutoGrade__Ide.
        /// </summary>
        public static void updateProdutoGradeIde(Guid ideAntigo, Guid ideNovo)
        {
            Transferencia_ProdutoDAL db = new Transferencia_ProdutoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.ProdutoGrade__Ide) ?? "";
            db.where = SqlFilter.equalOnlyField(() => db.tbl.ProdutoGrade__Ide, "old") ?? "";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoGrade__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoGrade__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo)
            };

            db.updateField();
        }

        #endregion

        #region OBTENÇÃO DE DADOS

        /// <summary>
        /// Mutates and returns the same object. The product is looked up by grade when a grade Ide
        /// is set and by product code otherwise. Composition is loaded only for manufactured
        /// products.
        /// </summary>
        static Transferencia_Produto fill(Transferencia_Produto obj)
        {
            obj.Tabela_Preco = TabelaPrecoBLL.get(obj.Tabela_Preco__Ide);
            obj.Produto = obj.ProdutoGrade__Ide.isNotEmpty() ? ProdutoBLL.getByIdeGrade(obj.ProdutoGrade__Ide) : ProdutoBLL.get(obj.Produto__Codigo);

            if (obj.Produto.Fabricado)
                obj.Produto.ProdutosComposicao = ProdutoComposicaoBLL.getByProdutoToLight(obj.Produto.Codigo);

            return obj;
        }

        static List<Transferencia_Produto> fillList(List<Transferencia_Produto> lo)
        {
            lo.ForEach(i => fill(i));
            return lo;
        }

        /// <summary>
        /// Materializes the repository query first and then hydrates each item, so each item costs
        /// its own price-table and product lookups.
        /// </summary>
        public static List<Transferencia_Produto> list(Guid transfIde)
        {
            Transferencia_ProdutoRepository db = new Transferencia_ProdutoRepository();
            return fillList(db.Get(i => i.Transferencia__Ide.Equals(transfIde)).ToList());
        }

        /// <summary>
        /// Does not remove rows: every item of the transfer is reloaded, has Tipo set to "C" and is
        /// updated. The update uses the unit of work's context when one is given and the
        /// repository's own context otherwise. On any exception, a supplied unit of work is rolled
        /// back before the exception is rethrown.
        /// </summary>
        public static void delProdutos(Guid transfIde, UnitOfWork unitOfWork)
        {
            try
            {
                var dbTP = new Transferencia_ProdutoRepository();
                var lTransfProd = BLL.Transferencia_ProdutoBLL.list(transfIde);

                lTransfProd.ForEach(i =>
                {
                    i.Tipo = 'C'.ToString();
                    dbTP.Update(i, unitOfWork?.Context ?? dbTP.Context);
                });
                dbTP.Commit();
            }
            catch
            {
                if (unitOfWork != null)
                    unitOfWork.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Physically deletes every row of the transfer through the repository and commits at once.
        /// </summary>
        public static void delProdutosForUnitTest(Guid transfIde, UnitOfWork unitOfWork)
        {
            Transferencia_ProdutoRepository db = new Transferencia_ProdutoRepository();
            db.Delete(i => i.Transferencia__Ide.Equals(transfIde));
            db.Commit();
        }

        /// <summary>
        /// The movement item must be saved before stock is adjusted. The last argument is true only
        /// when the movement's operation type equals the ENTRADA description.
        /// </summary>
        public static void saveMovimento_Produto(Entity.Movimento obj, Transferencia_Produto transfProd, bool semEstoque)
        {
            Movimento_Produto mp = MovimentoBLL.getTransferenceItem(obj, transfProd, semEstoque);

            Movimento_ProdutoBLL.save(mp);
            Estoque_AtualBLL.inventoryAdjustment(obj, mp, !semEstoque, obj.Tipo_Operacao.Equals(Entity.Operacao.TIPO.ENTRADA.toStringDescription()));
        }

        #endregion

        /// <summary>
        /// Appends one new item per movement line to o.Transferencia_Produtos and saves nothing.
        /// Both configs are read once before the loop. An empty list adds nothing and never reaches
        /// the cost-table check.
        /// </summary>
        public static void geraTransferencia_ProdutosByListMovimento_Produto(Entity.Transferencia o, List<Entity.Movimento_Produto> lo)
        {
            try
            {
                bool transfCperco = BLL.Configs.Transferencia_ConfigBLL.get().Transferencia_Com_Preco;
                Entity.Configs.Tabela_Preco_Config conf_Tbl_Preco = BLL.Configs.Tabela_Preco_ConfigBLL.get();

                foreach (Entity.Movimento_Produto mov in lo)
                {
                    // Each item gets a fresh Guid and an empty Tipo. Grade Ide and grade code come
                    // from the product's SelectedGrade.
                    Transferencia_Produto itemTransf = new Transferencia_Produto()
                    {
                        Ide = Guid.NewGuid(),
                        Transferencia__Ide = o.Ide,
                        Tipo = string.Empty,
                        Produto = mov.Produto,
                        Qtde = mov.Qtde,
                        Produto__Tipo = mov.Produto.Tipo,
                        ProdutoGrade__Ide = mov.Produto.SelectedGrade.Ide,
                        Produto__Codigo_Grade = mov.Produto.SelectedGrade.Codigo,

                        //Desefetivado
                        DesefetivadoEstoque = mov.Desefetivado_Estoque,
                        DesefetivadoEstoqueData = mov.Desefetivado_Estoque_Data,
                        DesefetivadoEstoquePor__Ide = mov.Desefetivado_Estoque_Por,
                        DesefetivadoEstoqueMachineMac = mov.Desefetivado_Estoque_Machine_Mac,
                        DesefetivadoEstoqueMachineName = mov.Desefetivado_Estoque_Machine_Name,
                        DesefetivadoEstoqueVersao = mov.Desefetivado_Estoque_Versao,
                        DesefetivadoEstoqueBridge = mov.Desefetivado_Estoque_Bridge
                    };

                    //Ajuste para quando a Transferência é configurada para transferir com preço, ou seja, considerar o preço de custo
                    if (transfCperco)
                    {

                        //valida se existe a tabela de preço de custo, caso não tenha configurada não faz sentido a funcionalidade acima
                        if (conf_Tbl_Preco.Tabela_Padrao_Custo.Equals(Guid.Empty))
                            throw new Util.Exceptions.ExceptionFP("Não existe tabela de preço configurada, configure a tabela de Custo padrão a ser utilizada");

                        //seta o valor na transferencia
                        itemTransf.Valor_Unit = mov.Produto.getPrecoTabela(conf_Tbl_Preco.Tabela_Padrao_Custo);
                        // Unit cost times quantity, e.g. 2.50 × 4 = 10.00; when pricing is off,
                        // the price fields keep their defaults.
                        itemTransf.Valor_Total = itemTransf.Valor_Unit * itemTransf.Qtde;
                        itemTransf.Tabela_Preco__Ide = conf_Tbl_Preco.Tabela_Padrao_Custo;
                    }


                    o.Transferencia_Produtos.Add(itemTransf);
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }
    }
}
