/*
 * Business rules for PessoaReceituarioDetalhes records: validation, insert-or-update saving,
 * deletion, lookups by key and by parent receituario, sync date-window queries, and a sum helper
 * for the near spherical value. Each query builds a new PessoaReceituarioDetalhesDAL, sets its
 * where text and matching parameters, then calls one DAL method. save opens no transaction of its
 * own; del wraps its work in one, deleting the row outright when Login.get.BridgeOn is false and
 * otherwise marking it Excluido through get and save.
 */
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using Util.Enumerators;
using Util.Exceptions;

namespace BLL
{
    /// <summary>
    /// Classe para manipular as funções de regra de cadastros genericos considerando os métodos básicos de ORM, também a comunicação entre as camadas como interface.
    /// </summary>
    public class PessoaReceituarioDetalhesBLL
    {
		/// <summary>
		/// Throws ExceptionFP when Olho is zero; save calls this first, so an invalid object is
		/// never written.
		/// </summary>
		public static void isValid(PessoaReceituarioDetalhes obj){
			   if(obj.Olho.isZero())  throw new ExceptionFP("O olho é obrigatório.");
		}
		
        /// <summary>
        /// Matches on Ide only, without the Status filter, so an Excluido row is still updated
        /// rather than reinserted.
        /// </summary>
        public static bool valNotExists(PessoaReceituarioDetalhes obj)
        {
           PessoaReceituarioDetalhesDAL db = new PessoaReceituarioDetalhesDAL();   	
        	db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";   	
           db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide) };
           return db.notExists();
        }
        public static  void save(PessoaReceituarioDetalhes obj)
		{
			   isValid(obj);
			   // Runs after validation, so an object that fails isValid keeps its original Ide.
			   obj.Ide = obj.Ide.genGuidIfEmpty();

			   // When IsSyncBridge is set, the received DataAlteracao is kept so the record's
			   // position in the sync window does not move.
			   if(!Login.get.IsSyncBridge)
				   obj.DataAlteracao = DateTime.Now;
				   
			   PessoaReceituarioDetalhesDAL d = new PessoaReceituarioDetalhesDAL();
			   if (valNotExists(obj))
                    d.insert(obj);
               else
                    d.update(obj);
		}
        public static void del(Guid pk)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                
                // This branch tests BridgeOn, whereas save tests IsSyncBridge; the two flags are
                // read independently.
                if (!Login.get.BridgeOn)
			    {
                  PessoaReceituarioDetalhesDAL db = new PessoaReceituarioDetalhesDAL(); 
		          db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                  db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk) };
                  db.del();	
			    }
                else
                {
                    // Relies on get finding the row, and get skips rows already marked Excluido.
                    PessoaReceituarioDetalhes obj = get(pk);
                    obj.Status = Registro.Status.Excluido.toInt();
                    // save restamps DataAlteracao when IsSyncBridge is off, so the soft delete
                    // lands in the next sync window read by listAllBridge.
                    save(obj);
                }
                
                
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                 DbHelper.get.Rollback();
                throw;
            }
      }
        
        
        
        /// <summary>
        /// The decimal sum is turned into text with the current culture; for example -2.25 plus
        /// 2.00 gives -0.25, written with a comma where the culture uses one.
        /// </summary>
        public static string calcularEsfericoPerto(decimal esfLonge, decimal adicao) => (esfLonge + adicao).ToString();

        		
		public static PessoaReceituarioDetalhes get(Guid pk)
        {
           PessoaReceituarioDetalhesDAL db = new PessoaReceituarioDetalhesDAL(); 	
		   db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";  	
           db.param = new List<SqlParameter> {
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
           };
           return db.get();
        }

        /// <summary>
        /// Returns only the details of one receituario whose Status is not Excluido.
        /// </summary>
        public static List<PessoaReceituarioDetalhes> listByPessoaReceituario(Guid idePessoaReceituario)
        {
           PessoaReceituarioDetalhesDAL db = new PessoaReceituarioDetalhesDAL(); 	
		   db.where = SqlFilter.equal(() => db.tbl.PessoaReceituario__Ide) + " AND " +
                        SqlFilter.notEqual(() => db.tbl.Status);  	
           db.param = new List<SqlParameter> {
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.PessoaReceituario__Ide), SqlDbType.UniqueIdentifier, idePessoaReceituario),
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
           };
           return db.list();
        }

        public static List<PessoaReceituarioDetalhes> listByPessoaReceituario(List<Guid> idePessoaReceituario)
        {
            // An empty list returns an empty result without a query; a null list throws
            // ArgumentNullException from Any.
            if (!idePessoaReceituario.Any())
                return new List<PessoaReceituarioDetalhes>();

            PessoaReceituarioDetalhesDAL db = new PessoaReceituarioDetalhesDAL(); 	
	        // The Guids are placed in the where text by inForGuid, so only the Status value
	        // travels as a parameter.
	        db.where = SqlFilter.inForGuid(() => db.tbl.PessoaReceituario__Ide, idePessoaReceituario) + " AND " +
                          SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()) };
            return db.list();			  
        }
		
		        /// <summary>
		        /// Uses the same date-window filter as listAllBridge and counts rows of every
		        /// status, so the count matches the number of rows that method returns for the same
		        /// window.
		        /// </summary>
		        public static int countPessoaReceituarioDetalhes()
        {
           PessoaReceituarioDetalhesDAL db = new PessoaReceituarioDetalhesDAL(); 	
   		   db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
           db.param = new List<SqlParameter> {
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
           };
           return db.count();
        }

        /// <summary>
        /// Rows of every status whose DataAlteracao lies in the sync window are returned, including
        /// soft-deleted ones.
        /// </summary>
        public static List<PessoaReceituarioDetalhes> listAllBridge()
        {
           PessoaReceituarioDetalhesDAL db = new PessoaReceituarioDetalhesDAL(); 	
		   db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
           db.param = new List<SqlParameter> {
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
           };
           return db.list();
        }
		
    }
        	

}
