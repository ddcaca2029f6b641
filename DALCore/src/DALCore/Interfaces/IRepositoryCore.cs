/*
 * Repository contract for entity T, whose record type K derives from DataRecord<T>. fill and
 * fillJoin build a T from the reader's current row and take an optional K, the same type that
 * buildIndex and buildIndexJoin accept as record. insert and update take a T, while the query,
 * existence, last-value and count members take no arguments.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DALCore.Databases;

namespace DALCore.Interfaces
{
    public interface IRepositoryCore<T, K> where T : class where K : DataRecord<T>
    {
        T fill(SqlDataReader dr, K index = null);
        T fillJoin(SqlDataReader dr, K index = null);
        void buildIndex(SqlDataReader dr, String alias = null, K record = null);
        void buildIndexJoin(SqlDataReader dr, String alias = null, K record = null);

        void insert(T obj);
        void update(T obj);
        void updateField();
        void del();
        void delAll();

        T get();
        T getOrderBy();
        T getJoin();

        List<T> listAll();
        List<T> list();

        List<T> listOrderBy();

        List<T> listAllJoin();
        List<T> listJoinOrderBy();
        List<T> listJoinOrderByPagination();

        bool exists();
        bool notExists();

        int getLast();
        Int64 getLastLong();
        DateTime getLastDateTime();

        int count();

    }
}
