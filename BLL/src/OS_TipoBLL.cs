/*
 * Manages OS type records with the same flow as situations: save assigns an id, stamps the change
 * date outside bridge sync, checks the name and then inserts or updates. saveTransaction and del
 * run inside a DbHelper transaction that is rolled back, with the exception rethrown, on failure.
 * Deletion is refused while OS movements use the type, and is physical without the bridge or a
 * Status -1 soft delete with it. get and list hide Status -1 rows; listAllBridge returns rows
 * changed within the sync date range.
 */
using DAL.Repositorys;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;

namespace BLL {
	public class OS_TipoBLL {

		/// <summary>
		/// Only an id and a non-empty name are required; types have no colour rules.
		/// </summary>
		private static void isValid(OS_Tipo o) {
			if (o.Ide.Equals(Guid.Empty)) throw new Util.Exceptions.ExceptionFP("Não foi gerado identificador para o tipo de OS.");
			if (string.IsNullOrEmpty(o.Nome)) throw new Util.Exceptions.ExceptionFP("Nome é obrigatório.");
		}

		private static void isValidDelete(Guid ide) {
			if (Movimento_OSBLL.hasAnyByTipo(ide)) throw new Util.Exceptions.ExceptionFP("Não é possível apagar o tipo de OS pois existe(m) OS(s) relacionada(as)"); 
		}

		/// <summary>
		/// Upsert probe: true when no row, active or soft-deleted, has this Ide, so save inserts;
		/// otherwise save updates.
		/// </summary>
		public static bool valNotExists(OS_Tipo obj) {
			DAL.OS_TipoDAL db = new DAL.OS_TipoDAL();
			db = new DAL.OS_TipoDAL() { @where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")" };
			db.param = new List<SqlParameter>() { 
				SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
			};
			return db.notExists();
		}

		public static void save(OS_Tipo o) {
			try {
				if (o.Ide.Equals(Guid.Empty))
					o.Ide = Guid.NewGuid();
				// Outside a bridge sync the change date is refreshed on every save, which is what
				// places the row in a later listAllBridge range.
				if (!Login.get.IsSyncBridge)
					o.Data_Alteracao = DateTime.Now;
				isValid(o);
				DAL.OS_TipoDAL db = new DAL.OS_TipoDAL(); 
				if (valNotExists(o))
					db.insert(o);
				else
					db.update(o);
			} catch (Exception) {
				throw;
			}
		}
		
		public static void saveTransaction(OS_Tipo o) {
			try {
				CommonBLL.valPermissao(Tela.Tipo_OS, Tipo.Gravar);
				DbHelper.get.BeginTransaction();
				save(o);
				LogBLL.save(Tipo.Gravar, Tela.Tipo_OS.logGravou(o.Ide.ToString()), Tela.Tipo_OS, o.Ide);
				DbHelper.get.Commit();
			} catch (Exception) {
				DbHelper.get.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Returns db.get()'s result as it is when no active row matches, without the empty-object
		/// fallback used for situations.
		/// </summary>
		public static OS_Tipo get(Guid ide) {
			DAL.OS_TipoDAL db = new DAL.OS_TipoDAL();
			db = new DAL.OS_TipoDAL() {
				@where = "(" + SqlFilter.equal(() => db.tbl.Ide) + " AND " + SqlFilter.notEqual(() => db.tbl.Status) + ")"
			};
			db.param = new List<SqlParameter>() { 
				SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
				SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, -1)
			};
			return db.get();
		}

		/// <summary>
		/// A "*" prefix switches to a contains search on the rest of the criteria; results are
		/// ordered by Nome only.
		/// </summary>
		public static IQueryable<OS_Tipo> list(string criteria) {
			Os_TipoRepository mDB = new Os_TipoRepository();
			Expression<Func<OS_Tipo, bool>> whereID = null;
			Expression<Func<OS_Tipo, bool>> whereCriteria = null;

			whereID = i => !i.Ide.Equals(Guid.Empty) && !i.Status.Equals(-1);
			if (!string.IsNullOrEmpty(criteria)) {
				if (criteria.Substring(0, 1).Equals("*"))
					whereCriteria = i => i.Nome.Contains(criteria.Substring(1));
				else
					whereCriteria = i => i.Nome.StartsWith(criteria);
				whereID = whereID.And(whereCriteria);
			}

			return mDB.Get(whereID).OrderBy(i => i.Nome);
		}

		public static void del(Guid pk) {
			try {
				CommonBLL.valPermissao(Tela.Tipo_OS, Tipo.Apagar);
				isValidDelete(pk);
				DbHelper.get.BeginTransaction();
				// With the bridge on, the type is kept and marked Status -1 so the change can be
				// synced, and only that path logs the deletion.
				if (!Login.get.BridgeOn) {
					DAL.OS_TipoDAL db = new DAL.OS_TipoDAL();
					db = new DAL.OS_TipoDAL() { @where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")" };
					db.param = new List<SqlParameter>() { 
						SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk), 						
					};
					db.del();
				} else {
					OS_Tipo os = get(pk);
					os.Status = -1;
					save(os);

					LogBLL.save(Tipo.Apagar, Tela.Tipo_OS.logApagou(pk.ToString()), Tela.Tipo_OS, pk);
				}
				DbHelper.get.Commit();
			} catch (Exception) {
				DbHelper.get.Rollback();
				throw;
			}
		}

		public static void delAll() {
			new DAL.OS_TipoDAL().delAll();
		}

		/// <summary>
		/// Rows are chosen by Data_Alteracao between the sync range's start and end, bound as the
		/// "IN" and "FN" parameters.
		/// </summary>
		public static List<OS_Tipo> listAllBridge() {
			DAL.OS_TipoDAL db = new DAL.OS_TipoDAL();
			db = new DAL.OS_TipoDAL() {
				@where = "(" + SqlFilter.between(() => db.tbl.Data_Alteracao, "IN", "FN") + ")"
			};
			db.param = new List<SqlParameter>() {
				SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
				SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
			};
			return db.list();
		}
	}
}
