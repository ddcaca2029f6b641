/*
 * Applies the business rules for cost-center records: validation, saving, deleting, lookup, paged
 * search, the sync export and the next free code. Each query fills the where, param, orderby, skip
 * and take fields of a new CentroCustoDAL and then makes one fetch or write call. Deleted rows are
 * excluded by comparing Status against the Deleted value in every method except valNotExists and
 * listAllBridge. saveTransaction and del work inside a transaction on the shared DbHelper.get,
 * roll back on any exception and rethrow. save opens no transaction of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Enumerators;
using Entity;
using DAL.DataRecords;
using Util.Extensions;
using Util.Exceptions;
using System.Data;
using System.Data.SqlClient;
using DAL;
using Util;

namespace BLL {
public class CentroCustoBLL {
		
  public static void isValid(CentroCusto obj) {				

		if (obj.Codigo.isZero())
			throw new ExceptionFP("Código é obrigatório.");		

		// The zero check above runs first, so a zero code gets the "required" message rather than
		// this one. Codes from 1 through 9998 inclusive pass, so 1 is accepted and 9999 throws.
		if (obj.Codigo < 1 || obj.Codigo > 9998)
			throw new ExceptionFP("Código deve ser maior que 1 e menor que 9998.");	

		if (obj.Nome.isEmpty())
			throw new ExceptionFP("Nome é obrigatório.");		
	}

  public static void isValidDelete(Guid pk) {	
    // Deletion is refused while any account still references this cost center, before the
    // permission check or transaction in del.
    if ( Financeiro_ContaBLL.verifAnyByCentroCusto(pk) )
			throw new ExceptionFP("Não é possível apagar o Centro de Custo. Existe conta relacionada a ele.");	
	}

	/// <summary>
	/// No Status filter is applied, so a soft-deleted row with the same Ide still counts as
	/// existing, and save updates it instead of inserting.
	/// </summary>
	public static bool valNotExists(CentroCusto obj) {
		var db = new CentroCustoDAL();
		db.where = $"({SqlFilter.equal(() => db.tbl.Ide)})";
 		
		db.param = new List<SqlParameter> {
			SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
		};
		return db.notExists();
	}
		

  /// <summary>
  /// isValid throws before anything is changed. Under the sync bridge DataAlteracao is left as it
  /// arrived. An empty Ide gets a fresh Guid, which sends the existence check below to insert.
  /// </summary>
  public static void save(CentroCusto obj)  {
    isValid(obj);
		if (!Login.get.IsSyncBridge)
			obj.DataAlteracao = DateTime.Now;

		if (obj.Ide.Equals(Guid.Empty))
			obj.Ide = Guid.NewGuid();

		var db = new CentroCustoDAL();
		if (valNotExists(obj))
			db.insert(obj);
		else
			db.update(obj);
	}
	
	public static void saveTransaction(CentroCusto obj) {
		try {
			DbHelper.get.BeginTransaction();
			// Permission check and log entry apply only outside the sync bridge. The log entry is
			// written inside the transaction, so a rollback discards it together with the save.
			if (!Login.get.IsSyncBridge) {
				CommonBLL.valPermissao(Tela.CentroCusto, Tipo.Gravar);
				LogBLL.save(Tipo.Gravar, Tela.CentroCusto.logGravou(obj.Ide.ToString()), Tela.CentroCusto);
			}
			save(obj);
			DbHelper.get.Commit();
		}
		catch {
			DbHelper.get.Rollback();
			throw;
		}
	}

  public  static void del(Guid pk)
  {
    try
    {
      // Validation and the permission check run before BeginTransaction, so a refused delete
      // writes no log entry.
      isValidDelete(pk);
      CommonBLL.valPermissao(Tela.CentroCusto, Tipo.Apagar);
      DbHelper.get.BeginTransaction();
			LogBLL.save(Tipo.Apagar,Tela.CentroCusto.logApagou(pk.ToString()),Tela.CentroCusto);
			// With the bridge off, matching rows are removed outright. With it on, the row is kept
			// and only marked Deleted through save.
			if (!Login.get.BridgeOn) {
				var db = new CentroCustoDAL();	  
				db.where = $@"({SqlFilter.equalOnlyField(() => db.tbl.Ide)}) AND
                      ({SqlFilter.notEqual(() => db.tbl.Status)})";
				db.param = new List<SqlParameter> {
					SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
					SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (Registro.Status.Deleted).toInt()),
				};
				db.del();
			} else {
				// get skips rows that are already deleted, so only a live row is loaded here.
				var obj = get(pk);
				obj.Status = Registro.Status.Deleted.toInt();
				save(obj);
			}
      DbHelper.get.Commit();
    }
    catch(Exception)
    {
      DbHelper.get.Rollback();
      throw;
    }
  }

  /// <summary>
  /// Removes through the DAL with no validation, permission check, log entry or transaction.
  /// </summary>
  public static void delAll()  {
		var db = new CentroCustoDAL();
    db.delAll();
  }
	
  public static CentroCusto get(Guid pk) {
    var db = new CentroCustoDAL();
    db.where = $@"({SqlFilter.equal(() => db.tbl.Ide)}) AND
                          ({SqlFilter.notEqual(() => db.tbl.Status)})";
    db.param = new List<SqlParameter> {
      SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
      SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (Registro.Status.Deleted).toInt()),
    };
    return db.get();
  }

  /// <summary>
  /// A search starting with "*" is split on '*' into uppercase terms for likeAll on Nome and
  /// Codigo, for example "*ab*cd" gives AB and CD. Any other text is a prefix match, so "Adm" is
  /// bound as "Adm%" to both columns.
  /// </summary>
  public static List<CentroCusto> list(string search_criteria,string orderby, int skip, int take) {
    var db = new CentroCustoDAL();
		
		db.where = $"({SqlFilter.notEqual(() => db.tbl.Status)})"; 
		// The caller's orderby is used as given when not empty; otherwise the order is ascending
		// by Codigo.
		db.orderby = (!string.IsNullOrEmpty(orderby) ? orderby : SqlOrderBy.ascending(() => db.tbl.Codigo) ?? "");
 		db.param = new List<SqlParameter> {
			SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (Registro.Status.Deleted).toInt())
		};
		
		
		if (search_criteria.isNotEmpty()) {
			if (search_criteria.Substring(0, 1).Equals("*")) {
				var list_text = search_criteria.ToUpper().Substring(1).Split(new[] { '*' }).ToList();
				db.where += $@" AND (({SqlFilter.likeAll(() => db.tbl.Nome, list_text, true)})
                        OR ({SqlFilter.likeAll(() => db.tbl.Codigo, list_text, false)}))";
			} else {	    	
				db.where += $@" AND (({SqlFilter.like(() => db.tbl.Nome)})
                        OR ({SqlFilter.like(() => db.tbl.Codigo)}))";
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, search_criteria + "%"));
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, search_criteria + "%"));
			}
		}
		db.skip = skip;
		db.take = take;
    return db.listOrderByPagination();
  }

  /// <summary>
  /// Same filtering and paging as list, but inactive cost centers are also excluded through Inativo
  /// bound to false.
  /// </summary>
  public static List<CentroCusto> listSearch(string search_criteria,string orderby, int skip, int take) {
    var db = new CentroCustoDAL();
		
		db.where = $@"({SqlFilter.notEqual(() => db.tbl.Status)}) AND
                          ({SqlFilter.equal(() => db.tbl.Inativo)})"; 
		db.orderby = (!string.IsNullOrEmpty(orderby) ? orderby : SqlOrderBy.ascending(() => db.tbl.Codigo) ?? "");
 		db.param = new List<SqlParameter> {
			SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (Registro.Status.Deleted).toInt()),
			SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), SqlDbType.Bit, false),
		};
		if (search_criteria.isNotEmpty()) {
			if (search_criteria.Substring(0, 1).Equals("*")) {
				var list_text = search_criteria.ToUpper().Substring(1).Split(new[] { '*' }).ToList();
				db.where += $@" AND (({SqlFilter.likeAll(() => db.tbl.Nome, list_text, true)})
                        OR ({SqlFilter.likeAll(() => db.tbl.Codigo, list_text, false)}))";
			} else {	    	
				db.where += $@" AND (({SqlFilter.like(() => db.tbl.Nome)})
                        OR ({SqlFilter.like(() => db.tbl.Codigo)}))";
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, search_criteria + "%"));
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, search_criteria + "%"));
			}
		}
		db.skip = skip;
		db.take = take;
    return db.listOrderByPagination();
  }

  /// <summary>
  /// Returns every row whose DataAlteracao falls in BridgeBLL.DateRangeToSync. It has no Status
  /// filter, so rows marked Deleted are included in the export.
  /// </summary>
  public static List<CentroCusto> listAllBridge() {
    var db = new CentroCustoDAL();
		db.where =  $"({SqlFilter.betweenOnlyDate(() =>db.tbl.DataAlteracao, null, "IN", "FN")})";
    db.param = new List<SqlParameter> {
      SqlDbParameter.create(SqlFilter.get(() =>db.tbl.DataAlteracao, "IN") ,SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
      SqlDbParameter.create(SqlFilter.get(() =>db.tbl.DataAlteracao, "FN") ,SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
    };
    return db.list();
  }

	/// <summary>
	/// The default false adds the condition Inativo = false, so inactive rows are hidden. Passing
	/// true drops that condition and returns inactive rows too.
	/// </summary>
	public static CentroCusto get(int codigo, bool filtraInativos = false) {
		var db = new CentroCustoDAL();
		db.where =  $@"({SqlFilter.equal(() => db.tbl.Codigo)}) AND
                          ({SqlFilter.notEqual(() => db.tbl.Status)})";
		db.param = new List<SqlParameter> {
			SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigo),
			SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (Registro.Status.Deleted).toInt()),
		};
		if (!filtraInativos) {
			db.where += $" AND ({SqlFilter.equal(() => db.tbl.Inativo)})";
			db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), SqlDbType.Bit, filtraInativos));
		}
		return db.get();
	}

	/// <summary>
	/// Adds one to the getLast result for Codigo, taken over non-deleted rows with Codigo strictly
	/// between 0 and 9999.
	/// </summary>
	public static int nextCodigo() {
		var db = new CentroCustoDAL();
		db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";
		db.where = $@"({SqlFilter.greater(() => db.tbl.Codigo, null, "min")}) AND 
                          ({SqlFilter.less(() => db.tbl.Codigo)}) AND
                          ({SqlFilter.notEqual(() => db.tbl.Status)})";
		db.param = new List<SqlParameter> {
			SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, 9999),
			SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo, "min"), SqlDbType.Int, 0),
			SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (Registro.Status.Deleted).toInt())
		};
		return db.getLast() + 1;
	}

}
}
