/*
 * Static business methods for ObrigacaoIcms records: insert-or-update saving, transactional saves,
 * lookups by key, by branch and UF, and by sync date window, plus a per-branch list padded to one
 * entry per UF code. Each query method builds a fresh ObrigacaoIcmsDAL, sets its where text and a
 * parameter list whose names match the filter placeholders, then calls one DAL method. The saves
 * branch on Login.get.IsSyncBridge: when it is set, DataAlteracao keeps the value it came with and
 * the permission check and log are skipped. The transactional saves wrap save in DbHelper.get
 * BeginTransaction and Commit, and roll back and rethrow on any exception.
 */
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Util.Extensions;
using Util.Enumerators;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Classe para manipular as funções de regra de cadastros genericos considerando os métodos básicos de ORM, também a comunicação entre as camadas como interface.
    /// </summary>
    public class ObrigacaoIcmsBLL
    {
        #region Gravar
		
        /// <summary>
        /// Matches on Ide alone with no Status filter, so a row already marked Excluido still
        /// counts as existing and save updates it instead of inserting a duplicate key.
        /// </summary>
        public static bool valNotExists(ObrigacaoIcms obj)
        {
           ObrigacaoIcmsDAL db = new ObrigacaoIcmsDAL();   	
        	db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";   	
           db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide) };
           return db.notExists();
        }
        public static  void save(ObrigacaoIcms obj)
		  {
			   // Ide is replaced before the existence check so the lookup and the later insert or
			   // update use the same key.
			   obj.Ide = obj.Ide.genGuidIfEmpty();
			   // Under sync the incoming DataAlteracao is kept; listAllBridge selects rows by this
			   // column, so restamping here would move received rows into the current sync window.
			   if(!Login.get.IsSyncBridge)
				   obj.DataAlteracao = DateTime.Now;
				   
			   ObrigacaoIcmsDAL d = new ObrigacaoIcmsDAL();
			   // A separate query decides insert or update on every call, so each save costs two
			   // round trips.
			   if (valNotExists(obj))
               d.insert(obj);
            else
               d.update(obj);
		  }
		
        /// <summary>
        /// Any exception from the permission check, the log call or save reaches the catch, which
        /// rolls back and rethrows with the original stack trace because of the bare throw.
        /// </summary>
        public static void saveTransaction(ObrigacaoIcms obj)
        {
          try
          {
            DbHelper.get.BeginTransaction();			
		    if (!Login.get.IsSyncBridge)
			   {
                CommonBLL.valPermissao(Tela.ObrigacaoIcms, Tipo.Gravar);
                LogBLL.save(Tipo.Gravar, Tela.ObrigacaoIcms.logGravou(obj.Ide.ToString()), Tela.ObrigacaoIcms);
			   }
            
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
        /// The permission is checked once for the whole batch and no log entry is written; every
        /// item commits together or, if any save throws, none do. An empty list commits an empty
        /// transaction.
        /// </summary>
        public static void saveTransaction(List<ObrigacaoIcms> obrigacoes)
        {
          try
          {
            DbHelper.get.BeginTransaction();			
		    if (!Login.get.IsSyncBridge)
			   {
                CommonBLL.valPermissao(Tela.ObrigacaoIcms, Tipo.Gravar);
			   }

            foreach (ObrigacaoIcms obj in obrigacoes)
            {
                save(obj);
            }

            DbHelper.get.Commit();
          }
          catch
          {
            DbHelper.get.Rollback();
            throw;
          }
        }

        #endregion
		
		/// <summary>
		/// Rows whose Status equals Excluido are filtered out, so a soft-deleted record is not
		/// returned by its key.
		/// </summary>
		public static ObrigacaoIcms get(Guid pk)
        {
           ObrigacaoIcmsDAL db = new ObrigacaoIcmsDAL(); 	
		        db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";  	
           db.param = new List<SqlParameter> {
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
           };
           return db.get();
        }

        /// <summary>
        /// Needs all three conditions: the branch code, the UF text passed as VarChar, and a Status
        /// other than Excluido.
        /// </summary>
        public static ObrigacaoIcms getByUF(int filial, string UF)
        {
            ObrigacaoIcmsDAL db = new ObrigacaoIcmsDAL();
            db.where = SqlFilter.equal(() => db.tbl.Filial__Codigo) + @"
                      AND " + SqlFilter.equal(() => db.tbl.UF) + @"
                      AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.UF), SqlDbType.VarChar, UF),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.get();
        }

        /// <summary>
        /// Unlike get and getByUF, no Status filter is applied, so rows of every status for the
        /// branch are returned.
        /// </summary>
        public static List<ObrigacaoIcms> listByFilial(int filial)
        {
            ObrigacaoIcmsDAL db = new ObrigacaoIcmsDAL(); 	
		    db.where = "(" + SqlFilter.equal(() => db.tbl.Filial__Codigo) + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial) };
            return db.list();
        }

        /// <summary>
        /// Selects rows whose DataAlteracao falls between the start and end of
        /// BridgeBLL.DateRangeToSync; the IN and FN suffixes keep the two parameters on the same
        /// column apart. Every status is included, so soft deletions are sent too.
        /// </summary>
        public static List<ObrigacaoIcms> listAllBridge()
        {
           ObrigacaoIcmsDAL db = new ObrigacaoIcmsDAL(); 	
		   db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
           db.param = new List<SqlParameter> {
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
           };
           return db.list();
        }

        /// <summary>
        /// Returns the branch's stored rows plus a placeholder with an empty Ide for each of the 27
        /// UF codes that has no stored row.
        /// </summary>
        public static List<ObrigacaoIcms> listObrigacoesIcmsFilial(int filial)
        {
            List<ObrigacaoIcms> listBanco = listByFilial(filial);

            List<ObrigacaoIcms> listAll = new List<ObrigacaoIcms> { 
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "AC" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "AL" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "AM" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "AP" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "BA" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "CE" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "DF" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "ES" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "GO" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "MA" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "MG" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "MS" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "MT" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "PA" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "PB" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "PE" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "PI" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "PR" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "RJ" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "RN" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "RO" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "RR" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "RS" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "SC" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "SE" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "SP" },
                                       new ObrigacaoIcms { Ide = Guid.Empty, Filial__Codigo = filial, UF = "TO" }
                                       };

            // Stored rows come first in query order, then the missing placeholders in the list
            // order above; for example, with stored rows for SP and RJ the result has 2 stored
            // entries followed by 25 placeholders. Because listByFilial ignores Status, an
            // Excluido row still suppresses its placeholder, and the match is case sensitive, so a
            // stored "sp" would not suppress "SP".
            listBanco.AddRange(listAll.Where(i => !listBanco.Select(j => j.UF).ToList().Contains(i.UF)).ToList());
            return listBanco;
        }
    }
}
