using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    public class BancoBLL
    {
        //Repositorio
        static DAL.Repositorys.BancoRepository db = new DAL.Repositorys.BancoRepository();

        /// <summary>
        /// Reports failure by throwing ExceptionFP, so the true return is reached only when every
        /// check passes. Zero is tested first so a missing code gets the "required" message rather
        /// than the range message. 9999 passes the range check but is rejected afterwards.
        /// </summary>
        public static bool isValid(Entity.Banco o)
        {
            if (o.Codigo == 0) throw new Util.Exceptions.ExceptionFP("Código é obrigatório.");
            if (o.Codigo < 1 || o.Codigo > 9999) throw new Util.Exceptions.ExceptionFP("Código deve ser entre 1 e 9999.");
            if (String.IsNullOrEmpty(o.Nome)) throw new Util.Exceptions.ExceptionFP("Nome é obrigatório.");
            if (o.Codigo == 9999) throw new Util.Exceptions.ExceptionFP("A Banco 9999 não pode ser alterada.");
            return true;
        }

        public static void save(Entity.Banco o)
        {
            isValid(o);
            // During a sync-bridge run the incoming Data_Alteracao is kept. Otherwise it is
            // stamped now, which is the date listAllBridge filters on.
            if (!Entity.Login.get.IsSyncBridge)
            {
                o.Data_Alteracao = DateTime.Now;
            }
            // Inserts or updates depending on whether the code already exists. Nothing is
            // persisted until Commit.
            if (db.Find(o.Codigo) == null)
                db.Add(o);
            else
                db.Update(o);
            db.Commit();            
        }

        public static void del(int codigo)
        {
            // The bridge-mode and permission checks run before anything else. The log entry is
            // saved before the delete, so a rejected call leaves neither a log entry nor a
            // deletion.
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Entity.Tela.Banco, Tipo.Apagar);
            LogBLL.save(Tipo.Apagar, Entity.Tela.Banco.logApagou(codigo.ToString()), Entity.Tela.Banco);
            db.Delete(i => i.Codigo == codigo);
            db.Commit();
        }

        public static void delAll()
        {
            // Removes every row with a positive code. Rows with code 0 or below stay.
            db.Delete(i => i.Codigo > 0);
            db.Commit();
        }

        public static int nextCodigo()
        {
            // Casting to int? makes Max return null on an empty table instead of throwing, so the
            // first code is 1. The reserved 9999 is left out, so the next code stays below it.
            int? max = db.GetAll().Where(e => e.Codigo < 9999).Max(e => (int?)e.Codigo);
            if (max == null) return 1;
            return (int)max + 1;
        }


        public static Entity.Banco get(int codigo)
        {
            // This local DAL object hides the static repository inside this method. The code
            // filter is sent as a typed Int SQL parameter, not concatenated into the SQL text.
            DAL.BancoDAL db = new DAL.BancoDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Codigo) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter> { 
                DALCore.Databases.SqlRecords.SqlDbParameter.create(
                    DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Codigo), 
                    System.Data.SqlDbType.Int, 
                    codigo) 
            };
            return db.get();
        }
        
        public static List<Entity.Banco> listAllBridge()
        {
            // Both ends of the sync date range are inclusive.
            return db.Get(i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate && i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate).ToList();
        }

        public static IQueryable<Entity.Banco> list(string search_criteria)
        {
            System.Linq.Expressions.Expression<Func<Entity.Banco, bool>> compExpr = null;
            System.Linq.Expressions.Expression<Func<Entity.Banco, bool>> exprLike = null;
            System.Linq.Expressions.Expression<Func<Entity.Banco, bool>> where = null;
            where = e => !(e.Codigo == 0);
            compExpr = where;
            if (!String.IsNullOrEmpty(search_criteria))
            {
                // A leading "*" means a substring match on the rest of the text: "*ita" matches
                // names containing "ita". Any other text must match the start of the name.
                if (search_criteria.Substring(0, 1).Equals("*"))
                    exprLike = e => e.Nome.Contains(search_criteria.Substring(1));
                else
                    exprLike = e => e.Nome.StartsWith(search_criteria);
                compExpr = Utility.And(compExpr, exprLike);
            }
            if (!String.IsNullOrEmpty(search_criteria))
            {
                // The search text is also compared with the code as text. For example, "12" finds
                // code 12 as well as names starting with "12".
                exprLike = e => e.Codigo.ToString().Equals(search_criteria);
                if (compExpr == null)
                    compExpr = exprLike;
                else
                    compExpr = Utility.Or(compExpr, exprLike);
            }
            // The newest (highest) codes come first.
            return db.Get(compExpr).OrderByDescending(e => e.Codigo);
        }
    }
}
