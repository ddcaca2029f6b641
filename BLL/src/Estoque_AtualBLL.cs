using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Entity;
using Entity.Reports;
using DAL;
using DAL.Repositorys;
using DAL.Reports;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util;
using Util.Collections;
using Util.Extensions;
using Entity.Configs;
using Exceptions = Util.Exceptions;

namespace BLL
{
    /// <summary>
    /// Every member is static, so all callers share the db repository below and the Login.get
    /// session state; nothing is kept per instance.
    /// </summary>
    public class Estoque_AtualBLL
    {
        /// <summary>
        /// Shared by every method that goes through db; listInventarioSped replaces its Context,
        /// and that replacement stays in place for every later caller in the process.
        /// </summary>
        private static Estoque_AtualRepository db = new Estoque_AtualRepository();

        #region Models Criados recentemente

        /// <summary>
        /// Throws ExceptionFP on the first rule broken, checked in order: branch code zero, empty
        /// product code, then empty Produto__Ide. The public save fills Produto__Ide before calling
        /// this, but the UnitOfWork save does not, so rows sent there must already carry it.
        /// </summary>
        public static void isValid(Estoque_Atual o)
        {
            if (o.Filial.isZero())
                throw new Util.Exceptions.ExceptionFP("Filial incorreta, verifique com o suporte");

            if (o.Produto.isEmpty())
                throw new Util.Exceptions.ExceptionFP("Produto incorreto, verifique com o suporte.");

            if (o.Produto__Ide.isEmpty())
                throw new Util.Exceptions.ExceptionFP("Produto__Ide não informado.");
        }

        /// <summary>
        /// Goes through the shared db inside the caller's UnitOfWork context and ends with
        /// db.Commit, so each call commits on its own. Unlike the public overload it never runs
        /// ajusteProdutoIdeNaoInformado.
        /// </summary>
        private static void save(Estoque_Atual o, UnitOfWork unitOfWork)
        {
            //--
            //Garantindo que o Ide seja único
            o.Ide = o.Ide.genGuidIfEmpty();

            //--
            isValid(o);

            //--
            if (!Login.get.IsSyncBridge)
                o.Data_Alteracao = DateTime.Now;

            //--
            if (db.Find(unitOfWork.Context, o.Ide) == null)
                db.Add(o, unitOfWork.Context);
            else
                db.Update(o, unitOfWork.Context);

            //--
            db.Commit();

        }

        /// <summary>
        /// Generates the Ide first, so a new row with an empty Ide gets a fresh Guid, valExists
        /// then finds nothing, and the row is inserted; a row with a stored Ide is updated through
        /// the DAL.
        /// </summary>
        public static void save(Estoque_Atual o)
        {
            //--
            //Garantindo que o Ide seja único
            o.Ide = o.Ide.genGuidIfEmpty();

            //--
            ajusteProdutoIdeNaoInformado(o);

            //--
            isValid(o);

            //--
            if (!Login.get.IsSyncBridge)
                o.Data_Alteracao = DateTime.Now;

            //--
            Estoque_AtualDAL repository = new Estoque_AtualDAL();

            //--
            if (valExists(o))
                repository.update(o);
            else
                repository.insert(o);
        }

        /// <summary>
        /// Changes nothing unless Produto__Ide is empty and the product code is filled. It reads
        /// objProduto.Ide, so objProduto must be set whenever this case is reached. When that Ide
        /// is empty too, the Ide is looked up by product code through ProdutoBLL.
        /// </summary>
        private static void ajusteProdutoIdeNaoInformado(Estoque_Atual estoqueAtual)
        {
            if (estoqueAtual.Produto__Ide.isEmpty() && estoqueAtual.Produto.isNotEmpty())
            {
                if (estoqueAtual.objProduto.Ide.isNotEmpty())
                    estoqueAtual.Produto__Ide = estoqueAtual.objProduto.Ide;
                else
                    estoqueAtual.Produto__Ide = ProdutoBLL.getIdeProduto(estoqueAtual.Produto);
            }
        }

        /// <summary>
        /// Bulk update that moves every stock row from one product Ide to another; for example, all
        /// rows holding ideAntigo get ideNovo as their Produto__Ide, in every branch.
        /// </summary>
        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            Estoque_AtualDAL repository = new Estoque_AtualDAL();

            // The SET clause and the WHERE clause name the same column, so the WHERE side uses the
            // "old" suffix to give its parameter a different name.
            repository.field = SqlFilter.equalOnlyField(() => repository.tbl.Produto__Ide).emptyForNull();
            repository.where = "(" + SqlFilter.equalOnlyField(() => repository.tbl.Produto__Ide, "old") + ")";

            // The parameter names must be built with the same field and suffix as the clauses
            // above, or the statement will carry unbound parameters.
            repository.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Produto__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Produto__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo),
            };

            repository.updateField();
        }

        /// <summary>
        /// Same replacement as updateProdutoIde but on ProdutoGrade__Ide, so stock rows follow a
        /// grade whose Ide changed.
        /// </summary>
        public static void updateProdutoGradeIde(Guid ideAntigo, Guid ideNovo)
        {
            Estoque_AtualDAL repository = new Estoque_AtualDAL();

            repository.field = SqlFilter.equalOnlyField(() => repository.tbl.ProdutoGrade__Ide).emptyForNull();
            repository.where = SqlFilter.equalOnlyField(() => repository.tbl.ProdutoGrade__Ide, "old").emptyForNull();

            repository.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoGrade__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoGrade__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo),
            };

            repository.updateField();
        }

        /// <summary>
        /// Valida se estoque já esta gerado para este produto
        /// </summary>
        /// <param name="obj">Estoque</param>
        /// <returns>retorna true ou false</returns>
        public static bool valExists(Estoque_Atual obj)
        {
            // Matches on Ide alone and does not filter on Status, so a row marked Apagado still
            // counts as existing and is updated, not inserted.
            Estoque_AtualDAL repository = new Estoque_AtualDAL();

            // One parenthesised condition bound to the single UniqueIdentifier parameter created
            // below.
            repository.where = "(" + SqlFilter.equal(() => repository.tbl.Ide) + ")";

            repository.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
            };

            return repository.exists();
        }

        /// <summary>
        /// Valida se estoque já esta gerado para este produto
        /// </summary>
        /// <param name="filial">Filial</param>
        /// <param name="produto">Produto com a grade selecionada</param>
        /// <returns>retorna true ou false</returns>
        public static bool valNotExists(Filial filial, Produto produto)
        {
            // Identifies a grade row by branch code, product code, size code and colour code, not
            // by Ide. produto.SelectedGrade, with its Tamanho and Cor, must be set. Status is not
            // filtered, so a deleted row also blocks creation.
            Estoque_AtualDAL repository = new Estoque_AtualDAL();

            repository.where = @"(" + SqlFilter.equal(() => repository.tbl.Filial) + @") AND 
                          (" + SqlFilter.equal(() => repository.tbl.Produto) + @") AND 
                          (" + SqlFilter.equal(() => repository.tbl.Tamanho) + @") AND 
                          (" + SqlFilter.equal(() => repository.tbl.Cor) + ")";

            repository.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Filial), System.Data.SqlDbType.Int, filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Produto), System.Data.SqlDbType.VarChar, produto.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Tamanho), System.Data.SqlDbType.Int, produto.SelectedGrade.Tamanho.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Cor), System.Data.SqlDbType.Int, produto.SelectedGrade.Cor.Codigo),
            };

            return repository.notExists();
        }

        #endregion

        #region Antigos

        /// <summary>
        /// Upserts a row received through sync. It first removes any other row in the same branch
        /// for the same product and grade, so the incoming row does not sit beside an earlier one
        /// stored under a different Ide.
        /// </summary>
        public static void saveToBridge(Estoque_Atual o)
        {
            // Same effect as genGuidIfEmpty in save: an empty Ide gets a new Guid before
            // validation and lookup.
            if (o.Ide.Equals(Guid.Empty))
                o.Ide = Guid.NewGuid();

            isValid(o);

            if (!Login.get.IsSyncBridge)
                o.Data_Alteracao = DateTime.Now;

            // The lookup uses the row's branch and product Ide.
            Estoque_Atual estoqueRegistrado = Estoque_AtualBLL.get(o.Filial, o.Produto__Ide, o.ProdutoGrade__Ide);

            // The delete runs only when the existing row has a different Ide. It targets rows by
            // branch, product code and grade code, not by Ide. Single quotes in the codes are
            // doubled because the filter is built as literal SQL text; a null grade code is
            // matched as an empty string.
            if (!o.Ide.Equals(estoqueRegistrado.Ide))
                db.Delete(
                    "Estoque_Atual",
                    string.Format("Filial = {0} AND Produto = '{1}' AND Produto__Codigo_Grade = '{2}'", o.Filial, o.Produto.Replace("'", "''"),
                    (o.Produto__Codigo_Grade ?? string.Empty).Replace("'", "''"))
            );

            // After the delete, lookup by Ide decides between add and update, and one Commit
            // writes both steps.
            if (db.Find(o.Ide) == null)
                db.Add(o);
            else
                db.Update(o);

            db.Commit();
        }

        /// <summary>
        /// Salva o estoque minimo do obj em questão
        /// </summary>
        /// <param name="obj">Entity.Estoque_Atual</param>
        public static void saveEstoqueMinimo(Estoque_Atual obj)
        {
            // Unlike save, this path skips isValid and the Produto__Ide fill. Apart from a
            // generated Ide and the timestamp, the whole entity is written as given, not only the
            // minimum stock value.
            if (obj.Ide.Equals(Guid.Empty))
                obj.Ide = Guid.NewGuid();
            
            if (!Login.get.IsSyncBridge)
                obj.Data_Alteracao = DateTime.Now;

            // Add or update is chosen by whether the Ide is already stored, then committed
            // immediately.
            if (db.Find(obj.Ide) == null)
                db.Add(obj);
            else
                db.Update(obj);

            db.Commit();
        }

        #region Ajustes Estoque Atual

        /// <summary>
        /// Records a transfer-type movement line and shifts the branch stock by qtde. A positive
        /// qtde raises stock and a negative one lowers it. For example, with stock 10 and qtde -3,
        /// the line stores Qtde_Estoque_Atual 10 and the row is saved as 7. Nothing here is
        /// transactional; ajustarEstoqueTransaction wraps this in one.
        /// </summary>
        public static void ajustarEstoque(Movimento obj, Produto selProd, decimal qtde)
        {
            Estoque_Atual estoque = Estoque_AtualBLL.get(obj.Filial.Codigo, selProd);

            var mp = new Movimento_Produto();
            // The line is attributed to the logged-in user, not to the movement's seller.
            mp.Vendedor = Login.get.copyUser;

            mp.Ide = Guid.NewGuid();
            mp.Tipo = obj.Tipo;
            mp.Movimento__Ide = obj.Ide;
            // Appends after the movement's current lines: with 4 lines counted, the new line gets
            // Linha 5.
            mp.Linha = Movimento_ProdutoBLL.getTotalLinhas(obj, false) + 1;
            mp.Produto = selProd;
            mp.Qtde = qtde;
            // Snapshot of the stock before the change, taken before the increment below alters
            // estoque.Qtde.
            mp.Qtde_Estoque_Atual = estoque.Qtde;

            //--
            Movimento_ProdutoBLL.setaDadosDeEfetivacao(mp, isTransferencia: true, estorno: false);

            //--
            Movimento_ProdutoBLL.save(mp);

            // The movement line is saved before the stock row, so a failure in save(estoque)
            // leaves the line written unless the caller's transaction rolls back.
            estoque.Qtde += qtde;
            save(estoque);
        }

        /// <summary>
        /// Runs ajustarEstoque between BeginTransaction and Commit on DbHelper. Any exception
        /// triggers Rollback and is rethrown with throw;, which keeps the original stack trace.
        /// </summary>
        public static void ajustarEstoqueTransaction(Movimento obj, Produto selProd, decimal qtde)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                ajustarEstoque(obj, selProd, qtde);

                DbHelper.get.Commit();
            }
            catch(Exception)
            {
                DbHelper.get.Rollback();

                throw;
            }
        }

        /// <summary>
        /// Realiza o ajuste do estoque de um determinado produto
        /// </summary>
        /// <remarks>Recebe fora da função || Recebe a var fator na function</remarks>
        /// <param name="obj">Movimento firmado no estoque? func - obj.efet & -prt</param>
        /// <param name="selProd">Produto setado ao movimento</param>
        /// <param name="qtde">Quantidade do produto, não pode ser nula</param>
        public static void ajustarEstoque(Movimento obj, Produto selProd, decimal qtde, UnitOfWork unitOfWork)
        {
            // UnitOfWork version of ajustarEstoque: the line gets Linha 0 and the movement's
            // seller, and no stock snapshot is recorded. The stock row is saved, through the
            // committing UnitOfWork save, before the movement line.
            try
            {
                var mp = new Movimento_Produto();

                mp.Tipo = obj.Tipo;
                mp.Movimento__Ide = obj.Ide;
                mp.Linha = 0;
                mp.Produto = selProd;
                mp.Qtde = qtde;
                mp.Vendedor = obj.Vendedor;

                // This lookup matches by grade code alone when a grade is selected, otherwise by
                // product code, and always returns a row filled for the branch and product.
                Estoque_Atual estoque = Estoque_AtualBLL.get(obj.Filial.Codigo, selProd, unitOfWork);
                estoque.Qtde += qtde;
                Estoque_AtualBLL.save(estoque, unitOfWork);

                Movimento_ProdutoBLL.setaDadosDeEfetivacao(mp, isTransferencia: true, estorno: false);
                // Saved through old_save with skipValidPreco: true, so this line goes in without
                // the price check that flag turns off.
                Movimento_ProdutoBLL.old_save(mp, unitOfWork, skipValidPreco: true);

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Marked Obsolete; it follows the same decision and routing as inventoryAdjustment but
        /// passes the UnitOfWork down to every stock and line write.
        /// </summary>
        [Obsolete("Metodo migrado para o ajustarEstoque sem o UnitOfWork como parametro")]
        public static void old_ajustarEstoque(Movimento obj, Movimento_Produto mp, bool verificarEstoque, bool saida, bool efetivar, UnitOfWork unitOfWork, bool estorno = false, bool skipValidation = false, bool updateItemDB = true)
        {
            // fator turns the line quantity into a signed change: a sale (saida) gives 1, so Qtde
            // 5 removes 5; an entry gives -1, so estoque.Qtde -= 5 * -1 adds 5.
            int fator = saida ? 1 : -1;

            // A fabricated service is processed even when the product does not control stock and
            // whatever its efetivado flags say.
            var produtoFabricado = mp.Produto.isServico() && mp.Produto.Fabricado; //produto existente no grupo servico e associado a uma composicao

            // A stock-controlled line moves stock on a reversal, when efetivating a line not yet
            // Efetivado_Estoque, when desefetivating a line not yet Desefetivado_Estoque, or when
            // skipValidation is set. These flags keep a line from being applied twice in the same
            // direction.
            if ((mp.Produto.Controlar_Estoque && (estorno || ((efetivar && !mp.Efetivado_Estoque) || (!efetivar && !mp.Desefetivado_Estoque))) || (mp.Produto.Controlar_Estoque && skipValidation)) || produtoFabricado)
            {
                #region Produto fabricado

                // Any fabricated product goes to composition handling here, even one that is not a
                // service and so entered only through the stock-control conditions.
                if (mp.Produto.Fabricado)
                    old_inventoryAdjustmentFabricado(unitOfWork, obj, mp, verificarEstoque, saida, efetivar, estorno, updateItemDB);

                #endregion

                #region Produto normal, kit ou combinado

                else if (!mp.Produto.UtilizaKit && !mp.Produto.Combinado)
                    old_clearedEstoqueAtualFromEfetivaMovimento(mp, obj, fator, verificarEstoque, saida, efetivar, estorno, updateItemDB, unitOfWork);

                #endregion

                #region setBaixaItemAndRelacionados

                // Add-ons are walked for every product that passed the gate, whichever branch
                // above ran, so a kit or combined parent moves stock only through its add-ons.
                foreach (Movimento_Produto item in mp.AdicionaisKitCombinadosNaoCanceladosTipoCom)
                    old_setBaixaItemAndRelacionados(obj, item, mp, fator, verificarEstoque, saida, efetivar, unitOfWork, estorno, updateItemDB);

                #endregion

                #region Atualização do custo médio do produto

                // Cost and supplier updates apply only to entries (not saida) whose operation type
                // text equals the Compra description, and never while running as the sync bridge.
                if(!Login.get.IsSyncBridge && !saida && obj.Operacao.Tipo.Equals(Operacao.TIPO.Compra.toStringDescription()))
                {
                    ProdutoPrecoBLL.old_atualizaCustoAndCustoMedioCompra(mp, unitOfWork);

                    Produto_FornecedoresBLL.old_setFornecedorByEntrada(mp, obj.Cli_For, unitOfWork);
                }

                #endregion
            }
        }

        /// <summary>
        /// Depth-first walk: each add-on is routed like a top-level product, then its own add-ons
        /// are handled with it as the parent. Recursion stops at items with no add-ons. Add-ons are
        /// not re-checked against the efetivado or stock-control gate.
        /// </summary>
        private static void old_setBaixaItemAndRelacionados(Movimento obj, Movimento_Produto item, Movimento_Produto mpPai, int fator, bool verificarEstoque, bool saida, bool efetivar, UnitOfWork unitOfWork, bool estorno = false, bool updateItemDB = true)
        {
            if (item.Produto.Fabricado)
                old_inventoryAdjustmentFabricado(unitOfWork, obj, item, verificarEstoque, saida, efetivar, estorno, updateItemDB);
            else if (!item.Produto.UtilizaKit && !item.Produto.Combinado)
                old_clearedEstoqueAtualFromEfetivaMovimento(item, obj, fator, verificarEstoque, saida, efetivar, estorno, updateItemDB, unitOfWork, movimentoProdutoPai: mpPai);

            foreach (Movimento_Produto item2 in item.AdicionaisKitCombinadosNaoCanceladosTipoCom)
                old_setBaixaItemAndRelacionados(obj, item2, item, fator, verificarEstoque, saida, efetivar, unitOfWork, estorno, updateItemDB);
        }

        /// <summary>
        /// Retira do estoque atual o que foi informado e atualiza o movimento do produto para o status de efetivado no estoque
        /// </summary>
        /// <param name="movimentoProdutoBaixar">Informar o produto do movimento que deseja baixar para estoque</param>
        /// <param name="movimento">Informar o movimento que o item pertence</param>
        /// <param name="fator">Informar o fator, ex: entrada de item vai fator o parametro com -1, saida de item vai acima de zero, ex: 1</param>
        /// <param name="verificarEstoque">Verificar se tem quantidade</param>
        /// <param name="saida">informar se é uma saida ou entrada de item</param>
        /// <param name="efetivar"></param>
        /// <param name="estorno"></param>
        /// <param name="updateItemDB"></param>
        /// <param name="movimentoProdutoPai">Informar quando o produto necessitar de uma mensagem personalizada para algum produto kit ou combinado, na mensagem exibida poderá ser adicionado o nome do produto pai</param>
        [Obsolete("Método substituído pelo clearedEstoqueAtualFromEfetivaMovimento(). Necessita refatorar as referências com UnitOfWork")]
        private static void old_clearedEstoqueAtualFromEfetivaMovimento(Movimento_Produto movimentoProdutoBaixar, Movimento movimento, int fator, bool verificarEstoque, bool saida, bool efetivar, bool estorno, bool updateItemDB, UnitOfWork unitOfWork, Movimento_Produto movimentoProdutoPai = null)
        {
            // Reads the branch row inside the unit of work, matched by grade code when the product
            // has a selected grade.
            Estoque_Atual estoque = Estoque_AtualBLL.get(movimento.Filial.Codigo, movimentoProdutoBaixar.Produto, unitOfWork);
            // With stock 10 and Qtde 4, fator 1 leaves 6 and fator -1 leaves 14.
            estoque.Qtde -= (movimentoProdutoBaixar.Qtde * fator);
            // Stamped unconditionally here, so even in sync-bridge mode this row gets the current
            // time, although save itself would keep the incoming one.
            estoque.Data_Alteracao = DateTime.Now;

            // Only runs when verificarEstoque is set and the product controls stock. It throws
            // before anything is saved for this item, so a negative result is never written. The
            // message names the parent's line and the add-on's name when a parent is given.
            if (verificarEstoque && movimentoProdutoBaixar.Produto.Controlar_Estoque && (estoque.Qtde < 0))
            {
                if (movimentoProdutoPai == null)
                    throw new Exceptions.ExceptionFP(string.Format("Item {0} não possui estoque suficiente", movimentoProdutoBaixar.Linha));
                else
                    throw new Exceptions.ExceptionFP(string.Format("Item  {0} não possui estoque suficiente par o adicional {1}", movimentoProdutoPai.Linha, movimentoProdutoBaixar.Produto.getNome));
            }

            // Stock is saved before the line is marked efetivado, so a failure here leaves the
            // line unmarked and eligible again under the gate in the caller.
            Estoque_AtualBLL.save(estoque, unitOfWork);

            Movimento_ProdutoBLL.old_efetivarMovimento_Produto(movimentoProdutoBaixar, saida, efetivar, estorno, unitOfWork, updateItemDB);
        }

        #endregion

        #region Immediately Savings

        /// <summary>
        /// Transaction wrapper for inventoryAdjustment. ignorarDescontoCusto is passed on as
        /// skipDescontoCusto, and adicionarDifalAntecipacaoIcmsCusto keeps its false default
        /// because this overload has no parameter for it.
        /// </summary>
        public static void ajustarEstoqueTransaction(Movimento obj, Movimento_Produto mp, bool verificarEstoque, bool saida, bool efetivar, bool estorno = false, bool skipValidation = false, bool updateItemDB = true, bool ignorarDescontoCusto = false)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                inventoryAdjustment(obj, mp, verificarEstoque, saida, efetivar, estorno, skipValidation, updateItemDB, skipDescontoCusto: ignorarDescontoCusto);

                DbHelper.get.Commit();
            }
            catch(Exception ex)
            {
                // The rollback runs before the exception leaves, so none of the adjustment's
                // writes made through DbHelper stay committed.
                DbHelper.get.Rollback();

                throw ex;
            }
        }

        /// <summary>
        /// Realiza o ajuste do estoque de um determinado produto
        /// </summary>
        /// <remarks>Recebe fora da função || Recebe a var fator na function</remarks>
        /// <param name="obj">Movimento firmado no estoque? func - obj.efet & -prt</param>
        /// <param name="mp">Produto setado ao movimento</param>
        /// <param name="verificarEstoque">Verificar se a quantidade presente no estoque é menor que a mp.Qtde informada para baixa, func - !isTransf</param>
        /// <param name="saida">Apenas baixa estoque de saida, descartando pedido, orçamento(isso tudo em outra rotina), func - oper.S_E == "S"</param>
        /// <param name="efetivar">Efetiva ou desefetiva movimento (somente item em questão) no estoque</param>
        /// <remarks>Caso seja falso estamos desefetivando o produto</remarks>
        public static void inventoryAdjustment(Movimento obj, Movimento_Produto mp, bool verificarEstoque, bool saida, bool efetivar = true, bool estorno = false, bool skipValidation = false, bool updateItemDB = true, bool skipDescontoCusto = false, bool adicionarDifalAntecipacaoIcmsCusto = false)
        {
            // Entry point for moving stock from a movement line outside a UnitOfWork; every write
            // goes through the public save and efetivarMovimento_Produto. See old_ajustarEstoque
            // for how fator signs the quantity, e.g. 1 for saida and -1 for an entry.
            int fator = saida ? 1 : -1;

            var produtoFabricado = mp.Produto.isServico() && mp.Produto.Fabricado; //produto existente no grupo servico e associado a uma composicao

            // Same gate as the UnitOfWork variant: controlled products move only if reversing, not
            // yet applied in the requested direction, or skipValidation is set, while fabricated
            // services always pass.
            if ((mp.Produto.Controlar_Estoque && (estorno || ((efetivar && !mp.Efetivado_Estoque) || (!efetivar && !mp.Desefetivado_Estoque))) || (mp.Produto.Controlar_Estoque && skipValidation)) || produtoFabricado)
            {
                #region Produto fabricado

                if (mp.Produto.Fabricado)
                    inventoryAdjustmentFabricado(obj, mp, verificarEstoque, saida, efetivar, estorno, updateItemDB);

                #endregion

                #region Produto normal, kit ou combinado

                else if (!mp.Produto.UtilizaKit && !mp.Produto.Combinado)
                    clearedEstoqueAtualFromEfetivaMovimento(mp, obj, fator, verificarEstoque, saida, efetivar, estorno, updateItemDB, movimentoProdutoPai: mp);

                #endregion

                #region setBaixaItemAndRelacionados

                foreach (Movimento_Produto adicional in mp.AdicionaisKitCombinadosNaoCanceladosTipoCom)
                {
                    // A kit or combined parent is not touched by the branch above, so the parent
                    // is marked efetivado here once an add-on is processed. The check repeats per
                    // add-on, so calls stop once Efetivado_Estoque reads true. A parent with no
                    // add-ons is never marked here.
                    setBaixaItemAndRelacionados(obj, adicional, mp, fator, verificarEstoque, saida, efetivar, estorno, updateItemDB);

                    //--
                    if (!mp.Efetivado_Estoque)
                        Movimento_ProdutoBLL.efetivarMovimento_Produto(mp, saida, efetivar, estorno, updateItemDB);
                }

                #endregion

                #region Atualização do custo médio do produto

                // Unlike the UnitOfWork path, the purchase test uses Operacao.isCompra() and
                // forwards the two cost options to the cost update.
                if (!Login.get.IsSyncBridge && !saida && obj.Operacao.isCompra())
                {
                    ProdutoPrecoBLL.atualizaCustoAndCustoMedioCompra(mp, skipDescontoCusto, adicionarDifalAntecipacaoIcmsCusto);

                    Produto_FornecedoresBLL.setFornecedorByEntrada(mp, obj.Cli_For);
                }

                #endregion
            }
        }

        /// <summary>
        /// Same depth-first routing as old_setBaixaItemAndRelacionados but without a UnitOfWork;
        /// each level passes itself as the parent of the next, so shortage messages name the
        /// nearest parent's line.
        /// </summary>
        private static void setBaixaItemAndRelacionados(Movimento obj, Movimento_Produto item, Movimento_Produto mpPai, int fator, bool verificarEstoque, bool saida, bool efetivar, bool estorno = false, bool updateItemDB = true)
        {
            //Produto Fabricado 
            if (item.Produto.Fabricado)
                inventoryAdjustmentFabricado(obj, item, verificarEstoque, saida, efetivar, estorno, updateItemDB);
            else if (!item.Produto.UtilizaKit && !item.Produto.Combinado)
                clearedEstoqueAtualFromEfetivaMovimento(item, obj, fator, verificarEstoque, saida, efetivar, estorno, updateItemDB, movimentoProdutoPai: mpPai);

            foreach (Movimento_Produto item2 in item.AdicionaisKitCombinadosNaoCanceladosTipoCom)
                setBaixaItemAndRelacionados(obj, item2, item, fator, verificarEstoque, saida, efetivar, estorno, updateItemDB);
        }

        /// <summary>
        /// Handles a fabricated item through its composition. When BaixarEstoque is set, the item's
        /// own stock moves like a plain product; otherwise its non-service, stock-controlled
        /// insumos are consumed and the item itself is only marked efetivado.
        /// </summary>
        private static void inventoryAdjustmentFabricado(Movimento obj, Movimento_Produto mp, bool verificarEstoque, bool saida, bool efetivar, bool estorno = false, bool updateItemDB = true)
        {
            int fator = saida ? 1 : -1;

            // A missing composition or one with an empty Ide stops the adjustment with the line
            // number and branch product code.
            if (mp.Composicao == null || mp.Composicao.Ide.Equals(Guid.Empty))
                throw new Exceptions.ExceptionFP(string.Format("Não foi possível carregar a composição da linha {0} para o item {1}.", mp.Linha, mp.Produto.getCodigo_PadraoFilial));

            if (mp.Composicao.BaixarEstoque)
                clearedEstoqueAtualFromEfetivaMovimento(mp, obj, fator, verificarEstoque, saida, efetivar, estorno, updateItemDB, movimentoProdutoPai: mp);
            else
            {
                // Without insumos there is nothing to consume, so the line is rejected instead of
                // being marked efetivado with no stock change.
                if (!mp.Composicao.Insumos.Any())
                    throw new Exceptions.ExceptionFP(string.Format("Linha {0} do item {1} não possui insumos configurados.", mp.Linha, mp.Produto.getCodigo_PadraoFilial));

                // Unidade scales insumos by the line quantity; any other type uses only the sign.
                // With an insumo Qtde of 2 and a line Qtde of 3 on a sale, Unidade removes 6 and
                // the other type removes 2.
                if (mp.Composicao.TipoBaixaComposicao.Equals(ProdutoComposicao.TIPO_BAIXA.Unidade.toInt()))
                    ajustarEstoqueInsumosByComposicao(obj, mp.Composicao.Insumos, (mp.Qtde * fator), verificarEstoque);
                else
                    ajustarEstoqueInsumosByComposicao(obj, mp.Composicao.Insumos, fator, verificarEstoque);

                Movimento_ProdutoBLL.efetivarMovimento_Produto(mp, saida, efetivar, estorno, updateItemDB);

                // Kit add-on lines are found across the whole movement by Relacionado__Ide and the
                // Adicional_Kit type text, then marked efetivado without their own stock change.
                // In the BaixarEstoque branch this marking does not happen.
                List<Movimento_Produto> adicionaisKit = obj.Produtos.Where(i => i.Relacionado__Ide.Equals(mp.Ide) && i.Tipo.Equals(Movimento_Produto.TIPO.Adicional_Kit.toStringDescription())).ToList();

                adicionaisKit.ForEach(i => Movimento_ProdutoBLL.efetivarMovimento_Produto(i, saida, efetivar, estorno, updateItemDB));
            }
        }
        /// <summary>
        /// UnitOfWork counterpart of inventoryAdjustmentFabricado with the same checks and the same
        /// Unidade versus per-composition scaling. Here the plain-product path is called without a
        /// parent, so its shortage message uses the line's own number.
        /// </summary>
        private static void old_inventoryAdjustmentFabricado(UnitOfWork unitOfWork, Movimento obj, Movimento_Produto mp, bool verificarEstoque, bool saida, bool efetivar, bool estorno = false, bool updateItemDB = true)
        {
            int fator = saida ? 1 : -1;

            if (mp.Composicao == null || mp.Composicao.Ide.isEmpty())
                throw new Exceptions.ExceptionFP(string.Format("Não foi possível carregar a composição da linha {0} para o item {1}.", mp.Linha, mp.Produto.getCodigo_PadraoFilial));

            if (mp.Composicao.BaixarEstoque)
                old_clearedEstoqueAtualFromEfetivaMovimento(mp, obj, fator, verificarEstoque, saida, efetivar, estorno, updateItemDB, unitOfWork);
            else
            {
                if (!mp.Composicao.Insumos.Any())
                    throw new Exceptions.ExceptionFP(string.Format("Linha {0} do item {1} não possui insumos configurados.", mp.Linha, mp.Produto.getCodigo_PadraoFilial));

                if (mp.Composicao.TipoBaixaComposicao.Equals(ProdutoComposicao.TIPO_BAIXA.Unidade.toInt()))
                    old_ajustarEstoqueInsumosByComposicao(obj, mp.Composicao.Insumos, (mp.Qtde * fator), verificarEstoque, unitOfWork);
                else
                    old_ajustarEstoqueInsumosByComposicao(obj, mp.Composicao.Insumos, fator, verificarEstoque, unitOfWork);

                Movimento_ProdutoBLL.old_efetivarMovimento_Produto(mp, saida, efetivar, estorno, unitOfWork, updateItemDB);

                // The type description is computed once, outside the filter, and compared against
                // each line's Tipo string.
                var ind = Movimento_Produto.TIPO.Adicional_Kit.toStringDescription();

                List<Movimento_Produto> adicionaisKit = obj.Produtos.Where(i => i.Relacionado__Ide.Equals(mp.Ide) && i.Tipo.Equals(ind)).ToList();

                adicionaisKit.ForEach(delegate(Movimento_Produto i)
                {
                    Movimento_ProdutoBLL.old_efetivarMovimento_Produto(i, saida, efetivar, estorno, unitOfWork, updateItemDB);
                });
            }
        }

        /// <summary>
        /// Moves one item's stock by Qtde times fator and then marks the item efetivado through
        /// Movimento_ProdutoBLL, using the public save and no UnitOfWork. The negative-stock check
        /// runs before saving, so a shortage aborts without writing this item.
        /// </summary>
        private static void clearedEstoqueAtualFromEfetivaMovimento(Movimento_Produto movimentoProdutoBaixar, Movimento movimento, int fator, bool verificarEstoque, bool saida, bool efetivar, bool estorno, bool updateItemDB, Movimento_Produto movimentoProdutoPai = null)
        {
            Estoque_Atual estoque = Estoque_AtualBLL.get(movimento.Filial.Codigo, movimentoProdutoBaixar.Produto);
            // Example: stock 8, Qtde 3, fator 1 gives 5; with fator -1 it gives 11.
            estoque.Qtde -= (movimentoProdutoBaixar.Qtde * fator);
            estoque.Data_Alteracao = DateTime.Now;

            if (verificarEstoque && movimentoProdutoBaixar.Produto.Controlar_Estoque && estoque.Qtde.isLessThanZero())
            {
                // The message is chosen by whether the parent passed in carries a non-empty Ide;
                // the null-coalescing lets a null parent reach that test.
                if ((movimentoProdutoPai ?? new Movimento_Produto()).Ide.isNotEmpty())
                    throw new Exceptions.ExceptionFP(string.Format("Item {0} não possui estoque suficiente", movimentoProdutoBaixar.Linha));
                else
                    throw new Exceptions.ExceptionFP(string.Format("Item  {0} não possui estoque suficiente par o adicional {1}", movimentoProdutoPai.Linha, movimentoProdutoBaixar.Produto.getNome));
            }

            // The public save can fill a missing Produto__Ide from the objProduto that
            // fillOrDefault set during the lookup.
            Estoque_AtualBLL.save(estoque);

            Movimento_ProdutoBLL.efetivarMovimento_Produto(movimentoProdutoBaixar, saida, efetivar, estorno, updateItemDB);
        }

        #endregion

        #region Sistemas agrupados de ajuste de estoque

        /// <summary>
        /// For each produced entry, removes p.Qtde from the branch stock and records a
        /// transfer-type line with the negated quantity. For example, p.Qtde 5 with stock 20 saves
        /// 15 and a line of -5. There is no shortage check, and each stock save commits before its
        /// line is saved.
        /// </summary>
        public static void ajustarEstoqueInsumosByFabricacao(Movimento obj, List<ProducaoProduto> produtos, UnitOfWork unitOfWork)
        {
            try
            {
                foreach (var p in produtos)
                {
                    var mp = new Movimento_Produto();

                    mp.Tipo = p.Tipo;
                    mp.Movimento__Ide = obj.Ide;
                    mp.Linha = p.Linha;
                    mp.Produto = p.Produto;
                    mp.Qtde = p.Qtde * -1;
                    mp.Vendedor = obj.Vendedor;

                    Estoque_Atual estoque = Estoque_AtualBLL.get(obj.Filial.Codigo, p.Produto, unitOfWork);
                    estoque.Qtde -= p.Qtde;
                    Estoque_AtualBLL.save(estoque, unitOfWork);

                    Movimento_ProdutoBLL.setaDadosDeEfetivacao(mp, isTransferencia: true, estorno: false);
                    Movimento_ProdutoBLL.old_save(mp, unitOfWork);
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Consumes composition insumos in the logged branch. qtde already carries the sign and
        /// scale from the caller, so each insumo moves by pi.Qtde * qtde. Services, products
        /// without stock control and insumos with status Apagado are skipped.
        /// </summary>
        public static void ajustarEstoqueInsumosByComposicao(Movimento obj, List<ProdutoInsumo> produtos, decimal qtde, bool verificarEstoque)
        {
            try
            {
                // Service products are excluded by comparing Tipo to the Servico description text.
                string servico = Entity.Produto.TIPO.Servico.toStringDescription();

                // The filter already admits only stock-controlled products, so the shortage test
                // below turns on verificarEstoque and the resulting sign. ToList fixes the set
                // before any save runs.
                foreach (var pi in produtos.Where(i => !i.Produto.Tipo.Equals(servico) && i.Produto.Controlar_Estoque).ToList())
                {
                    if (!pi.Status.Equals(Util.Enumerators.Registro.Status.Apagado.toInt()))
                    {
                        Estoque_Atual estoque = Estoque_AtualBLL.get(obj.Filial.Codigo, pi.Produto);
                        estoque.Qtde -= (pi.Qtde * qtde);
                        estoque.Data_Alteracao = DateTime.Now;

                        // Example: stock 4, pi.Qtde 2, qtde 3 gives -2, which throws when
                        // verificarEstoque is set. Insumos saved earlier in the loop stay saved
                        // unless an outer transaction rolls back.
                        if (verificarEstoque && pi.Produto.Controlar_Estoque && estoque.Qtde < 0)
                            throw new Exceptions.ExceptionFP("Insumo " + pi.Produto.Codigo + " não possui estoque suficiente");

                        Estoque_AtualBLL.save(estoque);
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// UnitOfWork version of ajustarEstoqueInsumosByComposicao. Each save commits through the
        /// shared db, and services are excluded with isNotServico() instead of a text comparison.
        /// </summary>
        public static void old_ajustarEstoqueInsumosByComposicao(Movimento obj, List<ProdutoInsumo> produtos, decimal qtde, bool verificarEstoque, UnitOfWork unitOfWork)
        {
            try
            {
                foreach (var pi in produtos.Where(i => i.Produto.isNotServico() && i.Produto.Controlar_Estoque).ToList())
                {
                    if (!pi.Status.Equals(Util.Enumerators.Registro.Status.Apagado.toInt()))
                    {
                        Estoque_Atual estoque = Estoque_AtualBLL.get(obj.Filial.Codigo, pi.Produto, unitOfWork);
                        estoque.Qtde -= (pi.Qtde * qtde);
                        estoque.Data_Alteracao = DateTime.Now;

                        if (verificarEstoque && pi.Produto.Controlar_Estoque && estoque.Qtde < 0)
                            throw new Exceptions.ExceptionFP("Insumo " + pi.Produto.Codigo + " não possui estoque suficiente");

                        Estoque_AtualBLL.save(estoque, unitOfWork);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region Gerar Estoque Padrão

        /// <summary>
        /// Only products whose Tipo equals the Produto description get rows, for the given branch
        /// or for every branch from FilialBLL.listAll. Existing rows are re-saved with a new
        /// timestamp. A missing row comes back from the UnitOfWork get as a new filled
        /// Estoque_Atual and is inserted.
        /// </summary>
        public static void old_genEstoque(Produto produto, UnitOfWork unitOfWork, Filial filial = null)
        {
            if (produto.Tipo.Equals(Produto.TIPO.Produto.toStringDescription()))
            {
                List<Filial> filiais = filial != null ? new List<Filial>() { filial } : FilialBLL.listAll();
                foreach (Filial f in filiais)
                {
                    Estoque_Atual e = Estoque_AtualBLL.get(f.Codigo, produto, unitOfWork);
                    Estoque_AtualBLL.save(e, unitOfWork);
                }
            }
        }

        /// <summary>
        /// Same flow as old_genEstoque using the DAL lookup and the public save. The row saved is
        /// whatever get returns after fillOrDefault, so an existing row is re-saved.
        /// </summary>
        public static void genEstoque(Produto produto, Filial filial = null)
        {
            if (produto.Tipo.Equals(Produto.TIPO.Produto.toStringDescription()))
            {
                List<Filial> filiais = filial != null ? new List<Filial>() { filial } : FilialBLL.listAll();
                foreach (Filial f in filiais)
                {
                    Estoque_Atual e = Estoque_AtualBLL.get(f.Codigo, produto);
                    Estoque_AtualBLL.save(e);
                }
            }
        }

        /// <summary>
        /// Sets SelectedGrade on the caller's product object, which stays changed after the call.
        /// It creates a default row only in branches where valNotExists finds no match by branch,
        /// product, size and colour, and leaves existing rows untouched.
        /// </summary>
        public static void genEstoque(Produto produto, ProdutoGrade grade)
        {
            List<Filial> filiais = FilialBLL.listAll();
            produto.SelectedGrade = grade;
            foreach (Filial f in filiais)
            {
                if (Estoque_AtualBLL.valNotExists(f, produto))
                    Estoque_AtualBLL.save(generateNewDefaultEstoqueAtual(f, produto));
            }
        }

        #endregion

        #region Deletar

        /// <summary>
        /// Removes every stock row except those whose Produto equals "0", as a physical delete
        /// whatever the bridge setting, then commits.
        /// </summary>
        public static void delAll()
        {
            db.Delete(i => !i.Produto.Equals("0"));
            db.Commit();
        }

        /// <summary>
        /// With the bridge off, rows are physically deleted. With it on, they are marked Apagado
        /// with a new Data_Alteracao; listByBridge and countEstoque select rows by that date, so
        /// the deletion still falls inside a sync range.
        /// </summary>
        public static void delByProdutoIde(Guid ideProduto)
        {
            Estoque_AtualDAL repository = new Estoque_AtualDAL();

            repository.where = "(" + SqlFilter.equalOnlyField(() => repository.tbl.Produto__Ide) + ")";

            repository.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Produto__Ide), System.Data.SqlDbType.UniqueIdentifier, ideProduto),
            };

            if (!Login.get.BridgeOn)
                repository.del();
            else
            {
                // The SET columns reuse the WHERE parameter list, so the two parameters appended
                // below sit beside the Produto__Ide one already there.
                repository.field = 
                    SqlFilter.equalOnlyField(() => repository.tbl.Status) + ", " +
                    SqlFilter.equalOnlyField(() => repository.tbl.Data_Alteracao);

                repository.param.Add(SqlDbParameter.create(
                    SqlFilter.get(() => repository.tbl.Status),
                    System.Data.SqlDbType.Int,
                    Util.Enumerators.Registro.Status.Apagado.toInt()));

                repository.param.Add(SqlDbParameter.create(
                    SqlFilter.get(() => repository.tbl.Data_Alteracao),
                    System.Data.SqlDbType.DateTime,
                    DateTime.Now));

                repository.updateField();
            }
        }

        /// <summary>
        /// With the bridge on, each non-deleted row for the product code is marked Apagado and
        /// saved, and each save commits; otherwise all rows for the code are deleted in the
        /// UnitOfWork context and committed once.
        /// </summary>
        public static void old_delByCodigoProduto(string codigo, UnitOfWork unitOfWork)
        {
            if (Login.get.BridgeOn)
            {
                List<Estoque_Atual> estoques = list(codigo, unitOfWork);
                estoques.ForEach(delegate(Estoque_Atual i)
                {
                    i.Status = Util.Enumerators.Registro.Status.Apagado.toInt();
                    save(i, unitOfWork);
                });
            }
            else
            {
                db.Delete(i => i.Produto.Equals(codigo), unitOfWork.Context);
                db.Commit();
            }
        }

        #endregion

        #region ReadOnly Parts

        /// <summary>
        /// Counts the rows listByBridge pages through, using the same date range and branch filter
        /// so the count and the pages agree. Batch mode takes every branch except code 0; other
        /// modes take only the logged-in branch.
        /// </summary>
        public static int countEstoque()
        {
            Expression<Func<Estoque_Atual, bool>> expression = null;
            expression = i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate && i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate;

            if (Login.get.ModoSync == Bridge_Config.ModoSync.Batch)
                expression = Utility.And<Estoque_Atual>(expression, i => i.Filial != 0);
            else
                expression = Utility.And<Estoque_Atual>(expression, i => i.Filial == Login.get.Filial.Codigo);

            return db.Get(expression).Count();
        }

        /// <summary>
        /// Creates stock rows in one branch for every product, in pages of 1000, while reporting
        /// progress on the splash screen. A grade product gets a row per grade, and a grade product
        /// with no grades gets none.
        /// </summary>
        public static void genEstoqueTodosProdutos(Filial filial)
        {
            string codigoProd = string.Empty;
            int tots = 0, pageSize = 1000;
            List<ProdutoGrade> listPG = new List<ProdutoGrade>();

            int total = ProdutoBLL.countProdutos(Util.Tool.setDateRange(Util.Tool.getDefaultDateTime()));

            //--
            int page = 0, pageCount = (total % pageSize == 0) ? total / pageSize : (total / pageSize) + 1;
            for (int i = 0; i < pageCount; i++)
            {
                List<Produto> list = ProdutoBLL.listToEstoque(page);
                // Advances by pageSize, so listToEstoque receives 0, 1000, 2000 on successive
                // passes.
                page += pageSize;

                foreach (Produto p in list)
                {
                    tots++;
                    codigoProd = p.Codigo;

                    Entity.Common.setSplashScreenState("Gerando estoque: " + tots + " de " + total + ". Produto: " + codigoProd);

                    if (p.isGrade())
                    {
                        listPG = ProdutoGradeBLL.list(codigoProd, string.Empty);
                        if (listPG.Count > 0)
                        {
                            foreach (ProdutoGrade p2 in listPG)
                            {
                                // The same Produto instance is reused with each grade selected in
                                // turn before genEstoque reads SelectedGrade.
                                p.SelectedGrade = p2;
                                Estoque_AtualBLL.genEstoque(p, filial);
                            }
                        }
                    }
                    else
                        Estoque_AtualBLL.genEstoque(p, filial);
                }
            }
        }

        #endregion

        #region Regras com exceção (métodos antigos a serem removidos)

        /// <summary>
        /// Builds an unsaved row for a branch and the product's selected grade, taking size and
        /// colour from the Tamanho and Cor objects. SelectedGrade and both objects must be set;
        /// quantity keeps the entity default.
        /// </summary>
        private static Estoque_Atual generateNewDefaultEstoqueAtual(Filial filial, Produto produto)
        {
            return new Estoque_Atual
            {
                Filial = filial.Codigo,
                objProduto = produto,
                ProdutoGrade__Ide = produto.SelectedGrade.Ide,
                Produto__Codigo_Grade = produto.SelectedGrade.Codigo,
                Tamanho = produto.SelectedGrade.Tamanho.Codigo,
                Cor = produto.SelectedGrade.Cor.Codigo
            };
        }

        /// <summary>
        /// Changes and returns the same instance: branch and objProduto are always overwritten,
        /// while grade fields are set only when a grade code is selected. A product without a grade
        /// leaves whatever grade fields the row already had.
        /// </summary>
        private static Estoque_Atual fillOrDefault(int filial, Produto produto, Estoque_Atual obj)
        {
            obj.Filial = filial;
            obj.objProduto = produto;

            if (!string.IsNullOrEmpty(produto.SelectedGrade.Codigo))
            {
                obj.ProdutoGrade__Ide = produto.SelectedGrade.Ide;
                obj.Produto__Codigo_Grade = produto.SelectedGrade.Codigo;
                obj.Tamanho = produto.SelectedGrade.Tamanho__Codigo;
                obj.Cor = produto.SelectedGrade.Cor__Codigo;
            }

            return obj;
        }

        /// <summary>
        /// Looks up the branch row by product code, excluding Apagado rows. The grade code narrows
        /// the match only when a grade is selected; otherwise rows of any grade for that product
        /// match.
        /// </summary>
        public static Estoque_Atual get(int filial, Produto produto)
        {
            Estoque_AtualDAL repository = new Estoque_AtualDAL();

            repository.where = SqlFilter.equal(() => repository.tbl.Filial) + @" AND 
                          " + SqlFilter.equal(() => repository.tbl.Produto) + @" AND 
                          " + SqlFilter.notEqual(() => repository.tbl.Status);

            repository.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Filial), System.Data.SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Produto), System.Data.SqlDbType.VarChar, produto.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt())
            };

            if (!string.IsNullOrEmpty(produto.SelectedGrade.Codigo))
            {
                repository.where += @" AND " + SqlFilter.equal(() => repository.tbl.Produto__Codigo_Grade);
                repository.param.Add(
                    SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Produto__Codigo_Grade), System.Data.SqlDbType.VarChar,
                    produto.SelectedGrade.Codigo)
                );
            }

            var obj = repository.get();

            return fillOrDefault(filial, produto, obj);
        }

        /// <summary>
        /// Matches by product code only and returns a bare new Estoque_Atual when nothing matches,
        /// without fillOrDefault, so that empty row carries no branch or product.
        /// </summary>
        public static Estoque_Atual get(int filial, string produto)
        {
            int apagado = Util.Enumerators.Registro.Status.Apagado.toInt();
            return db.First(i =>
                i.Filial == filial &&
                i.Produto.Equals(produto) &&
                !i.Status.Equals(apagado)
            ) ?? new Estoque_Atual();
        }

        /// <summary>
        /// Matches by product Ide, narrowed by grade Ide only when one is given. The DAL result is
        /// returned as is, without fillOrDefault.
        /// </summary>
        public static Estoque_Atual get(int filial, Guid ideProduto, Guid ideGrade)
        {
            Estoque_AtualDAL repository = new Estoque_AtualDAL();

            repository.where = SqlFilter.equal(() => repository.tbl.Filial) + @" AND 
                          " + SqlFilter.equal(() => repository.tbl.Produto__Ide) + @" AND 
                          " + SqlFilter.notEqual(() => repository.tbl.Status);

            repository.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Filial), System.Data.SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Produto__Ide), System.Data.SqlDbType.UniqueIdentifier, ideProduto),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt())
            };

            if (ideGrade.isNotEmpty())
            {
                repository.where += @" AND " + SqlFilter.equal(() => repository.tbl.ProdutoGrade__Ide);
                repository.param.Add(
                    SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoGrade__Ide), System.Data.SqlDbType.UniqueIdentifier,
                    ideGrade)
                );
            }

            return repository.get();
        }

        /// <summary>
        /// When a grade is selected the match uses only the grade code, not the product code; a
        /// missing row becomes a new Estoque_Atual and both cases go through fillOrDefault.
        /// </summary>
        public static Estoque_Atual get(int filial, Produto produto, UnitOfWork unitOfWork)
        {
            int apagado = Util.Enumerators.Registro.Status.Apagado.toInt();

            var estoque = new Estoque_Atual();

            if (string.IsNullOrEmpty(produto.SelectedGrade.Codigo))
                estoque = db.First(i => i.Filial == filial && i.Produto.Equals(produto.Codigo) && !i.Status.Equals(apagado), unitOfWork.Context) ?? new Estoque_Atual();
            else
                estoque = db.First(i => i.Filial == filial && i.Produto__Codigo_Grade.Equals(produto.SelectedGrade.Codigo) && !i.Status.Equals(apagado), unitOfWork.Context) ?? new Estoque_Atual();

            return fillOrDefault(filial, produto, estoque);
        }

        /// <summary>
        /// Quantity of one branch row, excluding Apagado rows. With a grade selected it matches by
        /// grade code alone, otherwise by product code.
        /// </summary>
        public static decimal getEstoque__Qtde(int filial, Produto produto)
        {
            Estoque_AtualDAL repository = new Estoque_AtualDAL();

            repository.where = "(" + SqlFilter.equal(() => repository.tbl.Filial) + ") AND (" + SqlFilter.notEqual(() => repository.tbl.Status) + ")";

            repository.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Filial), System.Data.SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Status), System.Data.SqlDbType.Int, (int)Util.Enumerators.Registro.Status.Apagado),
            };

            if (string.IsNullOrEmpty(produto.SelectedGrade.Codigo))
            {
                repository.where += " AND (" + SqlFilter.equal(() => repository.tbl.Produto) + ")";
                repository.param.Add(SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Produto), System.Data.SqlDbType.VarChar, produto.Codigo));
            }
            else
            {
                repository.where += " AND (" + SqlFilter.equal(() => repository.tbl.Produto__Codigo_Grade) + ")";
                repository.param.Add(SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Produto__Codigo_Grade), System.Data.SqlDbType.VarChar, produto.SelectedGrade.Codigo));
            }

            return repository.get().Qtde;

        }

        /// <summary>
        /// A missing row yields the Qtde of a fresh Estoque_Atual. The UnitOfWork, when given, only
        /// changes which context runs the same two queries.
        /// </summary>
        public static decimal oldgetEstoque__Qtde(int filial, Produto produto, UnitOfWork unitOfWork = null)
        {
            int apagado = Util.Enumerators.Registro.Status.Apagado.toInt();

            if (unitOfWork == null)
            {
                if (string.IsNullOrEmpty(produto.SelectedGrade.Codigo))
                    return (db.First(i => i.Filial == filial && i.Produto.Equals(produto.Codigo) && !i.Status.Equals(apagado)) ?? new Estoque_Atual()).Qtde;
                else
                    return (db.First(i => i.Filial == filial && i.Produto__Codigo_Grade.Equals(produto.SelectedGrade.Codigo) && !i.Status.Equals(apagado)) ?? new Estoque_Atual()).Qtde;
            }
            else
            {
                if (string.IsNullOrEmpty(produto.SelectedGrade.Codigo))
                    return (db.First(i => i.Filial == filial && i.Produto.Equals(produto.Codigo) && !i.Status.Equals(apagado), unitOfWork.Context) ?? new Estoque_Atual()).Qtde;
                else
                    return (db.First(i => i.Filial == filial && i.Produto__Codigo_Grade.Equals(produto.SelectedGrade.Codigo) && !i.Status.Equals(apagado), unitOfWork.Context) ?? new Estoque_Atual()).Qtde;
            }
        }

        /// <summary>
        /// Totals every non-deleted grade row of the product in one branch; with grades holding 3,
        /// 5 and 2 the result is 10. The decimal? cast lets Sum return null on no rows, which
        /// becomes 0.
        /// </summary>
        public static decimal getEstoque__Qtde_AllGrade(int filial, Produto produto)
        {
            int apagado = Util.Enumerators.Registro.Status.Apagado.toInt();

            return db.Get(i => i.Filial == filial && i.Produto.Equals(produto.Codigo) && !i.Status.Equals(apagado)).Sum(i => (decimal?)i.Qtde) ?? 0;
        }

        /// <summary>
        /// Same nullable-sum pattern across all branches, matched by product code.
        /// </summary>
        public static decimal getEstoque__Qtde_TodasFiliais(string produto)
        {
            int apagado = Util.Enumerators.Registro.Status.Apagado.toInt();

            return db.Get(i => i.Produto == produto && !i.Status.Equals(apagado)).Sum(i => (decimal?)i.Qtde) ?? 0.0m;
        }

        /// <summary>
        /// Returns a deferred query ordered by branch; it runs when the caller enumerates it,
        /// against the shared repository.
        /// </summary>
        public static IQueryable<Estoque_Atual> list(string codigo)
        {
            int apagado = Util.Enumerators.Registro.Status.Apagado.toInt();

            return db.Get(i => i.Produto.Equals(codigo) && !i.Status.Equals(apagado)).OrderBy(i => i.Filial);
        }

        public static List<Estoque_Atual> list(string codigo, UnitOfWork unitOfWork)
        {
            int apagado = Util.Enumerators.Registro.Status.Apagado.toInt();

            return db.Get(i => i.Produto.Equals(codigo) && !i.Status.Equals(apagado), unitOfWork.Context).OrderBy(i => i.Filial).ToList();
        }

        /// <summary>
        /// Logged-in branch rows joined to their product, keeping non-deleted rows of non-deleted,
        /// non-fabricated, active products with Fator 0 and a quantity other than 0.
        /// </summary>
        public static List<Estoque_Atual> listByFilial()
        {
            Estoque_AtualDAL repository = new Estoque_AtualDAL();

            repository.select =
                repository.tbl.allFields() + ", " +
                repository.tbl.ProdutoDR.allFields();

            repository.join = SqlJoin.join(SqlJoin.TIPO_JOIN.Inner, repository.tbl.ProdutoDR.TABLE_ALIAS, () => repository.tbl.Produto, () => repository.tbl.ProdutoDR.Codigo, repository.tbl.TABLE_ALIAS);

            repository.where = SqlFilter.equal(() => repository.tbl.Filial) + @" AND
                          " + SqlFilter.notEqual(() => repository.tbl.Status) + @" AND
                          " + SqlFilter.notEqual(() => repository.tbl.ProdutoDR.Status) + @" AND
                          " + SqlFilter.equal(() => repository.tbl.ProdutoDR.Fabricado) + @" AND 
                          " + SqlFilter.equal(() => repository.tbl.ProdutoDR.Inativo) + @" AND
                          " + SqlFilter.equal(() => repository.tbl.ProdutoDR.Fator) + @" AND
                          " + SqlFilter.notEqual(() => repository.tbl.Qtde) + @"
                            ";

            repository.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Filial), System.Data.SqlDbType.Int, Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Fabricado), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Fator), System.Data.SqlDbType.Decimal, 0),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Inativo), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Qtde), System.Data.SqlDbType.Int, 0),
            };

            List<Estoque_Atual> lo = repository.listJoin();

            return fillGradeList(lo);
        }

        /// <summary>
        /// Loads each distinct grade once and attaches it to every row carrying that grade Ide.
        /// Rows whose product uses grades but have no grade Ide are then removed. For example, rows
        /// A and B with grade g1 and row C with none on a graded product load g1 for A and B and
        /// drop C.
        /// </summary>
        private static List<Estoque_Atual> fillGradeList(List<Estoque_Atual> lo)
        {
            if (lo.Any(i => i.ProdutoGrade__Ide.isNotEmpty()))
            {
                var los = lo.Where(i => i.ProdutoGrade__Ide.isNotEmpty()).ToList();
                // One grade code is taken per grade Ide, so rows sharing a grade cause a single
                // lookup entry.
                List<ProdutoGrade> listGrades = ProdutoGradeBLL.listByCodigosGrade(los.GroupBy(i => i.ProdutoGrade__Ide).Select(i => i.First().Produto__Codigo_Grade).ToList());
                foreach (var grade in listGrades)
                    foreach (var codigoProdutoGrade in los.Where(i => i.ProdutoGrade__Ide.Equals(grade.Ide)))
                        codigoProdutoGrade.objProduto.SelectedGrade = grade;
            }

            lo.RemoveAll(i => i.objProduto.isGrade() && i.ProdutoGrade__Ide.isEmpty());

            return lo;
        }

        /// <summary>
        /// One page of rows for sync, filtered like countEstoque. Ordering by Data_Alteracao and
        /// then Id keeps the order stable between calls, so SKIP and TAKE pages do not overlap or
        /// miss rows with equal timestamps.
        /// </summary>
        public static List<Estoque_Atual> listByBridge()
        {
            Expression<Func<Estoque_Atual, bool>> expression = null;
            expression = i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate && i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate;

            if (Login.get.ModoSync == Bridge_Config.ModoSync.Batch)
                expression = Utility.And<Estoque_Atual>(expression, i => i.Filial != 0);
            else
                expression = Utility.And<Estoque_Atual>(expression, i => i.Filial == Login.get.Filial.Codigo);

            return db.Get(expression)
                .OrderBy(i => i.Data_Alteracao)
                .ThenBy(i => i.Id)
                .Skip(BridgeBLL.SKIP)
                .Take(BridgeBLL.TAKE)
                .ToList();
        }

        public static IQueryable<RelRegistroInventario> listInventario(Expression<Func<RelRegistroInventario, bool>> expression, TabelaPreco tabela, TabelaPreco tabela2, DateTime? dataIn = default(DateTime?), DateTime? dataFn = default(DateTime?))
        {
            // limit is false only when both dates are exactly new DateTime(1900, 1, 1); a null
            // start, or any other start or end, turns it on.
            bool limit = dataIn == null || dataIn != new DateTime(1900, 1, 1) || dataFn != new DateTime(1900, 1, 1);

            // The end becomes now when it is null, and also when it equals new DateTime(1900, 1,
            // 1) while limit is on. With both dates at that value, limit is off and the end stays
            // unchanged.
            if (limit && (dataFn == default(DateTime?) || dataFn == new DateTime(1900, 1, 1)) || dataFn == null)
                dataFn = DateTime.Now;

            // A missing start date falls back to the 1900-01-01 placeholder.
            return db.listInventario(expression, tabela, tabela2, limit, dataIn ?? new DateTime(1900, 1, 1), dataFn.Value);
        }

        /// <summary>
        /// Logged-in branch stock joined to products that are not deleted, inactive, blocked or
        /// fabricated and have Fator 0. Each optional filter is added only when its code is
        /// non-zero or its Ide non-empty, and every filter object must be non-null.
        /// </summary>
        public static List<Estoque_Atual> list(Classe classe, Subclasse sub, Grupo grupo, Familia familia, Marca marca, Classificacao_Mercadologica classificacaoMercadologica, bool excludeServicos = false, DateRange periodoAlteracao = null)
        {
            Estoque_AtualDAL repository = new Estoque_AtualDAL();

            repository.select =
                repository.tbl.allFields() + ", " +
                repository.tbl.ProdutoDR.allFields();

            repository.join = SqlJoin.join(SqlJoin.TIPO_JOIN.Inner, repository.tbl.ProdutoDR.TABLE_ALIAS, () => repository.tbl.Produto, () => repository.tbl.ProdutoDR.Codigo, repository.tbl.TABLE_ALIAS);

            repository.where =
                SqlFilter.equal(() => repository.tbl.Filial) + @" AND
                          " + SqlFilter.notEqual(() => repository.tbl.Status) + @" AND
                          " + SqlFilter.notEqual(() => repository.tbl.ProdutoDR.Status) + @" AND 
                          " + SqlFilter.equal(() => repository.tbl.ProdutoDR.Inativo) + @" AND 
                          " + SqlFilter.equal(() => repository.tbl.ProdutoDR.Bloqueado) + @" AND
                          " + SqlFilter.equal(() => repository.tbl.ProdutoDR.Fabricado) + @" AND 
                          " + SqlFilter.equal(() => repository.tbl.ProdutoDR.Fator);

            repository.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Filial), System.Data.SqlDbType.Int, Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Inativo), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Bloqueado), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Fabricado), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Fator), System.Data.SqlDbType.Decimal, 0),
            };

            if(excludeServicos)
            {
                repository.where += " AND " + SqlFilter.notEqual(() => repository.tbl.ProdutoDR.Tipo);
                repository.param.Add(SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Tipo), System.Data.SqlDbType.VarChar, Produto.TIPO.Servico.toStringDescription()));
            }

            if (classe.Codigo.isNotZero())
            {
                repository.where += " AND " + SqlFilter.equal(() => repository.tbl.ProdutoDR.Classe);
                repository.param.Add(SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Classe), System.Data.SqlDbType.Int, classe.Codigo));
            }

            if (sub.Codigo.isNotZero())
            {
                repository.where += " AND " + SqlFilter.equal(() => repository.tbl.ProdutoDR.Subclasse);
                repository.param.Add(SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Subclasse), System.Data.SqlDbType.Int, sub.Codigo));
            }

            if (grupo.Codigo.isNotZero())
            {
                repository.where += " AND " + SqlFilter.equal(() => repository.tbl.ProdutoDR.Grupo);
                repository.param.Add(SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Grupo), System.Data.SqlDbType.Int, grupo.Codigo));
            }

            if (familia.Codigo.isNotZero())
            {
                repository.where += " AND " + SqlFilter.equal(() => repository.tbl.ProdutoDR.Familia);
                repository.param.Add(SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Familia), System.Data.SqlDbType.Int, familia.Codigo));
            }

            if (marca.Ide.isNotEmpty())
            {
                repository.where += " AND " + SqlFilter.equal(() => repository.tbl.ProdutoDR.Marca);
                repository.param.Add(SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Marca), System.Data.SqlDbType.UniqueIdentifier, marca.Ide));
            }

            if (classificacaoMercadologica.Ide.isNotEmpty())
            {
                repository.where += " AND " + SqlFilter.equal(() => repository.tbl.ProdutoDR.Classificacao_Mercadologica__Ide);
                repository.param.Add(SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Classificacao_Mercadologica__Ide), System.Data.SqlDbType.UniqueIdentifier, classificacaoMercadologica.Ide));
            }

            // With both dates set the range runs from the start day's midnight to the end day's
            // end; with only one set, it becomes a greater-or-equal or a less-or-equal bound on
            // Ultima_Alteracao.
            if (periodoAlteracao != null)
            {
                if (periodoAlteracao.StartDate.isNotDefaultDate() && periodoAlteracao.EndDate.isNotDefaultDate())
                {
                    // The IN and FN suffixes give the two bounds on the same column separate
                    // parameter names.
                    repository.where += " AND " + SqlFilter.between(() => repository.tbl.ProdutoDR.Ultima_Alteracao, null, "IN", "FN") + " ";
                    repository.param.Add(SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Ultima_Alteracao, "IN"), System.Data.SqlDbType.DateTime, periodoAlteracao.StartDate.Date));
                    repository.param.Add(SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Ultima_Alteracao, "FN"), System.Data.SqlDbType.DateTime, periodoAlteracao.EndDate.endOfDay()));
                }
                else if (periodoAlteracao.StartDate.isNotDefaultDate())
                {
                    repository.where += " AND " + SqlFilter.greaterEqual(() => repository.tbl.ProdutoDR.Ultima_Alteracao) + " ";
                    repository.param.Add(SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Ultima_Alteracao), System.Data.SqlDbType.DateTime, periodoAlteracao.StartDate.Date));
                }
                else if (periodoAlteracao.EndDate.isNotDefaultDate())
                {
                    repository.where += " AND " + SqlFilter.lessEqual(() => repository.tbl.ProdutoDR.Ultima_Alteracao) + " ";
                    repository.param.Add(SqlDbParameter.create(SqlFilter.get(() => repository.tbl.ProdutoDR.Ultima_Alteracao), System.Data.SqlDbType.DateTime, periodoAlteracao.EndDate.endOfDay()));
                }
            }

            return fillGradeList(repository.listJoin());
        }

        /// <summary>
        /// Sums a product's non-deleted stock per branch, grouped by branch code and name and
        /// ordered by code. The product and status filters sit in the inner join's condition, so
        /// branches with no matching row do not appear.
        /// </summary>
        public static List<Produto_Detalhes> listEstoqueFiliais(Produto p)
        {
            Produto_DetalhesDAL repository = new Produto_DetalhesDAL();

            repository.select =
                SqlField.get(() => repository.tbl.FilialDR.Codigo) + ", " +
                SqlField.get(() => repository.tbl.FilialDR.Nome) + ", " +
                SqlFunction.getSum(() => repository.tbl.Estoque_AtualDR.Qtde, () => repository.tbl.Estoque_AtualDR.Qtde);

            repository.join = SqlJoin.join(SqlJoin.TIPO_JOIN.Inner, repository.tbl.Estoque_AtualDR.TABLE_ALIAS, () => repository.tbl.FilialDR.Codigo, () => repository.tbl.Estoque_AtualDR.Filial, repository.tbl.FilialDR.TABLE_ALIAS) + " AND (" + SqlFilter.equal(() => repository.tbl.Estoque_AtualDR.Produto) + ") AND (" + SqlFilter.notEqual(() => repository.tbl.Estoque_AtualDR.Status) + ")";
            repository.groupby = SqlField.tableAndField(() => repository.tbl.FilialDR.Codigo) + ", " + SqlField.tableAndField(() => repository.tbl.FilialDR.Nome);

            repository.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Estoque_AtualDR.Produto), System.Data.SqlDbType.VarChar, p.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Estoque_AtualDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
            };

            repository.orderby = SqlOrderBy.ascending(() => repository.tbl.FilialDR.Codigo) ?? string.Empty;

            return repository.listEstoqueFiliais();
        }

        /// <summary>
        /// Sums non-deleted quantity per branch and product Ide for the given Ides. The Ide list
        /// goes into an IN clause built by inForGuid, so only the status needs a parameter.
        /// </summary>
        public static List<MovimentoPedidoEstoqueAtualWrapper> listEstoqueAtualForPedido(List<Guid> ideProdutos)
        {
            Estoque_AtualDAL repository = new Estoque_AtualDAL();

            repository.select = @"
                " + SqlField.get(() => repository.tbl.Filial) + @",
                " + SqlField.get(() => repository.tbl.Produto__Ide) + @",
                " + SqlFunction.getSum(() => repository.tbl.Qtde, () => repository.tbl.Qtde) + @"
                ";

            repository.where = "(" + SqlFilter.inForGuid(() => repository.tbl.Produto__Ide, ideProdutos) + @") AND
                          (" + SqlFilter.notEqual(() => repository.tbl.Status) + ")";

            repository.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
            };

            repository.groupby = SqlField.tableAndField(() => repository.tbl.Filial) + @",
                            " + SqlField.tableAndField(() => repository.tbl.Produto__Ide);

            return repository.listByIdeForPedido();
        }

        /// <summary>
        /// Attaches open demand for a product to each branch entry of lpd and returns the same
        /// list. Two sets of movement lines are loaded: Pedido or Encomenda movements that are
        /// neither efetivado nor desefetivado, and Reserva movements that are efetivado but not
        /// desefetivado. In both sets, deleted movements and cancelled line types are excluded.
        /// </summary>
        public static List<Produto_Detalhes> listEstoqueFiliaisMaisDetalhes(Produto p, List<Produto_Detalhes> lpd)
        {
            Produto_DetalhesDAL repository = new Produto_DetalhesDAL();
            var movimentosAbertos = new List<string>() { Operacao.TIPO.Pedido.toStringDescription(), Operacao.TIPO.Encomenda.toStringDescription() };

            repository.select = repository.tbl.MovimentoProdutoDR.MovimentoDR.allFields() + ", " +
                                repository.tbl.MovimentoProdutoDR.allFields() + ", " +
                                repository.tbl.MovimentoProdutoDR.MovimentoDR.Cli_ForDR.allFields() + ", " +
                                repository.tbl.MovimentoProdutoDR.MovimentoDR.VendedorDR.allFields();

            repository.join =
                        SqlJoin.join(SqlJoin.TIPO_JOIN.Right, repository.tbl.MovimentoProdutoDR.MovimentoDR.TABLE_ALIAS, () => repository.tbl.MovimentoProdutoDR.Movimento__Ide, () => repository.tbl.MovimentoProdutoDR.MovimentoDR.Ide, repository.tbl.MovimentoProdutoDR.TABLE_ALIAS) + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.Inner, repository.tbl.MovimentoProdutoDR.MovimentoDR.Cli_ForDR.TABLE_ALIAS, () => repository.tbl.MovimentoProdutoDR.MovimentoDR.Cli_For__Ide, () => repository.tbl.MovimentoProdutoDR.MovimentoDR.Cli_ForDR.Ide, string.Empty) + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.Inner, repository.tbl.MovimentoProdutoDR.MovimentoDR.VendedorDR.TABLE_ALIAS, () => repository.tbl.MovimentoProdutoDR.MovimentoDR.Vendedor__Ide, () => repository.tbl.MovimentoProdutoDR.MovimentoDR.VendedorDR.Ide, string.Empty);

            // The RESERVA suffix keeps the second group's Efetivado and Tipo_Operacao parameters
            // apart from the first group's. The Desefetivado, Status and product parameters are
            // shared by both groups.
            repository.where = "((" + SqlFilter.equal(() => repository.tbl.MovimentoProdutoDR.MovimentoDR.Efetivado) + ") AND (" +
                                        SqlFilter.equal(() => repository.tbl.MovimentoProdutoDR.MovimentoDR.Desefetivado) + ") AND (" +
                                        SqlFilter.notEqual(() => repository.tbl.MovimentoProdutoDR.MovimentoDR.Status) + ") AND (" +
                                        SqlFilter.inForString(() => repository.tbl.MovimentoProdutoDR.MovimentoDR.Tipo_Operacao, movimentosAbertos) + ") AND (" +
                                        SqlFilter.equal(() => repository.tbl.MovimentoProdutoDR.Produto__Codigo) + ") AND (" +
                                        SqlFilter.notInForString(() => repository.tbl.MovimentoProdutoDR.Tipo, Movimento_Produto.listTiposCancelados()) + @")) OR ((" +
                                        SqlFilter.equal(() => repository.tbl.MovimentoProdutoDR.MovimentoDR.Efetivado, null, "RESERVA") + ") AND (" +
                                        SqlFilter.equal(() => repository.tbl.MovimentoProdutoDR.MovimentoDR.Desefetivado) + ") AND (" +
                                        SqlFilter.notEqual(() => repository.tbl.MovimentoProdutoDR.MovimentoDR.Status) + ") AND (" +
                                        SqlFilter.equal(() => repository.tbl.MovimentoProdutoDR.Produto__Codigo) + ") AND (" +
                                        SqlFilter.equal(() => repository.tbl.MovimentoProdutoDR.MovimentoDR.Tipo_Operacao, null, "RESERVA") + ") AND (" +
                                        SqlFilter.notInForString(() => repository.tbl.MovimentoProdutoDR.Tipo, Movimento_Produto.listTiposCancelados()) + "))";

            repository.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.MovimentoProdutoDR.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.MovimentoProdutoDR.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.MovimentoProdutoDR.Produto__Codigo), System.Data.SqlDbType.VarChar, p.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.MovimentoProdutoDR.MovimentoDR.Efetivado, "RESERVA"), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.MovimentoProdutoDR.MovimentoDR.Tipo_Operacao, "RESERVA"), System.Data.SqlDbType.VarChar, Operacao.TIPO.Reserva.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.MovimentoProdutoDR.MovimentoDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt())
            };

            List<Movimento_ProdutoWrapper> listaMovProd = repository.listEstoqueDetalhes();

            Movimento_ProdutoBLL.fillRelacionadosProducao(listaMovProd);

            // Each loaded line gets the caller's product object, so all lines share one Produto
            // instance.
            listaMovProd.ForEach(delegate(Movimento_ProdutoWrapper i)
            {
                i.Produto = p;
            });

            foreach (Produto_Detalhes pd in lpd)
            {
                // Lines are split per branch by branch code and operation type into Reservas,
                // Encomendas and Pedidos.
                pd.Reservas = listaMovProd.Where(i => i.Movimento.Filial__Codigo.Equals(pd.Codigo__Filial) && i.Movimento.Tipo_Operacao.Equals(Operacao.TIPO.Reserva.toStringDescription())).ToList();
                pd.Encomendas = listaMovProd.Where(i => i.Movimento.Filial__Codigo.Equals(pd.Codigo__Filial) && i.Movimento.Tipo_Operacao.Equals(Operacao.TIPO.Encomenda.toStringDescription())).ToList();
                pd.Pedidos = listaMovProd.Where(i => i.Movimento.Filial__Codigo.Equals(pd.Codigo__Filial) && i.Movimento.Tipo_Operacao.Equals(Operacao.TIPO.Pedido.toStringDescription())).ToList();
            }

            return lpd;
        }

        #endregion

        #region Inventario

        /// <summary>
        /// Replaces the shared db context with a new dbEntities before querying, so results are
        /// read through a new context and every later db caller uses it too. Returns logged-in
        /// branch rows whose product code is in the set, excluding Apagado rows.
        /// </summary>
        public static List<Estoque_Atual> listInventarioSped(HashSet<string> produtos)
        {
            var status = Util.Enumerators.Registro.Status.Apagado.toInt();
            db.Context = new dbEntities();

            return db.Get(i => produtos.Contains(i.Produto) && i.Filial.Equals(Login.get.Filial.Codigo) && !i.Status.Equals(status)).ToList();
        }

        #endregion

        #region Atualizar Entities em Massa

        /// <summary>
        /// Sets the given status and the current time on every row of the product code in every
        /// branch, whatever the bridge setting.
        /// </summary>
        public static void updateStatusByProduto(string produto, Util.Enumerators.Registro.Status novoStatus)
        {
            Estoque_AtualDAL repository = new Estoque_AtualDAL();

            repository.field = SqlFilter.equalOnlyField(() => repository.tbl.Status) + ", " +
                SqlFilter.equalOnlyField(() => repository.tbl.Data_Alteracao);

            repository.where = "(" + SqlFilter.equalOnlyField(() => repository.tbl.Produto) + ")";

            repository.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Status), System.Data.SqlDbType.Int, novoStatus.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Data_Alteracao), System.Data.SqlDbType.DateTime, DateTime.Now),
                SqlDbParameter.create(SqlFilter.get(() => repository.tbl.Produto), System.Data.SqlDbType.VarChar, produto),
            };

            repository.updateField();
        }

        #endregion

        #region ListsTotalizadores

        /// <summary>
        /// Rows are keyed by product code plus grade Ide. An existing match has its
        /// Contagem_Digitado and Qtde replaced, not added: an entry with Qtde 3 becomes 5 when mp
        /// has 5. A new key is appended, and the same list instance is returned.
        /// </summary>
        public static List<Movimento_Produto> addMovimentoProdutoToList(List<Movimento_Produto> listMP, Movimento_Produto mp, decimal qtde)
        {
            if (listMP.Any(i => i.Produto__Codigo.Equals(mp.Produto__Codigo) && i.ProdutoGrade__Ide.Equals(mp.ProdutoGrade__Ide)))
            {
                listMP.Where(i => i.Produto__Codigo.Equals(mp.Produto__Codigo) && i.ProdutoGrade__Ide.Equals(mp.ProdutoGrade__Ide)).ToList().ForEach(delegate(Movimento_Produto i)
                {
                    i.Contagem_Digitado = mp.Contagem_Digitado;
                    i.Qtde = mp.Qtde;
                });
            }
            else
                listMP.Add(mp);

            return listMP;
        }

        #endregion

        #endregion
    }
}
