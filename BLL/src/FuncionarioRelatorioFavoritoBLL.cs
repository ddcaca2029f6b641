/*
 * Validates, saves, marks as deleted and queries FuncionarioRelatorioFavorito rows. Each method
 * builds a fresh FuncionarioRelatorioFavoritoDAL, sets its where text from SqlFilter and a
 * SqlParameter list whose names must match that text, and then asks the DAL to get, list, count or
 * test existence. Most lookups skip rows whose Status equals Registro.Status.ALL, which is the
 * value del writes. save reuses or creates an Ide, validates, stamps DataAlteracao, then inserts
 * or updates. The bridge queries select by DataAlteracao within BridgeBLL.DateRangeToSync,
 * whatever the Status.
 */
namespace BLL
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using DAL;
    using DALCore.Databases.SqlRecords;
    using Entity;
    using Util.Enumerators;
    using Util.Exceptions;
    using Util.Extensions;

    public class FuncionarioRelatorioFavoritoBLL
    {
        /// <summary>
        /// Throws ExceptionFP when Funcionario__Ide is empty, or when neither report key is usable:
        /// a RelatorioId of zero or less passes only if CustomReport__Ide is set. For example,
        /// RelatorioId 0 with an empty CustomReport__Ide throws the second message, while
        /// RelatorioId 5 passes on its own.
        /// </summary>
        public static void isValid(FuncionarioRelatorioFavorito obj)
        {
            if (obj.Funcionario__Ide.isEmpty())
                throw new ExceptionFP("Funcionário é obrigatório.");

            if (obj.RelatorioId.isLessThanEqualToZero() && obj.CustomReport__Ide.isEmpty())
                throw new ExceptionFP("Não foi possível identificar o relatório.");
        }

        /// <summary>
        /// Returns true when no row has obj.Ide, with no Status filter, so a row already marked
        /// with Status ALL still counts as existing and save updates it instead of inserting it
        /// again.
        /// </summary>
        public static bool valNotExists(FuncionarioRelatorioFavorito obj)
        {
            var db = new FuncionarioRelatorioFavoritoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
            };
            return db.notExists();
        }

        /// <summary>
        /// Requires Funcionario__Ide, RelatorioId and CustomReport__Ide to all equal the stored
        /// values at once, ignoring rows at Status ALL; a row that differs in either report key
        /// does not match.
        /// </summary>
        public static bool valExistsByRelatorioId(FuncionarioRelatorioFavorito obj)
        {
            var db = new FuncionarioRelatorioFavoritoDAL();
            db.where = SqlFilter.equal(() => db.tbl.Funcionario__Ide) + @" AND
                          " + SqlFilter.equal(() => db.tbl.RelatorioId) + @" AND
                          " + SqlFilter.equal(() => db.tbl.CustomReport__Ide) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Funcionario__Ide), SqlDbType.UniqueIdentifier, obj.Funcionario__Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.RelatorioId), SqlDbType.Int, obj.RelatorioId),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CustomReport__Ide), SqlDbType.UniqueIdentifier, obj.CustomReport__Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.ALL.toInt()),
            };
            return db.exists();
        }

        public static void save(FuncionarioRelatorioFavorito obj)
        {
            // With no Ide given, an active row with the same three keys lends its Ide, so saving
            // the same favorite twice updates one row instead of adding a second; get(obj) uses
            // the same three-column filter, so it finds the row that valExistsByRelatorioId
            // reported.
            if (obj.Ide.isEmpty() && valExistsByRelatorioId(obj))
                obj.Ide = get(obj).Ide;

            // The new Guid is assigned before validation and before the existence check, so a
            // fresh object reaches valNotExists with a key that matches no row and is inserted.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            isValid(obj);
            
            // Sync bridge saves keep the DataAlteracao carried by the object; other saves stamp
            // local time, which makes the row eligible for listAllBridge and countByBridge when
            // that time falls in the sync range.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            var db = new FuncionarioRelatorioFavoritoDAL();
            // Chooses insert or update by Ide alone, so the Status of a stored row does not affect
            // the choice.
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// Reads the active row and saves it with Status ALL, so the row stays in the table but
        /// vanishes from every Status-filtered lookup; outside the bridge it also gets a new
        /// DataAlteracao through save.
        /// </summary>
        public static void del(Guid pk)
        {
            var entity = get(pk);
            entity.Status = Registro.Status.ALL.toInt();
            save(entity);
        }

        /// <summary>
        /// Unlike del, this calls the DAL directly with no filter, no Status change and no
        /// DataAlteracao stamp.
        /// </summary>
        public static void delAll() => new FuncionarioRelatorioFavoritoDAL().delAll();

        public static FuncionarioRelatorioFavorito get(Guid pk)
        {
            var db = new FuncionarioRelatorioFavoritoDAL();
            db.where = SqlFilter.equal(() => db.tbl.Ide) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.ALL.toInt()),
            };
            return db.get();
        }

        /// <summary>
        /// Here pk is matched against Funcionario__Ide, not the row Ide, and CustomReport__Ide is
        /// not filtered, so any active row with that RelatorioId for that Funcionario__Ide matches.
        /// </summary>
        public static FuncionarioRelatorioFavorito get(Guid pk, int codigo)
        {
            var db = new FuncionarioRelatorioFavoritoDAL();
            db.where = SqlFilter.equal(() => db.tbl.Funcionario__Ide) + @" AND 
                          " + SqlFilter.equal(() => db.tbl.RelatorioId) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Funcionario__Ide), SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.RelatorioId), SqlDbType.Int, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.ALL.toInt()),
            };
            return db.get();
        }
        
        /// <summary>
        /// Matches Funcionario__Ide and CustomReport__Ide only; RelatorioId is not filtered.
        /// </summary>
        public static FuncionarioRelatorioFavorito get(Guid pk, Guid customReport__Ide)
        {
            var db = new FuncionarioRelatorioFavoritoDAL();
            db.where = SqlFilter.equal(() => db.tbl.Funcionario__Ide) + @" AND 
                          " + SqlFilter.equal(() => db.tbl.CustomReport__Ide) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Funcionario__Ide), SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CustomReport__Ide), SqlDbType.UniqueIdentifier, customReport__Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.ALL.toInt()),
            };
            return db.get();
        }

        /// <summary>
        /// Same three-column active filter as valExistsByRelatorioId, which save relies on to fetch
        /// the Ide of the matching row.
        /// </summary>
        public static FuncionarioRelatorioFavorito get(FuncionarioRelatorioFavorito funcionarioRelatorioFavorito)
        {
            var db = new FuncionarioRelatorioFavoritoDAL();
            db.where = SqlFilter.equal(() => db.tbl.Funcionario__Ide) + @" AND 
                          " + SqlFilter.equal(() => db.tbl.CustomReport__Ide) + @" AND 
                          " + SqlFilter.equal(() => db.tbl.RelatorioId) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Funcionario__Ide), SqlDbType.UniqueIdentifier, funcionarioRelatorioFavorito.Funcionario__Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CustomReport__Ide), SqlDbType.UniqueIdentifier, funcionarioRelatorioFavorito.CustomReport__Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.RelatorioId), SqlDbType.Int, funcionarioRelatorioFavorito.RelatorioId),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.ALL.toInt()),
            };
            return db.get();
        }

        /// <summary>
        /// Returns the active rows of one Funcionario__Ide sorted by RelatorioId ascending;
        /// listOrderBy is the DAL call that applies db.orderby.
        /// </summary>
        public static List<FuncionarioRelatorioFavorito> list(Guid ideFuncionario)
        {
            var db = new FuncionarioRelatorioFavoritoDAL();
            db.where = SqlFilter.equal(() => db.tbl.Funcionario__Ide) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Status);

            db.orderby = SqlOrderBy.ascending(() => db.tbl.RelatorioId);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Funcionario__Ide), SqlDbType.UniqueIdentifier, ideFuncionario),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.ALL.toInt()),
            };
            return db.listOrderBy();
        }

        public static List<FuncionarioRelatorioFavorito> listAllBridge()
        {
            var db = new FuncionarioRelatorioFavoritoDAL();
            // The "IN" and "FN" suffixes name the lower and upper bound parameters of the
            // DataAlteracao range, and the parameter list below must use the same suffixes so the
            // names line up.
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };

            return db.list();
        }

        public static int countByBridge()
        {
            var db = new FuncionarioRelatorioFavoritoDAL();
            // Same range filter as listAllBridge, so for an unchanged DateRangeToSync the count
            // equals the number of rows that list returns.
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.count();
        }

        /// <summary>
        /// Returns true if any row not at Status ALL references this CustomReport__Ide, across
        /// every Funcionario__Ide.
        /// </summary>
        public static bool hasAnyByCustomReport__Ide(Guid customReport__Ide)
        {
            var db = new FuncionarioRelatorioFavoritoDAL();

            db.where = SqlFilter.equal(() => db.tbl.CustomReport__Ide) + @"
                      AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CustomReport__Ide), SqlDbType.UniqueIdentifier, customReport__Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.ALL.toInt()),
            };
            return db.exists();
        }
    }
}
