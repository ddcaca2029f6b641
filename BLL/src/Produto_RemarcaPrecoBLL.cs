/*
 * Manages scheduled price changes: it checks and stores each scheduled change (a
 * Produto_RemarcaPreco record), builds schedules from a movement or a product list, applies them
 * to product prices and cancels them. Two data paths are used: the SQL-builder
 * Produto_RemarcaPrecoDAL, whose string filters run under the shared DbHelper transaction, and the
 * static repository, which runs against a UnitOfWork context. Applying a change copies the stored
 * new price into the ProdutoPreco through createAndSaveProdutoPrecoForReajuste, then deletes the
 * record in the same unit of work. Progress appears on the DXSplashScreen, which is closed at the
 * end when active.
 */
using DAL;
using Entity;
using Util.Exceptions;
using System.Collections.Generic;
using System.Linq;
using System;
using DevExpress.Xpf.Core;
using Util.Extensions;
using DAL.DataRecords;
using DAL.Repositorys;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;

namespace BLL
{
    /// <summary>
    /// Holds no instance state: every member is static, and each method builds its own DAL object
    /// except those using the shared repository field.
    /// </summary>
    public class Produto_RemarcaPrecoBLL
    {
        /// <summary>
        /// Shared repository used by delAll, del, getLight, get(Guid) and old_list; save,
        /// valNotExists and the query methods declare a local db of another type that hides this
        /// field.
        /// </summary>
        private static Produtos_RemarcaPrecoRepository db = new Produtos_RemarcaPrecoRepository();

        /// <summary>
        /// Stops at the first failed check with an ExceptionFP. It needs non-null Produto and
        /// Tabela_Preco, and it treats 1900-01-01 as "no date set".
        /// </summary>
        public static void valid(Produto_RemarcaPreco obj)
        {
            if (string.IsNullOrEmpty(obj.Produto.Codigo))
                throw new ExceptionFP("Produto não relacionado a remarcação");

            if (obj.Tabela_Preco.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Tabela de preço não relacionada a remarcação");

            if (obj.Data == new DateTime(1900, 01, 01))
                throw new ExceptionFP("Data não informada");
        }

        /// <summary>
        /// Insert-or-update keyed by Ide. The Ide is assigned before valid and the existence query,
        /// so a new record with an empty Ide gets a fresh Guid, valNotExists returns true for it
        /// and it is inserted. The catch only rethrows.
        /// </summary>
        public static void save(Produto_RemarcaPreco obj)
        {
            try 
            {
                // Local SQL DAL; it hides the static repository field of the same name.
                var db = new Produto_RemarcaPrecoDAL();

                if (obj.Ide.Equals(Guid.Empty))
                    obj.Ide = Guid.NewGuid();
                
                valid(obj);

                if (valNotExists(obj))
                    db.insert(obj);
                else
                    db.update(obj);
            }
            catch { throw; }  
        }

        /// <summary>
        /// Wraps save in the DbHelper transaction. Any exception rolls it back and is rethrown
        /// unchanged, so nothing from this record stays half-written.
        /// </summary>
        public static void saveTransaction(Produto_RemarcaPreco obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                save(obj);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Moves every record whose Produto__Ide equals ideAntigo to ideNovo in a single
        /// updateField call.
        /// </summary>
        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            new Produto_RemarcaPrecoDAL()
            {
                // The SET uses the plain parameter name and the WHERE uses the "old" suffix, so
                // both values for the same column can be bound at once.
                field = SqlFilter.equalOnlyField(() => new Produto_RemarcaPrecoDR().Produto__Ide) ?? "",
                where = $"({SqlFilter.equalOnlyField(() => new Produto_RemarcaPrecoDR().Produto__Ide, "old")})",
                param = new List<System.Data.SqlClient.SqlParameter> 
                {
                     SqlDbParameter.create(SqlFilter.get(() => new Produto_RemarcaPrecoDR().Produto__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                     SqlDbParameter.create(SqlFilter.get(() => new Produto_RemarcaPrecoDR().Produto__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo)
                }
            }.updateField();
        }

        /// <summary>
        /// Returns true when no row has obj.Ide; save uses it to pick insert or update.
        /// </summary>
        public static bool valNotExists(Produto_RemarcaPreco obj)
        {
            var db = new Produto_RemarcaPrecoDAL()
            {
                where = $"({SqlFilter.equal(() => new Produto_RemarcaPrecoDR().Ide)})",
                param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => new Produto_RemarcaPrecoDR().Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide) }
            };

            return db.notExists();
        }

        /// <summary>
        /// Loads records with their product, movement, price table, product price and related
        /// product. Rows whose product or product price has status EXCLUIDO are left out. A null id
        /// list means no id filter.
        /// </summary>
        public static List<Produto_RemarcaPreco> list(List<Guid> idesRemarcacoes = null)
        {
            var db = new Produto_RemarcaPrecoDAL();

            db.select = db.tbl.allFields() + ", " 
                      + db.tbl.ProdutoDR.allFields() + ", " 
                      + db.tbl.MovimentoDR.allFields() + ", "
                      + db.tbl.TabelaPrecoDR.allFields() + ", "
                      + db.tbl.ProdutoPrecoDR.allFields() + ", "
                      + db.tbl.ProdutoRelacionadoDR.allFields("Relacionado");

            // Every join is LEFT, so a record missing its movement or price still comes back. The
            // related-product join, aliased "Relacionado", also requires Relacionado_Ide to differ
            // from Guid.Empty, so products with no relation are not matched to each other through
            // the empty id.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo, db.tbl.TABLE_ALIAS)
                      + $@"
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.TabelaPrecoDR.TABLE_ALIAS, () => db.tbl.Tabela_Preco__Ide, () => db.tbl.TabelaPrecoDR.Ide, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoPrecoDR.TABLE_ALIAS, () => db.tbl.Produto_Preco__Ide, () => db.tbl.ProdutoPrecoDR.Ide, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoRelacionadoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Relacionado_Ide, () => db.tbl.ProdutoRelacionadoDR.Relacionado_Ide, "", "Relacionado")} 
                         AND {SqlFilter.notEqual(() => db.tbl.ProdutoRelacionadoDR.Relacionado_Ide, "Relacionado")}";

            db.where = $@"{SqlFilter.notEqual(() => db.tbl.ProdutoDR.ProdutoPrecoDR.Status)} AND
                          {SqlFilter.notEqual(() => db.tbl.ProdutoDR.Status)} ";

            // One parameter for each placeholder: the two status filters take EXCLUIDO, and the
            // third takes Guid.Empty for the extra condition on the related-product join.
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.ProdutoPrecoDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoRelacionadoDR.Relacionado_Ide, "Relacionado"), System.Data.SqlDbType.UniqueIdentifier, Guid.Empty)
            };

            // Ids are turned into strings because inForString takes a list of strings.
            if (idesRemarcacoes != null)
                db.where = db.where + " AND " + SqlFilter.inForString(() => db.tbl.Ide, idesRemarcacoes.Select(i => i.ToString()).ToList());

            // Newest date first; within a date, the highest movement sequence comes first.
            db.orderby = SqlOrderBy.descending(() => db.tbl.Data) + ", " + SqlOrderBy.descending(() => db.tbl.MovimentoDR.Sequencia);

            return db.listJoinReajuste();
        }

        /// <summary>
        /// Deletes every record with a non-empty Ide inside the caller's unit-of-work context, then
        /// calls Commit on the repository.
        /// </summary>
        public static void delAll(UnitOfWork unitOfWork)
        {
            db.Delete(i => !i.Ide.Equals(Guid.Empty), unitOfWork.Context);
            db.Commit();
        }

        /// <summary>
        /// Deletes one record by Ide in the caller's context; reajusteAll, reajusteSelecionados and
        /// cancelSelecionados call it once per record.
        /// </summary>
        public static void del(Guid ide, UnitOfWork unitOfWork)
        {
            db.Delete(i => i.Ide.Equals(ide), unitOfWork.Context);
            db.Commit();
        }

        /// <summary>
        /// Changes pp in place: PrecoNovo becomes the current Preco, the change is stamped with the
        /// time and linked to the product's code and Ide, and then it is saved. Without a unit of
        /// work, ProdutoPrecoBLL.save is used; with one, old_save is used so the write joins that
        /// transaction.
        /// </summary>
        public static void createAndSaveProdutoPrecoForReajuste(ProdutoPreco pp, Produto produto, UnitOfWork unitOfWork = null)
        {
            pp.Preco = pp.PrecoNovo;
            pp.DataAlteracao = DateTime.Now;
            pp.Produto__Codigo = produto.Codigo;
            pp.Produto__Ide = produto.Ide;

            if (unitOfWork == null)
                ProdutoPrecoBLL.save(pp, produto);
            else
                ProdutoPrecoBLL.old_save(pp, produto, unitOfWork);
        }

        /// <summary>
        /// Applies every price of each entry/exit item at once, with no check that the price
        /// changed. A null filter takes all items; otherwise an item runs only if its product code
        /// is in the list. It opens no transaction of its own.
        /// </summary>
        public static void reajustarPrecosNow(Movimento obj, List<string> filtroProdutos = null)
        {
            obj.ProdutosOnlyEntradaSaida
                .ForEach(i => {
                    if (filtroProdutos == null || filtroProdutos.Contains(i.Produto__Codigo))
                    {
                        DXSplashScreen.SetState("Alterando linha " + i.Linha);

                        i.Produto__Precos
                            .ForEach(j => { createAndSaveProdutoPrecoForReajuste(j, i.Produto); });
                    }
                });

            if (DXSplashScreen.IsActive)
                DXSplashScreen.Close();
        }
        /// <summary>
        /// The counter i is the 1-based product number shown in progress messages.
        /// PrecosParaRemarcar decides which prices are applied. The cost price is applied only when
        /// reajustaPrecoCusto is set and it really changes: Preco 10 with PrecoNovo 10 is skipped,
        /// and 10 to 12 is applied.
        /// </summary>
        public static void reajustarPrecosNow(List<Produto> produtos, bool reajustaPrecoCusto)
        {
            DXSplashScreen.SetState("Reajustando preços...");

            int i = 0;
            produtos.ForEach(item => 
            {
                i += 1;

                foreach (var j in item.PrecosParaRemarcar())
                {
                    DXSplashScreen.SetState($"Alterando linha {i} item {item.getCodigo_PadraoFilial}");
                    createAndSaveProdutoPrecoForReajuste(j, item);
                }

                if (reajustaPrecoCusto && !item.Custo.Preco.Equals(item.Custo.PrecoNovo))
                    createAndSaveProdutoPrecoForReajuste(item.Custo, item);
            });

            if (DXSplashScreen.IsActive)
                DXSplashScreen.Close();
        }

        /// <summary>
        /// Applies the pending changes of one employee, or of everyone when funcionarioIde is
        /// Guid.Empty, inside one unit of work. The list is read before the transaction begins.
        /// Each record updates its price and is then deleted, so a failure anywhere rolls back
        /// every price and every deletion.
        /// </summary>
        public static void reajusteAll(Guid funcionarioIde)
        {
            DXSplashScreen.SetState("Capturando preços...");
            var lprw = listProduto_RemarcaPrecoWrapper(funcionarioIde).Select(i => i.Produto_RemarcaPreco).ToList();
            var unitOfWork = new UnitOfWork();

            try
            {
                unitOfWork.BeginTransaction();

                lprw.ForEach(i => {
                    DXSplashScreen.SetState("Remarcando produto " + i.Produto.Codigo + " ...");
                    // The stored Preco_Novo overrides whatever PrecoNovo the loaded price row
                    // holds, because createAndSaveProdutoPrecoForReajuste reads PrecoNovo.
                    i.Produto_Preco.PrecoNovo = i.Preco_Novo;
                    createAndSaveProdutoPrecoForReajuste(i.Produto_Preco, i.Produto, unitOfWork);
                    del(i.Ide, unitOfWork);
                });

                unitOfWork.CommitAndSave();

                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
            catch
            {
                unitOfWork.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Same flow as reajusteAll, but only for the given Ides, each loaded through getLight
        /// inside the same unit of work so the reads share the transaction.
        /// </summary>
        public static void reajusteSelecionados(List<Guid> listIde)
        {
            DXSplashScreen.SetState("Reajustando preços...");
            var unitOfWork = new UnitOfWork();

            try
            {
                unitOfWork.BeginTransaction();

                listIde.ForEach(i => {
                    var prr = getLight(i, unitOfWork);
                    DXSplashScreen.SetState("Remarcando produto " + prr.Produto.Codigo + " ...");
                    prr.Produto_Preco.PrecoNovo = prr.Preco_Novo;
                    createAndSaveProdutoPrecoForReajuste(prr.Produto_Preco, prr.Produto, unitOfWork);
                    del(i, unitOfWork);
                });

                unitOfWork.CommitAndSave();

                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
            catch
            {
                unitOfWork.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Prepares a movement's items for repricing. With CUSTO_EM_REAIS, the current cost is the
        /// product's Custo1 and the new cost is the item's final unit value. With CUSTO_MEDIO, the
        /// current cost is that unit value and the new cost is the average cost calculated by
        /// ProdutoBLL. Any other type leaves both costs as they were, but they are still copied
        /// into the prices.
        /// </summary>
        public static void fillMovForReajustePreco(Movimento obj, ProdutoPreco.TIPO_CUSTO tipoCusto, bool ignorarDescontoCusto = false, bool adicionarDifalAntecipacaoIcmsCusto = false)
        {
            foreach (var item in obj.ProdutosOnlyEntradaSaida)
            {
                // The flags are stored on the item as well as passed to getValor_Unit_Final and
                // calcCustoMedio.
                item.Ignorar_Desconto_Custo = ignorarDescontoCusto;
                item.AdicionarDifalAntecipacaoIcmsCusto = adicionarDifalAntecipacaoIcmsCusto;

                if (tipoCusto.Equals(ProdutoPreco.TIPO_CUSTO.CUSTO_EM_REAIS))
                {
                    item.Custo_Atual = item.Produto.Custo1;
                    item.Custo_Novo = item.getValor_Unit_Final(ignorarDescontoCusto, adicionarDifalAntecipacaoIcmsCusto);
                }
                else if (tipoCusto.Equals(ProdutoPreco.TIPO_CUSTO.CUSTO_MEDIO))
                {
                    item.Custo_Atual = item.getValor_Unit_Final(ignorarDescontoCusto, adicionarDifalAntecipacaoIcmsCusto);
                    item.Custo_Novo = ProdutoBLL.calcCustoMedio(item.Produto, item.Qtde, item.Valor_Final_Unitario, ignorarDescontoCusto, adicionarDifalAntecipacaoIcmsCusto);
                }

                // Each price of the item gets the new cost as current and replacement cost, plus
                // the item's freight percentage.
                foreach (var pp in item.Produto__Precos)
                {
                    pp.PrecoCustoAtual = item.Custo_Novo;
                    pp.CustoReposicao = item.Custo_Novo;
                    pp.Frete = item.getFrete_Perc;

                    // Both margins start at the current margin, so the new margin is unchanged
                    // until someone edits it.
                    pp.MargemAnterior = pp.Margem;
                    pp.MargemNovo = pp.Margem;
                }
            }
            
        }

        /// <summary>
        /// With a null filter, the whole movement is scheduled, so any existing record for the
        /// movement is rejected. With a filter, an empty list is rejected, and validScheduleItem
        /// throws if any listed product is already scheduled for the movement.
        /// </summary>
        private static void isValidReajusteSchedule(Movimento obj, List<string> filtroProdutos = null)
        {
            if (filtroProdutos == null)
            {
                if (validSchedule(obj.Ide))
                    throw new ExceptionFP("Já existe um agendamento para esse movimento");
            }
            else
            {
                if (filtroProdutos.Count == 0)
                    throw new ExceptionFP("Selecione ao menos um produto para ser reajustado");

                validScheduleItem(obj.Ide, filtroProdutos);
            }
        }

        /// <summary>
        /// Validation runs before the splash message and the transaction, so a rejected schedule
        /// never opens a transaction. All price rows and records are written in one DbHelper
        /// transaction and rolled back together on failure.
        /// </summary>
        public static void createReajustePrecosScheduleTransaction(Movimento obj, List<string> filtroProdutos = null)
        {
            isValidReajusteSchedule(obj, filtroProdutos);
            DXSplashScreen.SetState("Agendando reajuste de preços...");

            try
            {
                DbHelper.get.BeginTransaction();

                foreach (var item in obj.ProdutosOnlyEntradaSaida)
                {
                    if (filtroProdutos == null || filtroProdutos.Contains(item.Produto__Codigo))
                    {
                        DXSplashScreen.SetState($"Agendando linha {item.Linha} item {item.getCodigo_PadraoFilial}");

                        foreach (var pp in item.Produto__Precos)
                        {
                            // Only prices that change, have a non-zero new value and belong to a
                            // price table are scheduled.
                            if (!pp.Preco.Equals(pp.PrecoNovo) && pp.PrecoNovo.isNotZero() && pp.TabelaPreco__Ide.isNotEmpty())
                            {
                                // A price with no stored row is created right away with the new
                                // price applied. The schedule record is written for it anyway.
                                if (ProdutoPrecoBLL.valNotExists(pp))
                                    createAndSaveProdutoPrecoForReajuste(pp, item.Produto);

                                // Data is set to now so valid passes its date check. The
                                // movement's seller is stored as the employee, which lets
                                // reajusteAll filter by employee.
                                var prr = new Produto_RemarcaPreco() 
                                {
                                    Ide = Guid.NewGuid(),                                                                                                              
                                    Movimento = obj,
                                    Produto = item.Produto,
                                    Tabela_Preco = pp.TabelaPreco,
                                    Produto_Preco = pp,
                                    Data = DateTime.Now,
                                    Preco_Novo = pp.PrecoNovo,
                                    Margem_Novo = pp.MargemNovo,
                                    Funcionario__Ide = obj.Vendedor.Ide
                                };

                                save(prr);
                            }
                        }
                    }
                }

                DbHelper.get.Commit();

                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Schedules from a product list with no movement and no prior validation. An existing
        /// record for the same product and table, looked up with a Guid.Empty movement, keeps its
        /// Ide, so save updates it instead of adding a second one.
        /// </summary>
        public static void createReajustePrecosScheduleTransaction(List<Produto> obj)
        {
            DXSplashScreen.SetState("Agendando reajuste de preços...");

            try
            {
                int i = 0;
                DbHelper.get.BeginTransaction();

                foreach (var item in obj)
                {
                    DXSplashScreen.SetState($"Agendando linha {i += 1} item {item.getCodigo_PadraoFilial}");

                    foreach (var pp in item.PrecosParaRemarcar())
                    {
                        if (ProdutoPrecoBLL.valNotExists(pp))
                            createAndSaveProdutoPrecoForReajuste(pp, item);

                        // An Ide of Guid.Empty is treated as no existing record, and a new Guid is
                        // used.
                        Guid ide = @get(pp.Produto__Codigo, pp.TabelaPreco__Ide, Guid.Empty).Ide;

                        var prr = new Produto_RemarcaPreco()
                        {
                            Ide = ide.Equals(Guid.Empty) ? Guid.NewGuid() : ide,
                            Movimento = new Movimento(),
                            Produto = item,
                            Tabela_Preco = pp.TabelaPreco,
                            Produto_Preco = pp,
                            Data = DateTime.Now,
                            Preco_Novo = pp.PrecoNovo,
                            Margem_Novo = pp.MargemNovo,
                            Funcionario__Ide = Login.get.User.Ide
                        };

                        save(prr);
                    }
                }

                DbHelper.get.Commit();

                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        
        /// <summary>
        /// True when any record references the movement; it blocks a second full-movement schedule.
        /// </summary>
        public static bool validSchedule(Guid ideMovimento)
        {
            var db = new Produto_RemarcaPrecoDAL()
            {
                where = $"({SqlFilter.equal(() => new Produto_RemarcaPrecoDR().Movimento__Ide)})",
                param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => new Produto_RemarcaPrecoDR().Movimento__Ide), System.Data.SqlDbType.UniqueIdentifier, ideMovimento) }
            };

            return db.exists();
        }
        /// <summary>
        /// Fetches one record for the movement whose product code is in the list. A non-empty Ide
        /// means a match, and the error names that record's product code.
        /// </summary>
        public static void validScheduleItem(Guid ideMovimento, List<string> filtroProdutos)
        {
            var db = new Produto_RemarcaPrecoDAL()
            {
                where = $@"({SqlFilter.equal(() => new Produto_RemarcaPrecoDR().Movimento__Ide)}) 
                             AND ({SqlFilter.inForString(() => new Produto_RemarcaPrecoDR().Produto__Codigo, filtroProdutos)})",

                param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => new Produto_RemarcaPrecoDR().Movimento__Ide), System.Data.SqlDbType.UniqueIdentifier, ideMovimento) }
            };

            var prr = db.get();

            if (!prr.Ide.Equals(Guid.Empty))
                throw new ExceptionFP($"Já existe neste movimento, um agendamento para o produto {prr.Produto__Codigo}");
        }

        /// <summary>
        /// Deletes the selected records in one unit of work without touching any price, so
        /// cancelled changes are simply dropped.
        /// </summary>
        public static void cancelSelecionados(List<Guid> listIde)
        {
            DXSplashScreen.SetState("Cancelando reajustes...");
            var lprw = listProduto_RemarcaPrecoWrapper(Guid.Empty).Select(i => i.Produto_RemarcaPreco).ToList();
            var unitOfWork = new UnitOfWork();

            try
            {
                unitOfWork.BeginTransaction();
                listIde.ForEach(i => { del(i, unitOfWork); });
                unitOfWork.CommitAndSave();

                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
            catch
            {
                unitOfWork.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Reloads the product by code and the product price by product code and table, the price
        /// read through the unit of work. The obj.Produto already attached must be non-null, since
        /// its Codigo is read.
        /// </summary>
        public static Produto_RemarcaPreco fillLight(Produto_RemarcaPreco obj, UnitOfWork unitOfWork)
        {
            obj.Produto = ProdutoBLL.getOnlyProduto(obj.Produto.Codigo);
            obj.Produto_Preco = ProdutoPrecoBLL.old_get(obj.Produto__Codigo, obj.Tabela_Preco__Ide, unitOfWork);

            return obj;
        }

        /// <summary>
        /// A missing Ide yields a blank record, which is still passed to fillLight.
        /// </summary>
        public static Produto_RemarcaPreco getLight(Guid ide, UnitOfWork unitOfWork)
        {
            var obj = db.Find(unitOfWork.Context, ide) ?? new Produto_RemarcaPreco();
            return fillLight(obj, unitOfWork);
        }

        /// <summary>
        /// Exact match on product code, price table and movement. The product-list scheduling path
        /// passes Guid.Empty as the movement.
        /// </summary>
        public static Produto_RemarcaPreco get(string codigoProduto, Guid tabelaPreco, Guid movimento)
        {
            var db = new Produto_RemarcaPrecoDAL()
            {
                where = $@" {SqlFilter.equal(() => new Produto_RemarcaPrecoDR().Produto__Codigo)} AND
                           {SqlFilter.equal(() => new Produto_RemarcaPrecoDR().Tabela_Preco__Ide)} AND
                           {SqlFilter.equal(() => new Produto_RemarcaPrecoDR().Movimento__Ide)}",

                param = new List<System.Data.SqlClient.SqlParameter> 
                {
                    SqlDbParameter.create(SqlFilter.get(() => new Produto_RemarcaPrecoDR().Produto__Codigo), System.Data.SqlDbType.VarChar, codigoProduto),
                    SqlDbParameter.create(SqlFilter.get(() => new Produto_RemarcaPrecoDR().Tabela_Preco__Ide), System.Data.SqlDbType.UniqueIdentifier, tabelaPreco),
                    SqlDbParameter.create(SqlFilter.get(() => new Produto_RemarcaPrecoDR().Movimento__Ide), System.Data.SqlDbType.UniqueIdentifier, movimento)
                }
            };

            return db.get();
        }

        /// <summary>
        /// Full load with no unit of work: a product for the gourmet screens, the product price and
        /// the price table, each by its own query.
        /// </summary>
        public static Produto_RemarcaPreco fill(Produto_RemarcaPreco obj)
        {
            obj.Produto = ProdutoBLL.getLightToGourmet(obj.Produto__Codigo);
            obj.Produto_Preco = ProdutoPrecoBLL.get(obj.Produto__Codigo, obj.Tabela_Preco__Ide);
            obj.Tabela_Preco = TabelaPrecoBLL.get(obj.Tabela_Preco__Ide);

            return obj;
        }

        /// <summary>
        /// A missing Ide gives a blank record that is still passed to fill.
        /// </summary>
        public static Produto_RemarcaPreco get(Guid ide)
        {
            var obj = db.Find(ide) ?? new Produto_RemarcaPreco();
            return fill(obj);
        }

        /// <summary>
        /// Lists pending records, with optional paging, as wrappers that expose the nested objects
        /// at the top level.
        /// </summary>
        public static List<Produto_RemarcaPrecoWrapper> listProduto_RemarcaPrecoWrapper(Guid funcioanrioIde, int skip = 0, int take = 0)
        {
            var db = new Produto_RemarcaPrecoDAL();

            db.select = db.tbl.allFields() + ", "
                      + db.tbl.ProdutoDR.allFields() + ", "
                      + db.tbl.MovimentoDR.allFields() + ", "
                      + db.tbl.TabelaPrecoDR.allFields() + ", "
                      + db.tbl.ProdutoPrecoDR.allFields() + ", "
                      + db.tbl.FuncionarioDR.allFields();

            // Product, price table and product price are INNER joins, so records lacking any of
            // them are dropped. Movement and employee are LEFT joins and may be empty.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo, db.tbl.TABLE_ALIAS)
                      + $@"
                          {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, "")}
                          {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.TabelaPrecoDR.TABLE_ALIAS, () => db.tbl.Tabela_Preco__Ide, () => db.tbl.TabelaPrecoDR.Ide, "")}
                          {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoPrecoDR.TABLE_ALIAS, () => db.tbl.Produto_Preco__Ide, () => db.tbl.ProdutoPrecoDR.Ide, "")}
                          {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.FuncionarioDR.TABLE_ALIAS, () => db.tbl.Funcionario__Ide, () => db.tbl.FuncionarioDR.Ide, "")}";

            // The null-coalesce keeps db.where a string even if notEqual returns null, so the AND
            // below still builds.
            db.where = SqlFilter.notEqual(() => db.tbl.ProdutoPrecoDR.Status) ?? "";

            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt())
            };

            // Guid.Empty means every employee; reajusteAll and cancelSelecionados rely on this.
            if (funcioanrioIde.isNotEmpty())
            {
                db.where = $"{db.where} AND {SqlFilter.equal(() => db.tbl.Funcionario__Ide)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Funcionario__Ide), System.Data.SqlDbType.UniqueIdentifier, funcioanrioIde));
            }

            // Ordered by product code, then by movement, so changes to the same product appear
            // together.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Produto__Codigo) + ", " + SqlOrderBy.ascending(() => db.tbl.Movimento__Ide);

            // skip and take are passed as given to listJoinOrderByPagination.
            db.skip = skip;
            db.take = take;

            var l = new List<Produto_RemarcaPrecoWrapper>();
            var lprr = db.listJoinOrderByPagination();

            foreach (var i in lprr)
            {
                l.Add(new Produto_RemarcaPrecoWrapper() 
                {
                    Produto_RemarcaPreco = i,
                    Produto = i.Produto,
                    Movimento = i.Movimento,
                    Tabela_Preco = i.Tabela_Preco,
                    Produto_Preco = i.Produto_Preco
                });
            }

            return l;
        }

        /// <summary>
        /// Returns the repository's queryable directly; list is marked as its replacement.
        /// </summary>
        [Obsolete("Esse método foi substituido pelo list")]
        public static IQueryable<Produto_RemarcaPrecoWrapper> old_list()
        {
            return db.list();
        }

        /// <summary>
        /// Runs one full get per Ide, keeping the input order, so a long selection runs many
        /// queries.
        /// </summary>
        public static List<Produto_RemarcaPreco> listForReport(List<Guid> listIde)
        {
            List<Produto_RemarcaPreco> lo = new List<Produto_RemarcaPreco>();
            listIde.ForEach(i => { lo.Add(get(i)); });

            return lo;
        }

        /// <summary>
        /// True when at least one record exists for the product code, in any movement or price
        /// table.
        /// </summary>
        public static bool hasAnyByProduto(string codigoProduto)
        {
            var db = new Produto_RemarcaPrecoDAL()
            {
                where = $"({SqlFilter.equal(() => new Produto_RemarcaPrecoDR().Produto__Codigo)})",
                param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => new Produto_RemarcaPrecoDR().Produto__Codigo), System.Data.SqlDbType.VarChar, codigoProduto) }
            };

            return db.list().Any();
        }
    }
}
