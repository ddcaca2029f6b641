/*
 * A generic Entity Framework repository over the dbEntities context for any entity class. Each
 * method either creates a new context or adopts the caller's, and stores it in Context. Commit
 * then saves whatever the most recent call staged. Add, Update or Delete must therefore be
 * followed by Commit on the same repository, with no context-replacing call in between. Queries
 * from GetAll and Get are deferred and run against the context chosen when they were created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.Core.Objects;
using DAL.Interfaces;
using System.Linq.Expressions;
using System.Data.Entity;

namespace DAL.Repositorys {
    public class Repository<T> : IRepository<T>, IDisposable where T : class {
        /// <summary>
        /// Holds the context set by the latest call. Commit and Dispose act only on this one.
        /// </summary>
        public dbEntities Context;
        public Repository() {
            Context = new dbEntities();
        }
        /// <summary>
        /// Changes only the current context's connection string. The next call that creates a new
        /// dbEntities replaces it.
        /// </summary>
        public void changeToBridge() => Context.Database.Connection.ConnectionString = Entity.Connection.getConnEntityBridge();

        /// <summary>
        /// The key values must follow the entity's key order.
        /// </summary>
        public T Find(params object[] key) {
            Context = new dbEntities();
            return Context.Set<T>().Find(key);
        }
        public IQueryable<T> GetAll(dbEntities context = null) {
            if (context == null)
                Context = new dbEntities();
            else
                Context = context;
            return Context.Set<T>();
        }
        public IQueryable<T> Get(Expression<Func<T, bool>> predicate, dbEntities context = null) {
            if (context == null)
                Context = new dbEntities();
            else
                Context = context;
            return Context.Set<T>().Where(predicate).AsQueryable();
        }
        public T First(Expression<Func<T, bool>> predicate, dbEntities context = null) {
            if (context == null)
                Context = new dbEntities();
            else
                Context = context;
            return Context.Set<T>().Where(predicate).FirstOrDefault();
        }
        public T Single(Expression<Func<T, bool>> predicate, dbEntities context = null) {
            if (context == null)
                Context = new dbEntities();
            else
                Context = context;
            return Context.Set<T>().Where(predicate).SingleOrDefault();
        }
        public void Add(T entity) {
            Context = new dbEntities();
            Context.Set<T>().Add(entity);
        }
        public void Update(T entity) {
            Context = new dbEntities();
            Context.Set<T>().Attach(entity);
            Context.Entry(entity).State = System.Data.Entity.EntityState.Modified;
        }
        public void Update(string table, string sets, String where, dbEntities context, params object[] parameters) {
            Context = context;
            Context.Database.ExecuteSqlCommand("UPDATE " + table + " SET " + sets + " WHERE " + where + "", parameters);
        }
        /// <summary>
        /// Because predicate is a Func and not an Expression, every row of T is loaded and filtered
        /// in memory. ToList finishes that before any removal, and the deletes stay pending until
        /// Commit.
        /// </summary>
        public void Delete(Func<T, bool> predicate) {
            Context = new dbEntities();
            Context.Set<T>()
                    .Where(predicate).ToList()
                    .ForEach(del => Context.Set<T>().Remove(del));
        }
        /// <summary>
        /// Runs immediately against the database, independent of Commit.
        /// </summary>
        public void Delete(String table, String where) {
            Context = new dbEntities();
            Context.Database.ExecuteSqlCommand("DELETE FROM " + table + " WHERE " + where + "");
        }
        public void Commit() {
            Context.SaveChanges();
        }
        public void Dispose() {
            if (Context != null) {
                Context.Dispose();
            }
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Uses ctx directly and leaves Context unchanged.
        /// </summary>
        public T Find
            (dbEntities ctx, params object[] key) {
            return (ctx.Set<T>().Find(key));
        }
        public void Add(T entity, dbEntities context) {
            Context = context;
            Context.Set<T>().Add(entity);
        }
        /// <summary>
        /// If the context already tracks entities of T, unchanged ones are detached first, so
        /// attaching cannot collide with a tracked instance that has the same key.
        /// </summary>
        public void Update(T entity, dbEntities context) {
            Context = context;
            if (Context.Set<T>().Local.Count == 0)
                Context.Set<T>().Attach(entity);
            else {
                RemoveEntities(Context, entity);
                Context.Set<T>().Attach(entity);
            }
            Context.Entry(entity).State = EntityState.Modified;
        }
        /// <summary>
        /// Detaches every Unchanged tracked entry of TEntity, whatever its key. Added, Modified and
        /// Deleted entries stay tracked.
        /// </summary>
        static void RemoveEntities<TEntity>(dbEntities ctx, TEntity entity) where TEntity : class {
            ctx.Set<TEntity>().Local.Where(i => ctx.Entry(i).State == EntityState.Unchanged).ToList()
               .ForEach(p => ctx.Entry(p).State = EntityState.Detached);
        }
        public void Delete(Func<T, bool> predicate, dbEntities context) {
            Context = context;
            Context.Set<T>()
                .Where(predicate).ToList()
                .ForEach(del => Context.Set<T>().Remove(del));
        }
        /// <summary>
        /// Each entity is attached before RemoveRange, so detached instances can be marked Deleted.
        /// They are removed on Commit.
        /// </summary>
        public void DeleteList(List<T> entities, dbEntities context) {
            Context = context;
            entities.ForEach(i => Context.Set<T>().Attach(i));
            Context.Set<T>().RemoveRange(entities);
        }


        public void Delete(String table, String where, dbEntities context) {
            Context = context;
            Context.Database.ExecuteSqlCommand("DELETE FROM " + table + " WHERE " + where + "");
        }
    }
}
