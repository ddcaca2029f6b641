using Entity;
using System;
using System.Data.Entity;

namespace DAL.Repositorys
{
    /// <summary>
    /// Shares one context across repositories so several saves can run inside one database
    /// transaction.
    /// </summary>
    public class UnitOfWork : IDisposable
    {
        public dbEntities Context = new dbEntities();

        DbContextTransaction dbTransaction;

        public void BeginTransaction()
        {
            dbTransaction = Context.Database.BeginTransaction();
        }

        /// <summary>
        /// Commits before saving, so changes saved here are not covered by the transaction just
        /// committed.
        /// </summary>
        public void CommitAndSave()
        {
            this.Commit();
            this.Save();
        }


        /// <summary>
        /// Requires BeginTransaction first; otherwise the transaction field is null.
        /// </summary>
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
