/*
 * Validates, saves and queries ClasseImpostoOperacaoUf rows through ClasseImpostoOperacaoUfDAL.
 * Each method builds a fresh DAL instance, writes its where or order text with SqlFilter helpers
 * and binds matching SqlParameters before running one query. save fills in a missing Ide,
 * validates, stamps DataAlteracao outside bridge sync, then inserts or updates depending on
 * whether that Ide is already stored. saveForBridge first moves an existing row with the same
 * ClasseImpostoOperacao__Ide and Uf onto the incoming Ide, so the save that follows updates that
 * row instead of adding a second one.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Enumerators;
using Util.Extensions;
using Entity;
using DAL;
using DAL.DataRecords;
using Util.Exceptions;
using System.Data.SqlClient;
using Util;

namespace BLL
{
    public class ClasseImpostoOperacaoUfBLL
    {
        #region validates
        /// <summary>
        /// Throws ExceptionFP at the first failing check: parent link first, then Uf, then Ide.
        /// save fills the Ide before calling, so the Ide check only fires for direct callers.
        /// </summary>
        public static void isValid(Entity.ClasseImpostoOperacaoUf o)
        {
            if (o.ClasseImpostoOperacao__Ide.isEmpty()) throw new ExceptionFP("Erro ao interligar a UF a uma operação de classe de imposto.");
            if (string.IsNullOrEmpty(o.Uf)) throw new ExceptionFP("Erro ao selecionar UF");
            if (o.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
        }
        #endregion

        #region saves
        public static void saveForBridge(Entity.ClasseImpostoOperacaoUf classeImpostoOperacaoUf)
        {
            // The re-keying must run first: save's valNotExists then finds the row under the new
            // Ide and takes the update path.
            upByNewIde(classeImpostoOperacaoUf);
            save(classeImpostoOperacaoUf);
        }

        public static void save(Entity.ClasseImpostoOperacaoUf classeImpostoOperacaoUf)
        {
            // Done before isValid, which would otherwise reject an empty Ide.
            classeImpostoOperacaoUf.Ide = classeImpostoOperacaoUf.Ide.genGuidIfEmpty();
            isValid(classeImpostoOperacaoUf);
            // During bridge sync the received DataAlteracao is kept. Otherwise it becomes local
            // now, the column that listAllBridge filters on.
            if (!Login.get.IsSyncBridge) classeImpostoOperacaoUf.DataAlteracao = DateTime.Now;

            ClasseImpostoOperacaoUfDAL dao = new ClasseImpostoOperacaoUfDAL();
            if (valNotExists(classeImpostoOperacaoUf.Ide))
                dao.insert(classeImpostoOperacaoUf);
            else
                dao.update(classeImpostoOperacaoUf);
        }

        /// <summary>
        /// True when no row carries this Ide; save uses it to choose between insert and update.
        /// </summary>
        public static bool valNotExists(Guid ideClasseImpostoOperacaoUf)
        {
            ClasseImpostoOperacaoUfDAL db = new ClasseImpostoOperacaoUfDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            return db.setParam(new List<SqlParameter> {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ideClasseImpostoOperacaoUf)
                   }).notExists();
        }

        private static void upByNewIde(Entity.ClasseImpostoOperacaoUf classeImpostoOperacaoUf)
        {
            // Acts only during bridge sync and only when the incoming Ide is not stored yet. If it
            // is stored, save simply updates it.
            if (!Login.get.IsSyncBridge || valExists(classeImpostoOperacaoUf)) return;

            ClasseImpostoOperacaoUf cioOld = getByClasseImpostoOperacaoIdeAndUf(classeImpostoOperacaoUf.ClasseImpostoOperacao__Ide, classeImpostoOperacaoUf.Uf);
            // If the lookup found no row (empty Ide), or the row already carries the incoming
            // Ide, nothing is rewritten.
            if (cioOld.Ide.isEmpty() || cioOld.Ide.Equals(classeImpostoOperacaoUf.Ide)) return;

            // Example: the local row for parent P and Uf X has Ide A, and the incoming entity has
            // Ide B for the same pair. The row's Ide becomes B, and save then updates it.
            updateClasseImpostoOperacaoUfIde(cioOld.Ide, classeImpostoOperacaoUf.Ide);
        }

        private static void updateClasseImpostoOperacaoUfIde(Guid ideAntigo, Guid ideNovo)
        {
            ClasseImpostoOperacaoUfDAL db = new ClasseImpostoOperacaoUfDAL();
            // field assigns the Ide column from the new-value parameter. where matches the old
            // value through a parameter name suffixed "old", so two values for the same column can
            // be bound at once.
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Ide) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide, "old") + ")";
            db.setParam(new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo)
            }).updateField();
        }

        /// <summary>
        /// The entity-based opposite of valNotExists, matching on Ide alone.
        /// </summary>
        public static bool valExists(Entity.ClasseImpostoOperacaoUf classeImpostoOperacaoUf)
        {
            ClasseImpostoOperacaoUfDAL db = new ClasseImpostoOperacaoUfDAL();
            db.where = SqlFilter.equal(() => db.tbl.Ide) ?? "";
            return db.setParam(new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, classeImpostoOperacaoUf.Ide)
            }).exists();
        }
        #endregion

        #region regras                
        /// <summary>
        /// Returns true when no other operation row of the same ClasseImposto__Ide and
        /// Operacao__Codigo already holds this Uf. The join reaches the parent operation's columns
        /// through ClasseImpostoOperacaoDR, and rows belonging to obj itself are excluded by the
        /// first condition.
        /// </summary>
        public static bool val(Entity.ClasseImpostoOperacao obj, string uf)
        {
            ClasseImpostoOperacaoUfDAL db = new ClasseImpostoOperacaoUfDAL();
            ClasseImpostoOperacaoDR cioDR = new ClasseImpostoOperacaoDR();
            db.select = db.tbl.selectForJoinDefault() ?? "";
            db.join = db.tbl.joinDefault() ?? "";
            db.where = @"(" + SqlFilter.notEqual(() => db.tbl.ClasseImpostoOperacao__Ide) + @") AND 
                          (" + SqlFilter.equal(() => db.tbl.Uf) + @") AND 
                          (" + SqlFilter.notEqual(()=> db.tbl.Status) + @") AND 
                          (" + SqlFilter.equal(()=> cioDR.Operacao__Codigo) + @") AND 
                          (" + SqlFilter.equal(()=> cioDR.ClasseImposto__Ide) + ")";
            return ((ClasseImpostoOperacaoUfDAL)db.setParam(new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ClasseImpostoOperacao__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Uf), System.Data.SqlDbType.VarChar, uf),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Todos.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=> cioDR.Operacao__Codigo), System.Data.SqlDbType.Int, obj.Operacao__Codigo),
                SqlDbParameter.create(SqlFilter.get(()=> cioDR.ClasseImposto__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.ClasseImposto__Ide)
            })).notExistsJoin();
        }
        #endregion

        #region gets
        /// <summary>
        /// Returns all Uf rows of one parent operation, sorted by Uf.
        /// </summary>
        public static List<ClasseImpostoOperacaoUf> listAll(Guid pk)
        {
            ClasseImpostoOperacaoUfDAL db = new ClasseImpostoOperacaoUfDAL();
            db.where = "(" + SqlFilter.equal(()=> db.tbl.ClasseImpostoOperacao__Ide) + ")";
            db.orderby = SqlOrderBy.ascending(()=> db.tbl.Uf) ?? "";
            return db.setParam(new List<SqlParameter> {
                        SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ClasseImpostoOperacao__Ide), System.Data.SqlDbType.UniqueIdentifier, pk)
                      }).listOrderBy();
        }

        public static List<ClasseImpostoOperacaoUf> listAll(List<ClasseImpostoOperacao> lcio)
        {            
            ClasseImpostoOperacaoUfDAL db = new ClasseImpostoOperacaoUfDAL();
            // The Ides are written as strings into an IN list, not bound, which is why the
            // parameter list below is set empty.
            db.where = "(" + SqlFilter.inForString(() => db.tbl.ClasseImpostoOperacao__Ide, lcio.Select(i => i.Ide.ToString()).ToList()) + ")";
            db.orderby = SqlOrderBy.ascending(() => db.tbl.ClasseImpostoOperacao__Ide) ?? "";
            db.param = new List<SqlParameter>();
            return db.list();
        }

        /// <summary>
        /// Returns the row for one parent and Uf pair. upByNewIde relies on an empty Ide here to
        /// mean that no row matched.
        /// </summary>
        public static ClasseImpostoOperacaoUf getByClasseImpostoOperacaoIdeAndUf(Guid ideClasseImpostoOperacao, string uf)
        {
            ClasseImpostoOperacaoUfDAL db = new ClasseImpostoOperacaoUfDAL();
            db.where = SqlFilter.equal(()=> db.tbl.ClasseImpostoOperacao__Ide) + @" AND
                          " + SqlFilter.equal(()=> db.tbl.Uf);
            return db.setParam(new List<SqlParameter> {
                      SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ClasseImpostoOperacao__Ide), System.Data.SqlDbType.UniqueIdentifier, ideClasseImpostoOperacao),
                      SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Uf), System.Data.SqlDbType.VarChar, uf)
                   }).get();
        }

        public static List<ClasseImpostoOperacaoUf> listAllBridge()
        {
            ClasseImpostoOperacaoUfDAL db = new ClasseImpostoOperacaoUfDAL();
            // Selects rows changed inside BridgeBLL.DateRangeToSync. The start and end are bound
            // with the "IN" and "FN" suffixes used by the between filter.
            db.where = "(" + SqlFilter.between(()=> db.tbl.DataAlteracao) + ")";
            return db.setParam(new List<SqlParameter> {
                        SqlDbParameter.create(SqlFilter.get(()=> db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                        SqlDbParameter.create(SqlFilter.get(()=> db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
                    }).list();
        }
        #endregion
    }
}
