/*
 * Keeps the associations between products and their suppliers: it validates and upserts them,
 * moves them to a new product or grade id, deletes or marks them deleted, lists changed rows for
 * the sync bridge, and looks them up while skipping rows with APAGADO status. Most methods build a
 * fresh Produto_FornecedoresDAL per call, fill its where, field and param strings, then run one
 * query. The old_ methods and verifAnyByProduto_Fornecedores go through the static repository
 * instead. Goods-receipt entry flows use get to find or create the association, copy the
 * supplier's code, name and box quantity onto it, and finish with save.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using Util.Enumerators;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlJoin;
using System.Data.SqlClient;
using System.Data;
using DAL;
using DAL.DataRecords;
using DAL.Repositorys;
using Util.Exceptions;

namespace BLL
{
    public class Produto_FornecedoresBLL
    {
        /// <summary>
        /// Shared by every caller of the class; only old_save, old_get and
        /// verifAnyByProduto_Fornecedores use it.
        /// </summary>
        static Produto_FornecedoresRepository db = new Produto_FornecedoresRepository();

        /// <summary>
        /// Checks run in order and the first failure throws ExceptionFP. Produto must be populated,
        /// because the last check reads its Fabricado flag, so manufactured products can never be
        /// associated with a supplier.
        /// </summary>
        public static void isValid(Produto_Fornecedores produtoFornecedor) {
            if (produtoFornecedor.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (produtoFornecedor.Produto__Ide.isEmpty()) throw new ExceptionFP("Produto não foi relacionado à associação.");
            if (produtoFornecedor.Produto.Fabricado) throw new ExceptionFP("Não permite associação de produto fabricado.");
        }

        /// <summary>
        /// Existence is decided by Ide alone, so a record with the same product and supplier but
        /// another Ide counts as new; save uses the result to choose insert or update.
        /// </summary>
        public static bool valNotExists(Entity.Produto_Fornecedores obj)
        {
            Produto_FornecedoresDAL db = new Produto_FornecedoresDAL();
            db.where = equal(() => db.tbl.Ide) ?? "";
            db.param = new List<SqlParameter> {
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide),SqlDbType.UniqueIdentifier,obj.Ide)
            };
            return db.notExists();
        }

        /// <summary>
        /// The order matters: the Ide is filled before isValid runs, so a brand-new record with an
        /// empty Ide is not rejected by the first validation check.
        /// </summary>
        public static void save(Entity.Produto_Fornecedores produtoFornecedor) {
            Produto_FornecedoresDAL dao = new Produto_FornecedoresDAL();
            produtoFornecedor.Ide = produtoFornecedor.Ide.genGuidIfEmpty();
            // listByBridge selects by Data_Alteracao, so stamping local time here puts the change
            // into the next sync window; inside a sync-bridge session the incoming timestamp is
            // left as received.
            if (!Login.get.IsSyncBridge) produtoFornecedor.Data_Alteracao = DateTime.Now;
            isValid(produtoFornecedor);
            // This is an upsert in two round trips, an existence query followed by insert or
            // update.
            if (valNotExists(produtoFornecedor)) dao.insert(produtoFornecedor);
            else dao.update(produtoFornecedor);
        }

        #region old
        /// <summary>
        /// With a unitOfWork, both the lookup and the write use its Context; without one, the
        /// repository's own context is used, and Commit is called on the shared repository in both
        /// branches.
        /// </summary>
        public static void old_save(Entity.Produto_Fornecedores o, UnitOfWork unitOfWork = null)
        {
            if (o.Ide.Equals(Guid.Empty)) o.Ide = Guid.NewGuid();
            if (!Login.get.IsSyncBridge) o.Data_Alteracao = DateTime.Now;
            if (unitOfWork == null)
            {
                if (db.Find(o.Ide) == null) db.Add(o);
                else db.Update(o);
            }
            else
            {
                if (db.Find(unitOfWork.Context, o.Ide) == null) db.Add(o, unitOfWork.Context);
                else db.Update(o, unitOfWork.Context);
            }
            db.Commit();
        }
        #endregion

        /// <summary>
        /// Atualiza(UPDATE) o ID do Produto
        /// </summary>
        /// <param name="ideAntigo">Id ANtigo</param>
        /// <param name="ideNovo">Id Novo</param>
        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            // Every association whose Produto__Ide equals ideAntigo is repointed to ideNovo; for
            // example, rows on product A become rows on product B in one UPDATE.
            var db = new Produto_FornecedoresDAL();
            db.field = equalOnlyField(() => db.tbl.Produto__Ide) ?? "";
            // The "old" suffix gives the WHERE parameter a different name from the SET parameter
            // on the same column, so both values fit into one statement.
            db.where = "(" + equalOnlyField(() => db.tbl.Produto__Ide, "old") + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }

        /// <summary>
        /// Atualiza(UPDATE) o ID da Relação gradeFornecedor/Grade
        /// </summary>
        /// <param name="ideAntigo">Id ANtigo</param>
        /// <param name="ideNovo">Id Novo</param>
        public static void updateProdutoGradeIde(Guid ideAntigo, Guid ideNovo)
        {
            // Works the same way as updateProdutoIde, but on ProdutoGrade__Ide, for rows tied to a
            // grade whose id changes.
            var db = new Produto_FornecedoresDAL();
            db.field = equalOnlyField(() => db.tbl.ProdutoGrade__Ide) ?? "";
            db.where = equalOnlyField(() => db.tbl.ProdutoGrade__Ide, "old") ?? "";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.ProdutoGrade__Ide),SqlDbType.UniqueIdentifier,ideNovo),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.ProdutoGrade__Ide,"old"),SqlDbType.UniqueIdentifier,ideAntigo)
            };
            db.updateField();
        }

        #region Associação - Entrada

        /// <summary>
        /// Only a record with an empty Ide is treated as new: it gets a fresh Ide and is linked to
        /// the movement's product and the supplier. A record that already has an Ide is returned
        /// untouched. The same instance is changed and returned, so callers may ignore the return
        /// value.
        /// </summary>
        private static Produto_Fornecedores needCreateProdutoFornecedor(Produto_Fornecedores produtoFornecedorEntrada, Movimento_Produto movimentoProduto, Cli_For fornecedor)
        {
            if (produtoFornecedorEntrada.Ide.isEmpty())
            {
                produtoFornecedorEntrada.Ide = Guid.NewGuid();
                produtoFornecedorEntrada.Produto = movimentoProduto.Produto;
                produtoFornecedorEntrada.Cli_For = fornecedor;
            }
            return produtoFornecedorEntrada;
        }

        /// <summary>
        /// Each field is overwritten only when the movement brings a value, so blank data keeps
        /// what is stored; for example, Qtde_Caixas_Com of 0 leaves the previous Caixa_Com in
        /// place.
        /// </summary>
        public static void setFornecedorByEntrada(Movimento_Produto movProduto, Cli_For fornecedor)
        {
            var produtoFornecedor = get(movProduto.Produto, fornecedor);
            needCreateProdutoFornecedor(produtoFornecedor, movProduto, fornecedor);
            if(movProduto.Produto__Codigo_XML.isNotEmpty()) produtoFornecedor.Codigo_Fornecedor = movProduto.Produto__Codigo_XML;
            if (movProduto.Qtde_Caixas_Com.isGreaterThanZero()) produtoFornecedor.Caixa_Com = movProduto.Qtde_Caixas_Com;
            if (movProduto.Produto__Nome_XML.isNotEmpty()) produtoFornecedor.NomeProdutoNoFornecedor = movProduto.Produto__Nome_XML;
            save(produtoFornecedor);
        }

        public static void old_setFornecedorByEntrada(Movimento_Produto movProduto, Cli_For fornecedor, UnitOfWork unitOfWork = null)
        {
            // Matches on product code, grade code, size and colour rather than on ids. A miss
            // yields a blank entity, which needCreateProdutoFornecedor then fills. Unlike the
            // current version, it does not copy the product name from the XML.
            Produto_Fornecedores prodFornecedor = old_get(movProduto.Produto.Codigo, fornecedor.Ide, movProduto.Produto.SelectedGrade.Codigo, movProduto.Produto.SelectedGrade.Tamanho__Codigo, movProduto.Produto.SelectedGrade.Cor__Codigo, unitOfWork);
            needCreateProdutoFornecedor(prodFornecedor, movProduto, fornecedor);
            if (movProduto.Produto__Codigo_XML.isNotEmpty()) prodFornecedor.Codigo_Fornecedor = movProduto.Produto__Codigo_XML;
            if (movProduto.Qtde_Caixas_Com > 0) prodFornecedor.Caixa_Com = movProduto.Qtde_Caixas_Com;
            old_save(prodFornecedor, unitOfWork);
        }
        #endregion

        #region Delete
        /// <summary>
        /// When the bridge is off, rows are physically deleted. When it is on, they are marked
        /// APAGADO instead.
        /// </summary>
        public static void delByProdutoIde(Guid ideProduto)
        {
            Produto_FornecedoresDAL db = new Produto_FornecedoresDAL();
            db.where = "(" + equalOnlyField(() => db.tbl.Produto__Ide) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Produto__Ide),SqlDbType.UniqueIdentifier,ideProduto)
            };
            if (!Login.get.BridgeOn) db.del();
            else
            {
                // In the bridge branch, Data_Alteracao is stamped along with the status, which
                // puts the soft-deleted rows inside the window listByBridge queries. The new
                // parameters are appended after the WHERE parameter already in the list.
                db.field = equalOnlyField(() => db.tbl.Status) + ", " + equalOnlyField(() => db.tbl.Data_Alteracao);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt()));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao), SqlDbType.DateTime, DateTime.Now));
                db.updateField();
            }
        }
        #endregion

        #region Bridge
        public static List<Produto_Fornecedores> listByBridge()
        {
            var daoProdFornecedor = new Produto_FornecedoresDAL();
            // The IN and FN suffixes give the start and end bounds distinct parameter names on the
            // same column. No status filter is applied, so rows marked APAGADO are returned too.
            daoProdFornecedor.where = "(" + between(() => daoProdFornecedor.tbl.Data_Alteracao, null, "IN", "FN") + ")";
            daoProdFornecedor.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=>daoProdFornecedor.tbl.Data_Alteracao,"IN"),SqlDbType.DateTime,BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(()=>daoProdFornecedor.tbl.Data_Alteracao,"FN"),SqlDbType.DateTime,BridgeBLL.DateRangeToSync.EndDate)
            };
            return daoProdFornecedor.list();
        }
        #endregion

        #region Selecionar
        /// <summary>
        /// A row must match all five key columns and must not have APAGADO status, so soft-deleted
        /// associations are never found here.
        /// </summary>
        public static Produto_Fornecedores @get(string codigoProduto, Guid fornecedor, Guid ideGrade, int tamanho, int cor)
        {
            Produto_FornecedoresDAL db = new Produto_FornecedoresDAL();
            db.where = $@" {equal(() => db.tbl.Produto__Codigo)} AND 
                           {equal(() => db.tbl.Cli_For__Ide)} AND
                           {equal(() => db.tbl.ProdutoGrade__Ide)} AND
                           {equal(() => db.tbl.Produto__Tamanho)} AND
                           {equal(() => db.tbl.Produto__Cor)} AND
                           {notEqual(() => db.tbl.Status)} ";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Produto__Codigo),SqlDbType.VarChar,codigoProduto),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Cli_For__Ide),SqlDbType.UniqueIdentifier,fornecedor),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.ProdutoGrade__Ide),SqlDbType.UniqueIdentifier,ideGrade),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Produto__Tamanho),SqlDbType.Int,tamanho),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Produto__Cor),SqlDbType.Int,cor),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Status),SqlDbType.Int,Registro.Status.APAGADO.toInt())
            };
            return db.get();
        }

        public static Produto_Fornecedores old_get(string codigoProduto, Guid fornecedor, string codigoGrade, int tamanho, int cor, UnitOfWork unitOfWork = null)
        {
            int apagado = Registro.Status.APAGADO.toInt();
            Produto_Fornecedores prodFornecedor;
            // When nothing matches, a new empty entity is returned instead of null, and its empty
            // Ide marks it as not yet stored.
            if (unitOfWork != null) prodFornecedor = db.First(i => i.Produto__Codigo.Equals(codigoProduto) && i.Cli_For__Ide.Equals(fornecedor) && i.Produto__Codigo_Grade.Equals(codigoGrade) && i.Produto__Tamanho.Equals(tamanho) && i.Produto__Cor.Equals(cor) && !i.Status.Equals(apagado), unitOfWork.Context) ?? new Produto_Fornecedores();
            else prodFornecedor = db.First(i => i.Produto__Codigo.Equals(codigoProduto) && i.Cli_For__Ide.Equals(fornecedor) && i.Produto__Codigo_Grade.Equals(codigoGrade) && i.Produto__Tamanho.Equals(tamanho) && i.Produto__Cor.Equals(cor) && !i.Status.Equals(apagado)) ?? new Produto_Fornecedores();
            return prodFornecedor;
        }

        /// <summary>
        /// Matches by ids: supplier, product and the product's currently selected grade.
        /// produto.SelectedGrade must therefore be set, and a different selected grade finds a
        /// different association.
        /// </summary>
        public static Produto_Fornecedores @get(Produto produto, Cli_For fornecedor)
        {
            Produto_FornecedoresDAL db = new Produto_FornecedoresDAL();
            db.where = $@"{equal(() => db.tbl.Cli_For__Ide)} AND
                          {equal(() => db.tbl.Produto__Ide)} AND
                          {equal(() => db.tbl.ProdutoGrade__Ide)} AND
                          {notEqual(() => db.tbl.Status)}";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Cli_For__Ide),SqlDbType.UniqueIdentifier,fornecedor.Ide),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Produto__Ide),SqlDbType.UniqueIdentifier,produto.Ide),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.ProdutoGrade__Ide),SqlDbType.UniqueIdentifier,produto.SelectedGrade.Ide),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Status),SqlDbType.Int,Registro.Status.APAGADO.toInt())
            };
            return db.get();
        }
        #endregion

        /// <summary>
        /// There is no status filter, so associations marked APAGADO also make this return true.
        /// </summary>
        public static bool verifAnyByProduto_Fornecedores(Guid ideFornecedor)
            => db.Get(i => i.Cli_For__Ide.Equals(ideFornecedor)).Any();

        /// <summary>
        /// Criar o relacionamento entre os produtos da NF-e e o fornecedor emitente da NF (Usado no recebimento de mercadorias)
        /// </summary>
        /// <param name="movimento"></param>
        public static void salvarAssociacoesTransaction(Movimento movimento)
        {
            // All saves share one DbHelper transaction. Any exception rolls back every association
            // written so far and is rethrown to the caller.
            try
            {
                DbHelper.get.BeginTransaction();
                foreach (Movimento_Produto mp in movimento.ProdutosOnlyEntradaSaida)
                {
                    // Products without an Ide are skipped, because they cannot be linked by id.
                    if (mp.Produto.Ide.isNotEmpty())
                    {
                        // Unlike setFornecedorByEntrada, the XML code, name and box quantity are
                        // copied unconditionally, so empty values overwrite stored ones. When no
                        // row is found, save gives the record an Ide and inserts it.
                        var pf = get(mp.Produto, movimento.Cli_For);
                        pf.Produto = mp.Produto;
                        pf.Cli_For = movimento.Cli_For;
                        pf.Codigo_Fornecedor = mp.Produto__Codigo_XML;
                        pf.NomeProdutoNoFornecedor = mp.Produto__Nome_XML;
                        pf.Caixa_Com = mp.Qtde_Caixas_Com;
                        save(pf);
                    }
                }
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static List<Produto_Fornecedores> list(Produto produto)
        {
            Produto_FornecedoresDAL db = new Produto_FornecedoresDAL();
            // Selects the supplier, size and colour columns along with each association, so
            // callers get names without further queries.
            db.select = $"{db.tbl.allFields()}, {db.tbl.Cli_ForDR.allFields()},{db.tbl.TamanhoDR.allFields()}, {db.tbl.CorDR.allFields()}";
            // The supplier is RIGHT JOINed, while size and colour are LEFT JOINed, so associations
            // without a size or colour row are still returned.
            db.join = $@"{join<int>(TIPO_JOIN.RIGHT_JOIN, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide, db.tbl.TABLE_ALIAS)}
                          {join<int>(TIPO_JOIN.LEFT_JOIN, db.tbl.TamanhoDR.TABLE_ALIAS, () => db.tbl.Produto__Tamanho, () => db.tbl.TamanhoDR.Codigo, "")}
                          {join<int>(TIPO_JOIN.LEFT_JOIN, db.tbl.CorDR.TABLE_ALIAS, () => db.tbl.Produto__Cor, () => db.tbl.CorDR.Codigo, "")}";
            db.where = $@"{equal(() => db.tbl.Produto__Ide)} AND 
                          {notEqual(() => db.tbl.Status)}";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Produto__Ide),SqlDbType.UniqueIdentifier,produto.Ide),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Status),SqlDbType.Int,Registro.Status.APAGADO.toInt())
            };
            return db.listJoin();
        }

        /// <summary>
        /// Atualiza o status dos registros do produto informado
        /// </summary>
        /// <param name="produto">Codigo do produto</param>
        /// <param name="novoStatus">Novo status</param>
        public static void updateStatusByProduto(string produto, Registro.Status novoStatus)
        {
            // Rows are matched by product code, not by Ide. Every row for that code is updated,
            // including rows already marked APAGADO. Data_Alteracao is stamped so that the change
            // lands in the bridge's sync window.
            Produto_FornecedoresDAL db = new Produto_FornecedoresDAL();
            db.field = equalOnlyField(() => db.tbl.Status) + ", " + equalOnlyField(() => db.tbl.Data_Alteracao);
            db.where = "(" + equalOnlyField(() => db.tbl.Produto__Codigo) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Status),SqlDbType.Int,novoStatus.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Data_Alteracao),SqlDbType.DateTime,DateTime.Now),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Produto__Codigo),SqlDbType.VarChar,produto)
            };
            db.updateField();
        }

    }
}
