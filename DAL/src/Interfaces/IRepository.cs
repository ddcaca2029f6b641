/*
 * Declares a generic repository contract for querying, adding, updating and deleting entities of
 * type T. The query methods take an optional dbEntities context. A second set of overloads takes
 * the context explicitly for Find, Add, Update and Delete, so callers can share one context across
 * several operations. Commit and Dispose end the unit of work.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Interfaces {

    public interface IRepository<T> where T : class {

        IQueryable<T> GetAll(dbEntities context = null);

        IQueryable<T> Get(Expression<Func<T, bool>> predicate, dbEntities context = null);

        T Find(params object[] key);

        T First(Expression<Func<T, bool>> predicate, dbEntities context = null);

        T Single(Expression<Func<T, bool>> predicate, dbEntities context = null);

        void Add(T entity);

        void Update(T entity);

        /// <summary>
        /// Delete takes a compiled Func rather than an Expression, unlike the query methods.
        /// </summary>
        void Delete(Func<T, bool> predicate);

        void Commit();

        void Dispose();

        #region Flexibilização de Uso de Context

        T Find(dbEntities context, params object[] key);

        void Add(T entity, dbEntities context);

        void Update(T entity, dbEntities context);

        void Delete(Func<T, bool> predicate, dbEntities context);

        #endregion Flexibilização de Uso de Context
    }
}
