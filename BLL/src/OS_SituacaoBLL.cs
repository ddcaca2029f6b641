/*
 * Manages OS situation records: validation, permission-checked transactional saves with logging,
 * filtered listing, deletion and extraction of changed rows for bridge sync. save is the shared
 * upsert path: it assigns an id, stamps the change date, validates, then inserts or updates
 * depending on valNotExists. saveTransaction and del wrap their work in the DbHelper transaction
 * and roll back and rethrow on any exception. Deletion is physical when the bridge is off and a
 * Status -1 soft delete when it is on; get and list hide Status -1 rows, while listAllBridge does
 * not.
 */
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Linq.Expressions;
using Util.Exceptions;

namespace BLL {
	public class OS_SituacaoBLL {

		public const string EXCEPTION_OS_SITUACAO_IDE = "Não foi gerado identificador para a situação de OS.";
		public const string EXCEPTION_OS_SITUACAO_UTILIZADA = "Não é possível apagar a situação de OS pois existe(m) OS(s) relacionada(as)";
		public const string EXCEPTION_OS_SITUACAO_UTILIZADA_CONFIG = "Não é possível apagar a situação de OS pois existe(m) configuração(ões) relacionada(as)";
		public const string EXCEPTION_OS_SITUACAO_NOME = "Nome é obrigatório.";
		public const string EXCEPTION_OS_SITUACAO_COR = "Cor é obrigatória.";
		public const string EXCEPTION_OS_SITUACAO_COR_TRANSPARENTE = "Cor não pode conter transparência.";
		public const string EXCEPTION_OS_SITUACAO_COR_BRANCA = "Cor não pode ser branca.";

		/// <summary>
		/// Cor is checked with characters 1–2 as the alpha pair: "#FF3366CC" passes, "#803366CC" is
		/// rejected as transparent, and "#FFFFFFFF" is rejected as white before the alpha check
		/// runs. Checks run in order, so the first failing rule's message is the one thrown.
		/// </summary>
		private static void isValid(OS_Situacao o) {
			if (o.Ide.Equals(Guid.Empty))   
				throw new ExceptionFP(EXCEPTION_OS_SITUACAO_IDE);
			if (string.IsNullOrEmpty(o.Nome)) 
				throw new ExceptionFP(EXCEPTION_OS_SITUACAO_NOME);
			if (string.IsNullOrEmpty(o.Cor))
				throw new ExceptionFP(EXCEPTION_OS_SITUACAO_COR);
			if (o.Cor.Equals("#FFFFFFFF"))
				throw new ExceptionFP(EXCEPTION_OS_SITUACAO_COR_BRANCA);
			if (!o.Cor.Substring(1, 2).Equals("FF"))
				throw new ExceptionFP(EXCEPTION_OS_SITUACAO_COR_TRANSPARENTE);
		}

		/// <summary>
		/// Refuses deletion while any OS movement uses this situation or any Saida_Config screen
		/// configuration stores its id as a value; del runs this before opening its transaction.
		/// </summary>
		private static void isValidDelete(Guid ide) {
			if (Movimento_OSBLL.hasAnyBySituacao(ide)) 
				throw new ExceptionFP(EXCEPTION_OS_SITUACAO_UTILIZADA);
			if (ConfiguracaoBLL.listByTelaAndValor(new Saida_Config().TELA, ide.ToString()).Any())
				throw new ExceptionFP(EXCEPTION_OS_SITUACAO_UTILIZADA_CONFIG);
		}

		/// <summary>
		/// The first DAL instance exists so the lambdas can read db.tbl column metadata from an
		/// assigned variable; the second carries the Ide filter and its parameter. There is no
		/// Status filter, so a soft-deleted row counts as existing and is updated rather than
		/// reinserted.
		/// </summary>
		public static bool valNotExists(OS_Situacao obj) {
			OS_SituacaoDAL db = new OS_SituacaoDAL();
			db = new OS_SituacaoDAL() { @where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")" };
			db.param = new List<SqlParameter>() { 
				SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
			};
			return db.notExists();
		}

		public static void save(OS_Situacao o) {
			try {
				if (o.Ide.Equals(Guid.Empty))
					o.Ide = Guid.NewGuid();
				// During a bridge sync the incoming Data_Alteracao is kept, so synced rows retain
				// their source timestamps.
				if (!Login.get.IsSyncBridge)
					o.Data_Alteracao = DateTime.Now;

				isValid(o);
				OS_SituacaoDAL db = new OS_SituacaoDAL(); 
				if (valNotExists(o)) 
					db.insert(o);
				else
					db.update(o);
			} catch (Exception) {
				throw;
			}
		}

		public static void saveTransaction(OS_Situacao o) {
			try {
				CommonBLL.valPermissao(Tela.Situacao_OS, Tipo.Gravar);
				
				DbHelper.get.BeginTransaction();
				save(o);
				LogBLL.save(Tipo.Gravar, Tela.Situacao_OS.logGravou(o.Ide.ToString()), Tela.Situacao_OS, o.Ide);
				DbHelper.get.Commit();
			} catch (Exception) {
				DbHelper.get.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Falls back to a new empty OS_Situacao instead of null when the id is missing or the row
		/// has Status -1.
		/// </summary>
		public static OS_Situacao get(Guid ide) {
			OS_SituacaoDAL db = new OS_SituacaoDAL();
			db = new OS_SituacaoDAL() {
				@where = "(" + SqlFilter.equal(() => db.tbl.Ide) + " AND " + SqlFilter.notEqual(() => db.tbl.Status) + ")"
			};
			db.param = new List<SqlParameter>() { 
				SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
				SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, -1)
			};
			return db.get() ?? new OS_Situacao();
		}

		/// <summary>
		/// A criteria starting with "*" matches names containing the rest ("*azul" becomes
		/// Contains("azul")); otherwise names must start with the whole criteria.
		/// </summary>
		public static IQueryable<OS_Situacao> list(string criteria) {
			DAL.Repositorys.Os_SituacaoRepository mDB = new DAL.Repositorys.Os_SituacaoRepository();
			Expression<Func<OS_Situacao, bool>> whereID = null;
			Expression<Func<OS_Situacao, bool>> whereCriteria = null;

			whereID = i => !i.Ide.Equals(Guid.Empty) && !i.Status.Equals(-1);
			if (!string.IsNullOrEmpty(criteria)) {
				if (criteria.Substring(0, 1).Equals("*"))
					whereCriteria = i => i.Nome.Contains(criteria.Substring(1));
				else
					whereCriteria = i => i.Nome.StartsWith(criteria);
				whereID = whereID.And(whereCriteria);
			}

			return mDB.Get(whereID).OrderBy(i => i.Ordem).ThenBy(i => i.Nome);
		}

		public static void del(Guid pk) {
			CommonBLL.valPermissao(Tela.Situacao_OS, Tipo.Apagar);

			isValidDelete(pk);

			DbHelper.get.BeginTransaction();
			try {
				// Without the bridge the row is removed physically; with it the row is marked
				// Status -1 and resaved, which outside a sync refreshes Data_Alteracao so
				// listAllBridge picks up the deletion. Only the soft-delete branch writes a log
				// entry.
				if (!Login.get.BridgeOn) {
					OS_SituacaoDAL db = new OS_SituacaoDAL();
					db = new OS_SituacaoDAL() { @where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")" };
					db.param = new List<SqlParameter>() { 
						SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk), 						
					};
					db.del();
				} else {
					OS_Situacao os = get(pk);
					os.Status = -1;
					save(os);

					LogBLL.save(Tipo.Apagar, Tela.Situacao_OS.logApagou(pk.ToString()), Tela.Situacao_OS, pk);
				}

				DbHelper.get.Commit();
			} catch (Exception) {
				DbHelper.get.Rollback();
				throw;
			}
		}

		public static void delAll() {
			new OS_SituacaoDAL().delAll();
		}

		/// <summary>
		/// Returns each row whose Data_Alteracao lies in BridgeBLL.DateRangeToSync, soft-deleted
		/// rows included; "IN" and "FN" name the two bound parameters of the between filter.
		/// </summary>
		public static List<OS_Situacao> listAllBridge() {
			OS_SituacaoDAL db = new OS_SituacaoDAL();
			db = new OS_SituacaoDAL() {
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
