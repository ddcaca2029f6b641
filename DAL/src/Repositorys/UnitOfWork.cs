/*
 * Holds one dbEntities context for a series of changes, optionally inside a database transaction.
 * BeginTransaction must run before Commit, Rollback or CommitAndSave, because those use the
 * transaction field it sets. Dispose releases the context.
 */
using Entity;
using System;
using System.Data.Entity;

namespace DAL.Repositorys
{
    public class UnitOfWork : IDisposable
    {
        public dbEntities Context = new dbEntities();

        /// <summary>
        /// Null until BeginTransaction is called.
        /// </summary>
        DbContextTransaction dbTransaction;

        public void BeginTransaction()
        {
            dbTransaction = Context.Database.BeginTransaction();
        }

        /// <summary>
        /// Saves before committing, so the changes saved here are covered by the transaction.
        /// </summary>
        public void CommitAndSave()
        {
            this.Save();
            this.Commit();
        }


        public void Commit()
        {

            dbTransaction.Commit();
        }

        public void Rollback()
        {
            dbTransaction.Rollback();
        }

        public void Save()
        {
            Context.SaveChanges();
        }

        private bool disposed = false;

        /// <summary>
        /// The disposed flag makes repeated calls do nothing, and the context is disposed only when
        /// disposing is true, as Dispose passes.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    Context.Dispose();
                }
            }
            this.disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
