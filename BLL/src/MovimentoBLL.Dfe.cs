/*
 * Handles stock posting, soft deletion, electronic fiscal document (DF-e) records and some loading
 * helpers for a movement, as one part of the partial MovimentoBLL class.
 * inventoryAdjustmentProdutos hands each pending product line to Estoque_AtualBLL, and
 * baixaEstoqueAoGravar uses it to post stock and flag the movement before saving it.
 * apagarMovimento and saveNfeTransaction run their writes inside a DbHelper transaction and roll
 * back and rethrow on any exception, while saveCF uses a UnitOfWork instead. The update…__Ide
 * methods each repoint one employee column from an old Ide to a new one, and the last two methods
 * build a MovimentoDAL with its select, join, where and parameters set.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Collections.Generic;
using Entity;
using DAL;
using Util.Exceptions;
using DALCore.Databases;
using Util.Extensions;
using DALCore.Databases.SqlRecords;
using System.Data;
using Util;
using Util.Enumerators;
using System.Data.SqlTypes;
using DAL.DataRecords;
using DAL.Repositorys;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Returns at once when the operation does not move stock. When efetivar is true it picks
        /// entry/exit lines whose Efetivado_Estoque is false, and when false it picks lines whose
        /// Desefetivado_Estoque is false. It then adjusts each one with the same verification,
        /// direction and cost options.
        /// </summary>
        public static void inventoryAdjustmentProdutos(Movimento obj, bool verificarEstoque, bool saida = true, bool efetivar = true,
            bool skipDescontoAndCusto = false, bool adicionarDifalAntecipacaoIcmsCusto = false)
        {
            if (!obj.Operacao.Estoque)
                return;

            // ToList takes a snapshot, so the set of lines to adjust is fixed before any
            // adjustment runs, even if a line's flags change during the loop.
            var movProds = (efetivar ? obj.ProdutosOnlyEntradaSaida.Where(i => !i.Efetivado_Estoque) : obj.ProdutosOnlyEntradaSaida.Where(i => !i.Desefetivado_Estoque)).ToList();

            foreach (var movProd in movProds)
            {
                Estoque_AtualBLL.inventoryAdjustment(obj, movProd, verificarEstoque, saida, efetivar, skipDescontoCusto: skipDescontoAndCusto,
                    adicionarDifalAntecipacaoIcmsCusto: adicionarDifalAntecipacaoIcmsCusto);
            }
        }

        /// <summary>
        /// Soft delete: child records are removed, but the movement row stays and only its Status
        /// is set to Apagado. The status change and the log entry are written in the same
        /// transaction, so a failure at any step undoes all of them.
        /// </summary>
        public static void apagarMovimento(Movimento movimento, Tela tela)
        {
            try
            {
                isValidOperacoesBridge(movimento, true);
                DbHelper.get.BeginTransaction();
                Movimento_FinanceiroBLL.delByMovimento(movimento);
                Movimento_ProdutoBLL.delByMovimento(movimento.Ide);
                Movimento_NFeBLL.delByMovimento(movimento.Ide);
                // Movimento_Mesa and Movimento_OS are dereferenced for their Ide, so both must be
                // non-null here.
                Movimento_MesaBLL.del(movimento.Movimento_Mesa.Ide);
                Movimento_OSBLL.del(movimento.Movimento_OS.Ide);

                // The first instance only supplies db.tbl to the lambdas in the initializer below.
                // They run before the new object is assigned, so column names come from this
                // instance.
                var db = new MovimentoDAL();
                db = new MovimentoDAL
                {
                    field = SqlFilter.equalOnlyField(() => db.tbl.Status),
                    where = SqlFilter.equalOnlyField(() => db.tbl.Ide),
                    param = new List<SqlParameter>
                    {
                        SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status),                    SqlDbType.Int,              Registro.Status.Apagado.toInt()),
                        SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Ide),                       SqlDbType.UniqueIdentifier, movimento.Ide),
                    }
                };
                // Generates an update of just the Status column for the row whose Ide matches,
                // using the two parameters above.
                db.updateField();

                // The message reads Filial and Dados_NFe, so both must be non-null.
                LogBLL.save(Tipo.Apagar, "Apagou saída Filial "
                    + movimento.Filial.Codigo + " Ide: " + movimento.Ide + " Sequencia: " + movimento.Sequencia + " Numero da Nota: " + movimento.Dados_NFe.Numero_Nota, tela, movimento.Ide);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Clears only the identifier that matches the current DF-e model, then replaces Dados_NFe
        /// with an empty Movimento_NFe. The model check must come before the replacement because it
        /// reads the old record. Nothing is written to the database here.
        /// </summary>
        public static void revertDadosDfe(Movimento movimento)
        {
            if (movimento.Dados_NFe.isMdfe())
                movimento.MDFeIdentificador = Guid.Empty;
            else if (movimento.Dados_NFe.isNfe())
                movimento.NFe_Identificador = Guid.Empty;
            else if (movimento.Dados_NFe.isCfe())
                movimento.CFeIdentificador = Guid.Empty;
            else if (movimento.Dados_NFe.isNfce())
                movimento.NFCe_Identificador = Guid.Empty;

            // For a model that matches none of the four checks, no identifier is cleared and only
            // this replacement happens.
            movimento.Dados_NFe = new Movimento_NFe();
        }

        /// <summary>
        /// When the DF-e record is new, this reserves and links its number and saves the movement,
        /// then saves the DF-e and stamps the number on the movement's accounts. An existing record
        /// skips straight to the DF-e save and account update. With multiNfEmissao false, a new
        /// CF-e that still has number zero commits early, before anything is saved.
        /// </summary>
        public static void saveNfeTransaction(Movimento movimento, bool multiNfEmissao = false)
        {
            movimento.setSaveProperties();

            // The accounts are read before the transaction starts, and the same list is saved at
            // the end.
            List<Financeiro_Conta> listaContas = Financeiro_ContaBLL.listByMovimentoOrigem(movimento.Ide);
            try
            {
                DbHelper.get.BeginTransaction();

                if (Movimento_NFeBLL.valNotExists(movimento.Dados_NFe.Ide))
                {
                    // A new DF-e record is refused if the movement already has one of the same
                    // model, which blocks two records of one model for one movement.
                    if (Movimento_NFeBLL.valExists(movimento.Ide, movimento.Dados_NFe.Modelo))
                        throw new ExceptionFP("DF-e já registrada no banco com identificador diferente");

                    movimento.Dados_NFe.Ide = movimento.Dados_NFe.Ide.genGuidIfEmpty();
                    movimento.Dados_NFe.Data_Saida = movimento.getData_SaidaForNFe(movimento.Dados_NFe.Data_Emissao);
                    movimento.Dados_NFe.Save_Machine_Name = movimento.Save_Machine_Name;
                    movimento.Dados_NFe.Save_Machine_Mac = movimento.Save_Machine_Mac;
                    movimento.Dados_NFe.Machine_Mac_Alteracao = Login.get.Machine_Mac;
                    movimento.Dados_NFe.Machine_Name_Alteracao = Login.get.Machine_Name;

                    if (movimento.Dados_NFe.isNotNfse())
                    {
                        // A number is reserved only for non-CF-e documents that still have number
                        // zero. The emission date, lot and access key are then set after the
                        // number, in this order.
                        if (movimento.Dados_NFe.isNotCfe() && movimento.Dados_NFe.Numero_Nota.isZero())
                        {
                            movimento.Dados_NFe.Numero_Nota = FilialBLL.upLastNumeroDfe(movimento.Filial, movimento.Dados_NFe.getModelo);
                            movimento.Dados_NFe.Data_Emissao = DateTime.Now;
                            movimento.Dados_NFe.Lote = movimento.genLoteNF();
                            movimento.Dados_NFe.Chave_Acesso = movimento.genChave_AcessoNF();
                        }

                        // An unknown model throws, and the catch then rolls back the whole
                        // transaction.
                        if (movimento.Dados_NFe.isMdfe())
                            movimento.MDFeIdentificador = movimento.Dados_NFe.Ide;
                        else if (movimento.Dados_NFe.isNfe())
                            movimento.NFe_Identificador = movimento.Dados_NFe.Ide;
                        else if (movimento.Dados_NFe.isCfe())
                            movimento.CFeIdentificador = movimento.Dados_NFe.Ide;
                        else if (movimento.Dados_NFe.isNfce())
                            movimento.NFCe_Identificador = movimento.Dados_NFe.Ide;
                        else
                            throw new Exception("Impossível identificar o tipo de Nota Eletrônica ao gravar o ultimo número no cadastro de filiais.");
                    }

                    // Quando gera cf-e, por ser síncrona, enquanto transmite não seta o número
                    if(movimento.Dados_NFe.Numero_Nota.isZero() && !multiNfEmissao && movimento.Dados_NFe.isCfe())
                    {
                        // This early commit skips saving the movement, the DF-e record and the
                        // account numbers, so the CF-e is left unnumbered.
                        DbHelper.get.Commit();
                        return;
                    }
                    
                    // Runs only for a newly created DF-e record.
                    saveOnlyMovimentoWithGenSeq(movimento);
                }

                // Copied on every call, for both new and existing DF-e records.
                movimento.Dados_NFe.Liberar_Movimento = movimento.Liberar_Movimento;

                // The movement's saving machine is copied only when it differs from the logged-in
                // machine. For a new record it was already copied above.
                if(movimento.Save_Machine_Mac != Login.get.Machine_Mac)
                {
                    movimento.Dados_NFe.Save_Machine_Mac = movimento.Save_Machine_Mac;
                    movimento.Dados_NFe.Save_Machine_Name = movimento.Save_Machine_Name;
                }

                Movimento_NFeBLL.save(movimento.Dados_NFe);

                // Each account gets the number in the column for its model. For MDF-e no column
                // changes, but the account is still saved.
                foreach (Financeiro_Conta conta in listaContas)
                {
                    if (movimento.Dados_NFe.isNfe())
                        conta.NFe = movimento.Dados_NFe.Numero_Nota;
                    else if (movimento.Dados_NFe.isCfe())
                        conta.CFe = movimento.Dados_NFe.Numero_Nota;
                    else if (movimento.Dados_NFe.isNfce())
                        conta.NFCe = movimento.Dados_NFe.Numero_Nota;

                    Financeiro_ContaBLL.save(conta, false);
                }

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Outside sync-bridge mode it stamps audit data. The save machine name and MAC are filled
        /// only when empty, so a record keeps its first saving machine, while the change machine
        /// and version are always overwritten. In bridge mode the incoming values are kept as they
        /// are.
        /// </summary>
        public static void saveCF(Movimento o)
        {
            MovimentoRepository repMovimento = new MovimentoRepository();

            if (!Login.get.IsSyncBridge)
            {
                o.Data_Alteracao = DateTime.Now;

                if (string.IsNullOrEmpty(o.Save_Machine_Name))
                    o.Save_Machine_Name = Login.get.Machine_Name;

                if (string.IsNullOrEmpty(o.Save_Machine_Mac))
                    o.Save_Machine_Mac = Login.get.Machine_Mac;

                o.Machine_Mac_Alteracao = Login.get.Machine_Mac;
                o.Machine_Name_Alteracao = Login.get.Machine_Name;
                o.Save_Versao = Login.get.AppVersion;
            }

            // Starts as null so the catch can tell whether a unit of work exists to roll back.
            UnitOfWork unitOfWork = null;
            try
            {
                unitOfWork = new UnitOfWork();
                unitOfWork.BeginTransaction();

                repMovimento.saveCF(o, unitOfWork);

                unitOfWork.CommitAndSave();
            }
            catch
            {
                if (unitOfWork != null)
                    unitOfWork.Rollback();

                throw;
            }
        }

        /// <summary>
        /// Runs only when isBaixaEstoqueAoGravar is true. It marks stock as posted using
        /// Login.get.User and passes the unit of work to the old adjustment routine. The catch
        /// rethrows the exception unchanged.
        /// </summary>
        [Obsolete("Esse método foi substituido pelo baixaEstoqueAoGravar. Necessário migrar as antigas referencias que estão com unitOfWork.")]
        private static void old_baixaEstoqueAoGravar(Movimento o, bool verifEstoque, UnitOfWork unitOfWork)
        {
            try
            {
                if (o.isBaixaEstoqueAoGravar())
                {
                    o.EfetivadoEstoque = true;
                    o.EfetivadoEstoqueData = DateTime.Now;
                    o.Funcionario_Efetivacao_Estoque = Login.get.User;

                    old_ajustaEstoqueProdutos(o, verifEstoque, unitOfWork, true, true);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Stock is posted in the movement's own direction when isBaixaEstoqueAoGravar holds, or
        /// when the operation moves stock without finance, is not of the post-on-effect type, and
        /// the movement is entry/exit. The second block sets the full effected marks only under
        /// that second condition. The movement is saved when either flag ends up true.
        /// </summary>
        private static void baixaEstoqueAoGravar(Movimento mov, bool verifEstoque)
        {
            // NFe, NFeRetirada, NFeVendaSimples, Venda, VendaODireta, Assistencia, Pedido -- Baixa Estoque ao gravar, para ser gerado custo médio
            if (mov.isBaixaEstoqueAoGravar() || (mov.Operacao.Estoque && !mov.Operacao.Financeiro &&
                !mov.Operacao.isTipoBaixaAoEfetivar() && mov.isEntradaSaida()))
            {
                // Gerar custo médio===========================================================
                mov.EfetivadoEstoque = true;
                mov.EfetivadoEstoqueData = DateTime.Now;
                // Uses Login.get.copyUser, while the obsolete version assigns Login.get.User.
                mov.Funcionario_Efetivacao_Estoque = Login.get.copyUser;

                inventoryAdjustmentProdutos(mov, verifEstoque, mov.isSaida(), true);
            }

            // Ultimo desvio
            if (mov.Operacao.Estoque && !mov.Operacao.Financeiro && !mov.Operacao.isTipoBaixaAoEfetivar() && mov.isEntradaSaida())
            {
                mov.Efetivado_Machine_Name = Login.get.Machine_Name;
                mov.Efetivado_Machine_Mac = Login.get.Machine_Mac;
                mov.Efetivado_Versao = Login.get.AppVersion;
                mov.Efetivado = true;
                // Stores only the date part, while EfetivadoEstoqueData above keeps the full time.
                mov.Efetivado_Data = DateTime.Now.Date;
                mov.Funcionario_Efetivacao = Login.get.copyUser;
            }

            // The flags may already be true from earlier, so the save can also happen when neither
            // block ran on this call.
            if (mov.Efetivado || mov.EfetivadoEstoque)
                saveOnlyMovimento(mov);
        }

        /// <summary>
        /// Runs five separate single-column updates with no transaction here. If one fails, the
        /// earlier columns stay repointed unless the caller wraps the call in a transaction.
        /// </summary>
        public static void updateForeignKeysFuncionario(Guid ideAntigo, Guid ideNovo)
        {
            updateVendedor__Ide(ideAntigo, ideNovo);
            updateEfetivado_Por__Ide(ideAntigo, ideNovo);
            updateDesefetivado_Por__Ide(ideAntigo, ideNovo);
            updateEfetivado_Estoque_Por__Ide(ideAntigo, ideNovo);
            updateEfetivado_Financeiro_Por__Ide(ideAntigo, ideNovo);
        }

        /// <summary>
        /// Sets Vendedor__Ide to ideNovo on every row where it equals ideAntigo. The "old" suffix
        /// gives the WHERE parameter its own name, separate from the SET parameter for the same
        /// column.
        /// </summary>
        public static void updateVendedor__Ide(Guid ideAntigo, Guid ideNovo)
        {
            var db = new MovimentoDAL();
            db = new MovimentoDAL
            {
                field = SqlFilter.equalOnlyField(() => db.tbl.Vendedor__Ide),
                where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Vendedor__Ide, "old") + ")",
                param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Vendedor__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Vendedor__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
                }
            };
            db.updateField();
        }

        /// <summary>
        /// Same pattern as updateVendedor__Ide, applied to Efetivado_Por__Ide.
        /// </summary>
        public static void updateEfetivado_Por__Ide(Guid ideAntigo, Guid ideNovo)
        {
            var db = new MovimentoDAL();
            db = new MovimentoDAL
            {
                field = SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Por__Ide),
                where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Por__Ide, "old") + ")",
                param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Efetivado_Por__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Efetivado_Por__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
                }
            };

            db.updateField();
        }

        /// <summary>
        /// Same pattern as updateVendedor__Ide, applied to Desefetivado_Por__Ide.
        /// </summary>
        public static void updateDesefetivado_Por__Ide(Guid ideAntigo, Guid ideNovo)
        {
            var db = new MovimentoDAL();
            db = new MovimentoDAL
            {
                field = SqlFilter.equalOnlyField(() => db.tbl.Desefetivado_Por__Ide),
                where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Desefetivado_Por__Ide, "old") + ")",
                param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Desefetivado_Por__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Desefetivado_Por__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
                }
            };

            db.updateField();
        }

        /// <summary>
        /// Same pattern as updateVendedor__Ide, applied to Efetivado_Estoque_Por__Ide.
        /// </summary>
        public static void updateEfetivado_Estoque_Por__Ide(Guid ideAntigo, Guid ideNovo)
        {
            var db = new MovimentoDAL();
            db = new MovimentoDAL
            {
                field = SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Estoque_Por__Ide),
                where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Estoque_Por__Ide, "old") + ")",
                param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Efetivado_Estoque_Por__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Efetivado_Estoque_Por__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
                }
            };

            db.updateField();
        }

        /// <summary>
        /// Same pattern as updateVendedor__Ide, applied to Efetivado_Financeiro_Por__Ide.
        /// </summary>
        public static void updateEfetivado_Financeiro_Por__Ide(Guid ideAntigo, Guid ideNovo)
        {
            var db = new MovimentoDAL();
            db = new MovimentoDAL
            {
                field = SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Financeiro_Por__Ide),
                where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Financeiro_Por__Ide, "old") + ")",
                param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Efetivado_Financeiro_Por__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Efetivado_Financeiro_Por__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
                }
            };

            db.updateField();
        }

        /// <summary>
        /// Extrai e seta a lista de Movimento_Produto para fornecer ao gourmet, caso desvincular o gourmet do FP os outros itens vinculados serão apagados.
        /// Verificar classe threadSyncroGourmet também.
        /// </summary>
        /// <param name="o"></param>
        public static void fillProdutosToGourmet(Entity.Movimento o)
        {
            // Replaces the whole Produtos list rather than merging into it.
            o.Produtos = Movimento_ProdutoBLL.listAllLightToGourmet(o);
        }

        /// <summary>
        /// Copies the movement's Items_Carregados onto every product and returns the same instance,
        /// changed in place.
        /// </summary>
        public static Movimento loadProdutosToGourmet(Movimento o)
        {
            //Fazendo esse laço pois tem PDVs novos que não enviam essa tag preenchida
            foreach (Movimento_Produto prod in o.Produtos)
            {
                prod.ProdutoCarregado = o.Items_Carregados;
            }

            return o;
        }

        /// <summary>
        /// For each wrapper, rebuilds the composition of manufactured items that already have one,
        /// using only that wrapper's own product list.
        /// </summary>
        public static List<MovimentoWrapper> fillLightMov_Produto(List<MovimentoWrapper> o)
        {
            foreach (MovimentoWrapper mw in o)
                foreach (Movimento_Produto mp in mw.Mov_Produtos)
                    if (mp.Produto.Fabricado && mp.Composicao != null) // Não mexer no segundo "if" ponto da solução do erro da composicao
                        mp.Composicao = Movimento_ProdutoBLL.criaComposicaoForItemFabricado(mp, mw.Mov_Produtos);

            return o;
        }

        /// <summary>
        /// Only manufactured items whose composition has a non-empty Ide are rebuilt. The item's
        /// parent movement is found through Movimento__Ide among the movements passed in.
        /// </summary>
        public static List<Movimento> fillComposicaoForBridge(List<Movimento> lo)
        {
            foreach (Movimento_Produto mp in lo.SelectMany(i => i.Produtos.Where(j => j.Produto.Fabricado && j.Composicao != null && j.Composicao.Ide.isNotEmpty())))
                mp.Composicao = Movimento_ProdutoBLL.criaComposicaoForItemFabricado(mp, lo.Where(i => i.Ide.Equals(mp.Movimento__Ide)).FirstOrDefault().Produtos);

            return lo;
        }

        /// <summary>
        /// Both joins are LEFT joins, so a movement with no table record is still returned. The
        /// second join links the movement's table record to its Mesa, which has no alias prefix.
        /// </summary>
        public static Movimento getWithMovMesa(Guid ide)
        {
            try
            {
                MovimentoDAL db = new MovimentoDAL();
                db.select = db.tbl.allFields() + ", " + db.tbl.Movimento_MesaDR.allFields() + ", " + db.tbl.Movimento_MesaDR.MesaDR.allFields();
                db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Movimento_MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_Mesa__Ide, () => db.tbl.Movimento_MesaDR.Ide, db.tbl.TABLE_ALIAS) + "\r\n                             " +
                                     SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Movimento_MesaDR.MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_MesaDR.Mesa__Ide, () => db.tbl.Movimento_MesaDR.MesaDR.Ide, "");

                db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
                db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Ide), SqlDbType.UniqueIdentifier, ide)
                };

                return db.getWithMovMesa();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns a configured DAL without running it, and no where clause is set here. The
        /// product and associated-table records are assigned on tbl before the select, join,
        /// parameters and order are generated from it.
        /// </summary>
        public static MovimentoDAL createDalForMovimentoComplete()
        {
            MovimentoDAL db = new MovimentoDAL();
            db.tbl.Movimento_ProdutoDR = new Movimento_ProdutoDR();
            db.tbl.Movimento_MesaDR.Mesa_AssociadaDR = new Movimento_MesaDR();
            db.select = db.tbl.selectForMovimentoComplete();
            db.join = db.tbl.joinForMovimentoComplete();
            db.param = db.tbl.paramForMovimentoComplete();
            db.orderby = db.tbl.orderByForMovimentoComplete();

            return db;
        }
    }
}
