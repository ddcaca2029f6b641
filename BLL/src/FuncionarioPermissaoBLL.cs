/*
 * Static business rules for employee permission records, all routed through one shared repository
 * instance. save fills in a missing Ide, validates the record and stamps the change time unless a
 * bridge sync is running. It then inserts or updates the record, either through the repository's
 * own path or through a context the caller passes. The getters return a blank record rather than
 * null when nothing matches. Deletes and key rewrites commit as part of each call.
 */
using System;
using System.Linq;
using System.Data.Entity;
using System.Collections.Generic;
using System.Linq.Expressions;
using Util.Exceptions;
using Entity;
using DAL;

namespace BLL
{
    public class FuncionarioPermissaoBLL
    {
        /// <summary>
        /// Every static method here works through this one repository instance.
        /// </summary>
        private static DAL.Repositorys.FuncionarioPermissaoRepository db = new DAL.Repositorys.FuncionarioPermissaoRepository();

        /// <summary>
        /// Checks run in order and throw ExceptionFP at the first failure; obj.Tela is
        /// dereferenced, so it must not be null.
        /// </summary>
        public static void isValidPermissao(FuncionarioPermissao obj)
        {
            if (obj.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Ide é obrigatório.");

            if (obj.Funcionario__Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Não foi possível identificar o código do funcionário ao gravar a permissão");

            if (obj.Tela.Codigo == 0)
                throw new ExceptionFP("Não foi possível identificar o código da tela ao gravar a permissão");

            if (obj.PermissaoID == 0)
                throw new ExceptionFP("Não foi possível identificar o código da permissão");
            
        }
        /// <summary>
        /// Returns true only when no stored record has the same employee and permission pair,
        /// meaning the pair is new.
        /// </summary>
        public static bool val(FuncionarioPermissao fp)
        {
            int c = db.Get(i => i.Funcionario__Ide == fp.Funcionario__Ide && i.PermissaoID == fp.PermissaoID).Count();
            if (c==0)
                return true;
            else
                return false;
        }
        public static FuncionarioPermissao get(Funcionario func, int permissaoID)
        {  
            // A blank FuncionarioPermissao is returned when nothing matches, so callers cannot
            // test for null to detect absence.
            return db.First(i => i.Funcionario__Ide == func.Ide && i.PermissaoID == permissaoID) ?? new FuncionarioPermissao();
        }
        public static FuncionarioPermissao get(Guid ide)
        {
            return db.First(i=> i.Ide == ide) ?? new FuncionarioPermissao();
        }
        public static FuncionarioPermissao get(Guid ide, dbEntities context)
        {
            return db.First(i => i.Ide == ide, context) ?? new FuncionarioPermissao();
        }
        public static FuncionarioPermissao get(FuncionarioPermissao fp, dbEntities context)
        {  
            return db.First(i => i.Funcionario__Ide == fp.Funcionario__Ide && i.PermissaoID == fp.PermissaoID, context) ?? new FuncionarioPermissao();
        }

        public static void delAllBridge()
        {
            // The predicate matches every row whose Ide is set, so this removes all permission
            // records.
            db.Delete(i => i.Ide != Guid.Empty);
            db.Commit();
        }
        public static void delAll(Guid ide, dbEntities context = null)
        {
            if (context == null)
                db.Delete(i => i.Funcionario__Ide == ide);
            else
                db.Delete(i => i.Funcionario__Ide == ide, context);
            db.Commit();
        }
        public static List<FuncionarioPermissao> list(Funcionario funcionario)
        {
            return db.Get(i => i.Funcionario__Ide == funcionario.Ide).ToList();
        }
        /// <summary>
        /// Decides between insert and update by employee plus permission, not by Ide. A new pair
        /// with all four flags false is not inserted, but Commit still runs.
        /// </summary>
        private static void saveWithoutTransaction(FuncionarioPermissao fp)
        {
            if (val(fp))
            {
                if (fp.Acessar || fp.Gravar || fp.Apagar || fp.Permitir)
                    db.Add(fp);
            }
            else
                db.Update(fp);

            db.Commit();
        }
        public static void save(FuncionarioPermissao fp, dbEntities context = null)
        {
            // Ide is assigned before validation so that the Ide check in isValidPermissao passes
            // for new records.
            if (fp.Ide == Guid.Empty)
                fp.Ide = Guid.NewGuid();

            isValidPermissao(fp);

            // During a bridge sync the incoming Data_Alteracao is kept instead of being replaced
            // with the local time.
            if (!Login.get.IsSyncBridge)
                fp.Data_Alteracao = DateTime.Now;
 
            if (context == null)
            {
                saveWithoutTransaction(fp);
                return;
            }

            // With a context, existence is decided by looking up Ide rather than the employee and
            // permission pair.
            if (db.Find(context, fp.Ide) == null)
            {
                if (fp.Acessar || fp.Gravar || fp.Apagar || fp.Permitir)
                {
                    db.Add(fp, context);
                    db.Commit();
                }
            }
            else
            {
                db.Update(fp, context);
                db.Commit();
            }
        }

        public static void updateForeignKeysFuncionario(Guid ideAntigo, Guid ideNovo, DAL.Repositorys.UnitOfWork unitOfWork)
        {
            updateFuncionario__Ide(ideAntigo, ideNovo, unitOfWork);
        }
        public static void updateFuncionario__Ide(Guid ideAntigo, Guid ideNovo, DAL.Repositorys.UnitOfWork unitOfWork)
        {
            // Rewrites Funcionario__Ide from the old key to the new one for every row of
            // FuncionariosPermissoes, using the unit of work's context.
            db.Update("FuncionariosPermissoes", String.Format("Funcionario__Ide = '{0}'", ideNovo), String.Format("Funcionario__Ide = '{0}'", ideAntigo), unitOfWork.Context);
            db.Commit();
        }

    }
}
