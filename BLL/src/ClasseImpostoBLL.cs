/*
 * Business rules and queries for ClasseImposto records: validation, saving, transactional save and
 * delete with permission checks and log entries, lookups, paged search, cloning with nested
 * operations and UFs, and matching a class against a tax-rule response. Each query creates a
 * ClasseImpostoDAL, sets its where, field, join and param strings, and then calls one DAL method.
 * Parameter names come from SqlFilter.get, and suffixes such as "old", "IN", "FN" or a prefix keep
 * two parameters on the same column apart. The transactional methods share the DbHelper.get
 * transaction: they begin it, commit at the end, and roll back and rethrow on any exception.
 * During bridge sync, saveForBridge moves a local row to the server's Ide before saving, so the
 * save updates that row instead of inserting a duplicate.
 */
using ApiImendes.Responses.Tributos;
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util;
using Util.CustomClasses;
using static Util.Enumerators.Registro;
using Util.Exceptions;
using static DALCore.Databases.SqlRecords.SqlJoin;
using Util.Enumerators;
using Util.Extensions;

namespace BLL
{
    public class ClasseImpostoBLL
    {
        /// <summary>
        /// Runs the checks in order and throws ExceptionFP at the first one that fails. For Codigo,
        /// zero gets the "required" message and a negative value gets the range message.
        /// </summary>
        public static void isValid(ClasseImposto classeImposto)
        {
            if (classeImposto.Ide.isEmpty())
                throw new ExceptionFP("Ide é obrigatório.");

            if (classeImposto.Codigo.isZero())
                throw new ExceptionFP("Código é obrigatório.");

            if (classeImposto.Codigo.isLessThanZero())
                throw new ExceptionFP("Código deve ser entre 1 e 9999.");

            if (classeImposto.Nome.isEmpty())
                throw new ExceptionFP("Nome é obrigatório");
        }

        /// <summary>
        /// Ide goes through genGuidIfEmpty before isValid runs, so validation and the existence
        /// check both see the Ide that will be stored.
        /// </summary>
        public static void save(ClasseImposto classeImposto)
        {
            classeImposto.Ide = classeImposto.Ide.genGuidIfEmpty();
            isValid(classeImposto);
            // During bridge sync DataAlteracao is not touched, so the record keeps the timestamp
            // it arrived with.
            if (!Login.get.IsSyncBridge)
                classeImposto.DataAlteracao = DateTime.Now;
            ClasseImpostoDAL db = new ClasseImpostoDAL();
            // Chooses insert or update only by whether a row with this Ide exists. Codigo is not
            // looked up here.
            if (valNotExists(classeImposto))
                db.insert(classeImposto);
            else
                db.update(classeImposto);

        }

        /// <summary>
        /// Permission check, log entry and save all run inside one transaction. A permission
        /// failure or a failed save rolls back the log row as well. The log text uses Codigo.
        /// </summary>
        public static void saveTransaction(ClasseImposto classeImposto)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                CommonBLL.valPermissao(Tela.ClasseImposto, Tipo.Gravar);
                LogBLL.save(Tipo.Gravar, Tela.ClasseImposto.logGravou(classeImposto.Codigo.ToString()), Tela.ClasseImposto);
                save(classeImposto);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Opens no transaction of its own. upByNewIde must run before save. Example: the server
        /// sends Codigo 5 with Ide S, and the local row with Codigo 5 has Ide L. L is rewritten to
        /// S in this table and its dependents, so save then finds S and updates that row rather
        /// than inserting a second row with Codigo 5.
        /// </summary>
        public static void saveForBridge(ClasseImposto classeImpostoServidor)
        {
            upByNewIde(classeImpostoServidor);
            save(classeImpostoServidor);
        }

        /// <summary>
        /// Acts only during bridge sync, and only when the incoming Ide is not already stored
        /// locally.
        /// </summary>
        private static void upByNewIde(ClasseImposto classeImposto)
        {
            if (!Login.get.IsSyncBridge || valExists(classeImposto))
                return;

            ClasseImposto obj = getByCodigo(classeImposto.Codigo);

            // Equal Ides mean there is nothing to move; the empty check also keeps the empty result of
            // getByCodigo, when no local row has that Codigo, from being rewritten.
            if (obj.Ide.isEmpty() || obj.Ide.Equals(classeImposto.Ide))
                return;

            // The class row's own Ide is rewritten first, then the references in the operation,
            // product and Cst tables. Each update matches on the old Ide.
            updateClasseImpostoIde(obj.Ide, classeImposto.Ide);
            ClasseImpostoOperacaoBLL.updateClasseImpostoIde(obj.Ide, classeImposto.Ide);
            ProdutoBLL.updateClasseImpostoIde(obj.Ide, classeImposto.Ide);
            CstBLL.updateClasseImpostoIde(obj.Ide, classeImposto.Ide);
        }

        /// <summary>
        /// Public counterpart of valExists. save uses it to choose between insert and update.
        /// </summary>
        public static bool valNotExists(ClasseImposto obj)
        {
            ClasseImpostoDAL db = new ClasseImpostoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }

        /// <summary>
        /// Looks up a product by this class Ide. A returned product with a non-empty Codigo blocks
        /// the delete, and the error message names that product.
        /// </summary>
        private static void isValidDelete(Guid ideClasseImposto)
        {
            Produto produto = ProdutoBLL.getByClasseImposto(ideClasseImposto);
            if (produto.Codigo.isNotEmpty())
                throw new ExceptionFP($"A Classe de imposto não pode ser excluida pois está em uso no produto {produto.Codigo}");
        }

        private static bool valExists(ClasseImposto classeImposto)
        {
            ClasseImpostoDAL db = new ClasseImpostoDAL();
            db.where = $"{SqlFilter.equal(() => db.tbl.Ide)}" ?? "";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, classeImposto.Ide),
            };
            return db.exists();
        }

        /// <summary>
        /// Matches Nome by exact equality as a VarChar parameter, not with LIKE. Returns whatever
        /// db.get gives for that filter.
        /// </summary>
        public static ClasseImposto getByName(string name)
        {
            ClasseImpostoDAL db = new ClasseImpostoDAL();
            db.where = $"{SqlFilter.equal(() => db.tbl.Nome)}" ?? "";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, name)
            };
            return db.get();
        }

        /// <summary>
        /// Builds an UPDATE that sets Ide from the new-Ide parameter wherever Ide equals the
        /// old-Ide parameter. The "old" suffix gives the second parameter on the same column a
        /// distinct name.
        /// </summary>
        private static void updateClasseImpostoIde(Guid ideAntigo, Guid ideNovo)
        {
            ClasseImpostoDAL db = new ClasseImpostoDAL();
            db.field = $"{SqlFilter.equalOnlyField(() => db.tbl.Ide)}";
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Ide, "old")})";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier,ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide, "old"), System.Data.SqlDbType.UniqueIdentifier,ideAntigo),
            };
            db.updateField();
        }

        /// <summary>
        /// Bridge-mode block, permission and product-usage checks run before BeginTransaction. The
        /// log entry, the row delete and the delete of its operations then share one transaction.
        /// The log text uses the Ide, not Codigo.
        /// </summary>
        public static void del(Guid ideClasseImposto)
        {
            try
            {
                CommonBLL.verifBlockedByModoBridge();
                CommonBLL.valPermissao(Tela.ClasseImposto, Tipo.Apagar);
                isValidDelete(ideClasseImposto);
                DbHelper.get.BeginTransaction();
                LogBLL.save(Tipo.Apagar, Tela.ClasseImposto.logApagou(ideClasseImposto.ToString()), Tela.ClasseImposto);
                ClasseImpostoDAL db = new ClasseImpostoDAL();
                db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";
                db.param = new List<SqlParameter>() {
                   SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ideClasseImposto)
                };
                db.del();
                // Removing the dependent operation rows inside the same transaction means a
                // failure here also restores the class row.
                ClasseImpostoOperacaoBLL.delByClasse_Imposto(ideClasseImposto);
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Takes the last Codigo among rows whose Status differs from NAO_DEFINIDO and adds one.
        /// Example: if getLast returns 41, the next code is 42. It reads outside any transaction it
        /// opens itself.
        /// </summary>
        public static int nextCodigo()
        {
            ClasseImpostoDAL db = new ClasseImpostoDAL();
            db.field = $"{SqlField.tableAndField(() => db.tbl.Codigo)}" ?? "";
            db.where = $"{SqlFilter.notEqual(() => db.tbl.Status)}" ?? "";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status),System.Data.SqlDbType.Int, Registro.Status.NAO_DEFINIDO.toInt()),
            };
            return db.getLast() + 1;
        }

        /// <summary>
        /// An empty lookup result has Codigo zero, so operations are loaded only for a row that was
        /// actually found. This avoids a child query for an empty Ide.
        /// </summary>
        private static ClasseImposto fillClasseImposto(ClasseImposto classeImposto)
        {
            if (classeImposto.Codigo.isNotZero())
                classeImposto.Operacoes = ClasseImpostoOperacaoBLL.listByClasseImposto(classeImposto.Ide);
            return classeImposto;
        }

        /// <summary>
        /// Loads only the class row by Ide, without Operacoes. get adds them.
        /// </summary>
        public static ClasseImposto getLight(Guid ideClasseImposto)
        {
            ClasseImpostoDAL db = new ClasseImpostoDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide),System.Data.SqlDbType.UniqueIdentifier,ideClasseImposto)
            };
            return db.get();
        }

        public static ClasseImposto get(Guid ideClasseImposto) => fillClasseImposto(getLight(ideClasseImposto));

        public static ClasseImposto getByCodigo(int codigoClasseImposto)
        {
            ClasseImpostoDAL db = new ClasseImpostoDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Codigo)})";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo),System.Data.SqlDbType.Int,codigoClasseImposto)
            };
            return fillClasseImposto(db.get());
        }

        /// <summary>
        /// Has three modes. With "*AB*CD", the text after the first character is uppercased and
        /// split on '*' into ["AB","CD"], which is matched with likeAll against Nome or Codigo.
        /// With "12", Nome or Codigo is matched as a prefix through the parameter "12%". With empty
        /// text, only rows with Codigo other than 0 are listed. A non-empty order_by is used
        /// verbatim.
        /// </summary>
        public static List<ClasseImposto> list(string search_criteria, string order_by, int skip, int take)
        {
            ClasseImpostoDAL db = new ClasseImpostoDAL();
            db.where = string.Empty;
            db.orderby = !string.IsNullOrEmpty(order_by) ? order_by : $"{SqlOrderBy.ascending(() => db.tbl.Codigo)}" ?? "";
            db.param = new List<SqlParameter>();

            if (!string.IsNullOrEmpty(search_criteria))
            {
                // A lone "*" leaves an empty string after Substring(1), so Split yields one empty
                // term.
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    List<string> arr = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += $@" (({SqlFilter.likeAll(() => db.tbl.Nome, arr, true)})
                                OR ({SqlFilter.likeAll(() => db.tbl.Codigo, arr, false)}))";
                }
                else
                {
                    db.where += $@" (({SqlFilter.like(() => db.tbl.Nome)})
                                OR ({SqlFilter.like(() => db.tbl.Codigo)}))";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome),System.Data.SqlDbType.VarChar,search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                }
            }
            else
            {
                // Assigns rather than appends, replacing the empty where. The Codigo-not-zero
                // filter applies only in this mode, not when search text is given.
                db.where = $"({SqlFilter.notEqual(() => db.tbl.Codigo)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, 0));
            }
            db.skip = skip;
            db.take = take;
            return db.listOrderByPagination();
        }

        public static List<ClasseImposto> listAll() => new ClasseImpostoDAL().listAll();

        /// <summary>
        /// Returns the rows whose DataAlteracao falls within the sync range of
        /// BridgeBLL.DateRangeToSync. The "IN" and "FN" suffixes name the start and end parameters
        /// on the same column.
        /// </summary>
        public static List<ClasseImposto> listAllBridge()
        {
            ClasseImpostoDAL db = new ClasseImpostoDAL();
            db.where = $"({SqlFilter.between(() => db.tbl.DataAlteracao, "IN", "FN")})";
            db.param = new List<SqlParameter>()
            {
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, null, "IN"),System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, null, "FN"),System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }

        public static ClasseImposto cloneClasseImpostoTransaction(ClasseImposto clonarEssaClasseImposto)
        {
            try
            {
                // Works on a deep copy, so the caller's object keeps its Ides and links. The new
                // Ide, the next Codigo and the timestamp are set before the transaction begins.
                ClasseImposto classeImpostoClone = DeepCopyByExpressionTrees.deepCloneByExpressionTree(clonarEssaClasseImposto);
                classeImpostoClone.Ide = Guid.NewGuid();
                classeImpostoClone.Codigo = nextCodigo();
                classeImpostoClone.DataAlteracao = DateTime.Now;

                DbHelper.get.BeginTransaction();
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.SetState("Clonando classe de imposto...");
                save(classeImpostoClone);

                // Only the Operacoes and Ufs carried on the passed object are cloned. Nothing is
                // reloaded from the database.
                foreach (var operacao in classeImpostoClone.Operacoes)
                {
                    // The link to the new class is set and then the operation's Ide is replaced
                    // before saving. Its Ufs below rely on that new Ide already being in place.
                    operacao.ClasseImposto__Ide = classeImpostoClone.Ide;
                    operacao.Ide = Guid.NewGuid();
                    operacao.DataAlteracao = DateTime.Now;
                    if (DXSplashScreen.IsActive)
                        DXSplashScreen.SetState($"{"Clonando operação"} {operacao.Operacao.Codigo} ...");
                    ClasseImpostoOperacaoBLL.save(operacao, false);

                    foreach (var uf in operacao.Ufs)
                    {
                        // uf.ClasseImpostoOperacao__Ide takes operacao.Ide after the replacement
                        // on the operation, so each cloned UF points to the cloned operation, not
                        // to the source.
                        uf.Ide = Guid.NewGuid();
                        uf.ClasseImpostoOperacao__Ide = operacao.Ide;
                        uf.DataAlteracao = DateTime.Now;
                        if (DXSplashScreen.IsActive)
                            DXSplashScreen.SetState($"{"Clonando operação"} {operacao.Operacao.Codigo} da UF {uf.Uf}...");
                        ClasseImpostoOperacaoUfBLL.save(uf);
                    }
                }
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.SetState("Finalizando clone da classe de imposto...");
                DbHelper.get.Commit();
                return classeImpostoClone;
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Returns an empty ClasseImposto when there are no ufs or no rules, but null when the
        /// query finds no match. Callers must handle both. The query requires every requested UF
        /// and direction to have a matching operation.
        /// </summary>
        public static ClasseImposto findByImendes(GrupoResponse grupoResponse, Operacao operacaoCompra, Operacao operacaoVenda, List<string> ufs)
        {
            // Each UF and direction gets its own alias and parameter suffix. Example: ufs
            // ["SP","RJ"] with both operations produce vendaSP, compraSP, vendaRJ and compraRJ,
            // each joining its own copy of the operation and UF tables.
            string prefix = string.Empty;
            if (ufs.isEmpty() || !grupoResponse.regra.Any())
                return new ClasseImposto();

            ClasseImpostoDAL db = new ClasseImpostoDAL();
            ClasseImpostoOperacaoDAL dboperacao = new ClasseImpostoOperacaoDAL();
            ClasseImpostoOperacaoUfDAL dbuf = new ClasseImpostoOperacaoUfDAL();
            // Selects only the class columns, so the result rows map to ClasseImposto even with
            // many joins.
            db.select = $" {db.tbl.allFields()}";
            // Base join with the unprefixed operation alias. The per-UF joins below use prefixed
            // aliases, so each condition group can match a different operation row.
            db.join = $" {SqlJoin.join(TIPO_JOIN.INNER, dboperacao.tbl.TABLE_ALIAS, () => db.tbl.Ide, () => dboperacao.tbl.ClasseImposto__Ide, db.tbl.TABLE_ALIAS)}";
            db.where = $" {SqlFilter.notEqual(() => db.tbl.Status)} ";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.NAO_DEFINIDO.toInt()) };
            foreach (string uf in ufs)
            {
                RegraResponse regraResponse = grupoResponse.regra.Where(i => i.uf.Equals(uf)).FirstOrDefault();
                if (operacaoVenda.Codigo.isNotZero())
                {
                    prefix = "venda" + uf;
                    // Inner joins require the class to have an operation row and at least one UF
                    // row under it for this UF and direction. Otherwise the class drops out.
                    db.join += $" {SqlJoin.join(TIPO_JOIN.INNER, dboperacao.tbl.TABLE_ALIAS, () => db.tbl.Ide, () => dboperacao.tbl.ClasseImposto__Ide, "", null, prefix)}";
                    db.join += $" {SqlJoin.join(TIPO_JOIN.INNER, dbuf.tbl.TABLE_ALIAS, () => dboperacao.tbl.Ide, () => dbuf.tbl.ClasseImpostoOperacao__Ide, "", prefix, prefix)}";
                    // A UF row with no Uf set satisfies the condition for any UF, as does one
                    // equal to the current UF.
                    db.where += $" AND ({SqlFilter.isNull(() => dbuf.tbl.Uf, prefix)} OR {SqlFilter.equal(() => dbuf.tbl.Uf, prefix)})";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dbuf.tbl.Uf, prefix), System.Data.SqlDbType.VarChar, uf));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.Operacao__Codigo, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.Operacao__Codigo, prefix), System.Data.SqlDbType.Int, operacaoVenda.Codigo));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IpiCst, prefix)}";
                    // The sale side uses the exit CST values (cstSai) for IPI and PIS/COFINS and
                    // cfopVenda for the CFOP. The purchase block uses cstEnt and cfopCompra.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IpiCst, prefix), System.Data.SqlDbType.VarChar, grupoResponse.ipi.cstSai));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.PisCofinsTipo, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.PisCofinsTipo, prefix), System.Data.SqlDbType.VarChar, grupoResponse.piscofins.cstSai));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.Cfop__Codigo, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.Cfop__Codigo, prefix), System.Data.SqlDbType.Int, regraResponse.cfopVenda));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IpiPerc, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IpiPerc, prefix), System.Data.SqlDbType.Decimal, grupoResponse.ipi.aliqIPI));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.CodEnq, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.CodEnq, prefix), System.Data.SqlDbType.Int, grupoResponse.ipi.codenq));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.PisPerc, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.PisPerc, prefix), System.Data.SqlDbType.Decimal, grupoResponse.piscofins.aliqPIS));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.CofinsPerc, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.CofinsPerc, prefix), System.Data.SqlDbType.Decimal, grupoResponse.piscofins.aliqCOFINS));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IcmsPerc, prefix)}";
                    // The sale ICMS rate comes from getIcmsPdvMenosFcp, cast to decimal. The
                    // purchase block uses getAliqIcmsMenosFcp instead. The remaining rate
                    // conditions are the same in both blocks.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IcmsPerc, prefix), System.Data.SqlDbType.Decimal, ((decimal)regraResponse.getIcmsPdvMenosFcp())));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IcmsPercRedBc, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IcmsPercRedBc, prefix), System.Data.SqlDbType.Decimal, regraResponse.reducaobcicms));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IcmsPercSt, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IcmsPercSt, prefix), System.Data.SqlDbType.Decimal, regraResponse.aliqicmsst));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IcmsPercRedBcSt, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IcmsPercRedBcSt, prefix), System.Data.SqlDbType.Decimal, regraResponse.reducaobcicmsst));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.FcpPerc, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.FcpPerc, prefix), System.Data.SqlDbType.Decimal, regraResponse.fcp));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IcmsPercDiferido, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IcmsPercDiferido, prefix), System.Data.SqlDbType.Decimal, regraResponse.pDifer));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IcmsPercDeson, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IcmsPercDeson, prefix), System.Data.SqlDbType.Decimal, regraResponse.icmsdeson));
                    // Both the CST and the CSOSN are compared to the same IcmsCst column, with CST
                    // taking priority. When both are empty, no ICMS code condition is added.
                    if (regraResponse.getCst().isNotEmpty())
                    {
                        db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IcmsCst, prefix)}";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IcmsCst, prefix), System.Data.SqlDbType.VarChar, regraResponse.getCst()));
                    }
                    else if (regraResponse.getCsosn().isNotEmpty())
                    {
                        db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IcmsCst, prefix)}";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IcmsCst, prefix), System.Data.SqlDbType.VarChar, regraResponse.getCsosn()));
                    }
                }
                // Mirrors the sale block with the purchase operation and entry values. It runs
                // independently, so with both operations set each UF adds two condition groups.
                if (operacaoCompra.Codigo.isNotZero())
                {
                    prefix = "compra" + uf;
                    db.join += $" {SqlJoin.join(TIPO_JOIN.INNER, dboperacao.tbl.TABLE_ALIAS, () => db.tbl.Ide, () => dboperacao.tbl.ClasseImposto__Ide, "", null, prefix)}";
                    db.join += $" {SqlJoin.join(TIPO_JOIN.INNER, dbuf.tbl.TABLE_ALIAS, () => dboperacao.tbl.Ide, () => dbuf.tbl.ClasseImpostoOperacao__Ide, "", prefix, prefix)}";
                    // Split over two appends, it builds the same null-or-equal UF condition as the
                    // sale block.
                    db.where += $" AND ({SqlFilter.isNull(() => dbuf.tbl.Uf, prefix)} OR ";
                    db.where += $"{SqlFilter.equal(() => dbuf.tbl.Uf, prefix)})";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dbuf.tbl.Uf, prefix), System.Data.SqlDbType.VarChar, uf));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.Operacao__Codigo, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.Operacao__Codigo, prefix), System.Data.SqlDbType.Int, operacaoCompra.Codigo));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IpiCst, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IpiCst, prefix), System.Data.SqlDbType.VarChar, grupoResponse.ipi.cstEnt));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.PisCofinsTipo, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.PisCofinsTipo, prefix), System.Data.SqlDbType.VarChar, grupoResponse.piscofins.cstEnt));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.Cfop__Codigo, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.Cfop__Codigo, prefix), System.Data.SqlDbType.Int, regraResponse.cfopCompra));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IpiPerc, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IpiPerc, prefix), System.Data.SqlDbType.Decimal, grupoResponse.ipi.aliqIPI));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.CodEnq, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.CodEnq, prefix), System.Data.SqlDbType.Int, grupoResponse.ipi.codenq));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.PisPerc, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.PisPerc, prefix), System.Data.SqlDbType.Decimal, grupoResponse.piscofins.aliqPIS));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.CofinsPerc, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.CofinsPerc, prefix), System.Data.SqlDbType.Decimal, grupoResponse.piscofins.aliqCOFINS));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IcmsPerc, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IcmsPerc, prefix), System.Data.SqlDbType.Decimal, ((decimal)regraResponse.getAliqIcmsMenosFcp())));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IcmsPercRedBc, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IcmsPercRedBc, prefix), System.Data.SqlDbType.Decimal, regraResponse.reducaobcicms));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IcmsPercSt, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IcmsPercSt, prefix), System.Data.SqlDbType.Decimal, regraResponse.aliqicmsst));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IcmsPercRedBcSt, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IcmsPercRedBcSt, prefix), System.Data.SqlDbType.Decimal, regraResponse.reducaobcicmsst));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.FcpPerc, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.FcpPerc, prefix), System.Data.SqlDbType.Decimal, regraResponse.fcp));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IcmsPercDiferido, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IcmsPercDiferido, prefix), System.Data.SqlDbType.Decimal, regraResponse.pDifer));
                    db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IcmsPercDeson, prefix)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IcmsPercDeson, prefix), System.Data.SqlDbType.Decimal, regraResponse.icmsdeson));
                    if (regraResponse.getCst().isNotEmpty())
                    {
                        db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IcmsCst, prefix)}";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IcmsCst, prefix), System.Data.SqlDbType.VarChar, regraResponse.getCst()));
                    }
                    else if (regraResponse.getCsosn().isNotEmpty())
                    {
                        db.where += $" AND {SqlFilter.equal(() => dboperacao.tbl.IcmsCst, prefix)}";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => dboperacao.tbl.IcmsCst, prefix), System.Data.SqlDbType.VarChar, regraResponse.getCsosn()));
                    }
                }
            }
            // The joins can return the same class more than once. Only the first row is returned.
            return db.listJoin().FirstOrDefault();
        }
    }
}
