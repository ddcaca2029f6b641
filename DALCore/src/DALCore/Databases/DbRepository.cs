using DALCore.Databases.SqlRecords;
using DALCore.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Util.Extensions;

namespace DALCore.Databases
{
    /// <summary>
    /// Repository of T over its DataRecord K. The caller sets the query pieces (select, join, where,
    /// groupby, having, orderby, field, skip, take, param) and calls one method, which builds the SQL
    /// around them. Plain methods read FROM tbl.TABLE_ALIAS with tbl.allFields() unless select is
    /// set, and fill through buildIndex/fill; the Join methods read FROM join (which holds the first
    /// table too) and fill through buildIndexJoin/fillJoin. An empty where adds no WHERE to a select;
    /// del, updateField and their kin always write one.
    /// </summary>
    public class DbRepository<T, K> : IRepositoryCore<T, K> where T : class where K : DataRecord<T>
    {
        public K tbl = Activator.CreateInstance<K>();

        public String select = String.Empty;
        public String join = String.Empty;
        public String where = String.Empty;
        public String groupby = String.Empty;
        public String having = String.Empty;
        public String orderby = String.Empty;
        /// <summary>
        /// Another spelling of orderby.
        /// </summary>
        public String orderBy { get { return orderby; } set { orderby = value; } }
        /// <summary>
        /// The column or SET list of the field methods: "Nome = @Nome" for updateField, a column or
        /// expression for getLast and execScalar.
        /// </summary>
        public String field = String.Empty;
        public int skip;
        /// <summary>
        /// Rows per page; 0 means no paging.
        /// </summary>
        public int take;
        public List<SqlParameter> param = new List<SqlParameter>();

        private Database _db;
        /// <summary>
        /// The database the commands run on: DataWorker.db unless another is set.
        /// </summary>
        public Database db
        {
            get { return _db ?? DataWorker.db; }
            set { _db = value; }
        }

        #region parameters
        public DbRepository<T, K> setParam(List<SqlParameter> param)
        {
            this.param = param;
            return this;
        }

        public DbRepository<T, K> xparam(params SqlParameter[] param)
        {
            this.param = param.ToList();
            return this;
        }

        /// <summary>
        /// A parameter for a field of the record, named as SqlFilter.get names it, its type taken from
        /// the value.
        /// </summary>
        public SqlParameter p<V>(Expression<Func<V>> memberExpression, object value)
        {
            return new SqlParameter(SqlFilter.get(memberExpression), value ?? DBNull.Value);
        }

        /// <summary>
        /// The parameter name of a field of the record, as SqlFilter.get gives it.
        /// </summary>
        public String p(Expression<Func<K, object>> memberExpression)
        {
            var body = memberExpression.Body is UnaryExpression ? ((UnaryExpression)memberExpression.Body).Operand : memberExpression.Body;
            return SqlFilter.parameter(((MemberExpression)body).Member);
        }
        #endregion

        #region sql
        private String table { get { return tbl.TABLE_ALIAS; } }
        private String from(bool isJoin) { return isJoin && join.isNotEmpty() ? join : tbl.TABLE_ALIAS; }
        private String fields { get { return select.isNotEmpty() ? select : tbl.allFields(); } }
        private String whereClause { get { return where.isNotEmpty() ? " WHERE " + where : String.Empty; } }
        private String groupClause { get { return " GROUP BY " + groupby + (having.isNotEmpty() ? " HAVING " + having : String.Empty); } }
        private String orderClause { get { return " ORDER BY " + (orderby.isNotEmpty() ? orderby : "(SELECT NULL)"); } }
        private String pagination { get { return " " + SqlFunction.getPagination(skip, take); } }

        /// <summary>
        /// The alias of the record's table, the part of TABLE_ALIAS after " AS ".
        /// </summary>
        private String alias
        {
            get
            {
                int i = table.LastIndexOf(" AS ", StringComparison.OrdinalIgnoreCase);
                return i < 0 ? table : table.Substring(i + 4).Trim();
            }
        }

        private String sqlSelect(bool isJoin, bool top1 = false, String tail = "")
        {
            return "SELECT " + (top1 ? "TOP(1) " : String.Empty) + fields + " FROM " + from(isJoin) + whereClause + tail;
        }
        #endregion

        #region reading
        public T fill(SqlDataReader dr, K index = null)
        {
            return (index ?? tbl).fill(dr);
        }

        public T fillJoin(SqlDataReader dr, K index = null)
        {
            return (index ?? tbl).fillJoin(dr);
        }

        public void buildIndex(SqlDataReader dr, String alias = null, K record = null)
        {
            (record ?? tbl).buildIndex(dr, alias);
        }

        public void buildIndexJoin(SqlDataReader dr, String alias = null, K record = null)
        {
            (record ?? tbl).buildIndexJoin(dr, alias);
        }

        private List<T> read(String sql, bool isJoin)
        {
            var list = new List<T>();
            using (SqlDataReader dr = db.executeQuery(sql, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    if (isJoin) buildIndexJoin(dr); else buildIndex(dr);
                    while (dr.Read())
                        list.Add(isJoin ? fillJoin(dr) : fill(dr));
                }
            }
            return list;
        }

        /// <summary>
        /// The first row, or an empty T when none matches, never null.
        /// </summary>
        private T readOne(String sql, bool isJoin)
        {
            return read(sql, isJoin).FirstOrDefault() ?? Activator.CreateInstance<T>();
        }

        private object scalar(String sql)
        {
            object o = db.executeScalar(sql, param.ToArray());
            return o is DBNull ? null : o;
        }
        #endregion

        #region get
        public T get() { return readOne(sqlSelect(false, true), false); }
        public T getOrderBy() { return readOne(sqlSelect(false, true, orderClause), false); }
        public T getJoin() { return readOne(sqlSelect(true, true), true); }
        #endregion

        #region list
        public List<T> list() { return read(sqlSelect(false), false); }
        public List<T> listAll() { return read("SELECT " + fields + " FROM " + table, false); }
        public List<T> listOrderBy() { return read(sqlSelect(false, false, orderClause), false); }
        public List<T> listPagination() { return read(sqlSelect(false, false, orderClause + pagination), false); }
        public List<T> listOrderByPagination() { return listPagination(); }
        public List<T> listGroupByOrderBy() { return read(sqlSelect(false, false, groupClause + orderClause), false); }

        public List<T> listJoin() { return read(sqlSelect(true), true); }
        public List<T> listAllJoin() { return read("SELECT " + fields + " FROM " + from(true), true); }
        public List<T> listJoinOrderBy() { return read(sqlSelect(true, false, orderClause), true); }
        public List<T> listJoinOrderByPagination() { return read(sqlSelect(true, false, orderClause + pagination), true); }
        public List<T> listJoinGroupBy() { return read(sqlSelect(true, false, groupClause), true); }
        public List<T> listJoinGroupOrderBy() { return read(sqlSelect(true, false, groupClause + orderClause), true); }

        /// <summary>
        /// The Guids of the first column of SELECT field FROM join.
        /// </summary>
        public List<Guid> listJoinField()
        {
            var list = new List<Guid>();
            using (SqlDataReader dr = db.executeQuery("SELECT " + field + " FROM " + from(true) + whereClause, param.ToArray()))
                while (dr.Read())
                    list.Add(dr.toGuid(0));
            return list;
        }
        #endregion

        #region write
        public void insert(T obj)
        {
            db.executeNonQuery("INSERT INTO " + tbl.TABLE_NAME + " (" + tbl.allInsert() + ") VALUES (" + tbl.allInsertValues() + ")", tbl.getParameters(obj));
        }

        /// <summary>
        /// Rewrites every column of the row that tbl.PK names.
        /// </summary>
        public void update(T obj)
        {
            db.executeNonQuery("UPDATE " + tbl.TABLE_NAME + " SET " + tbl.allUpdateValues() + " WHERE " + tbl.PK, tbl.getParameters(obj));
        }

        /// <summary>
        /// UPDATE alias SET field FROM table WHERE where, so where may name columns with or without
        /// the table alias.
        /// </summary>
        public void updateField()
        {
            db.executeNonQuery("UPDATE " + alias + " SET " + field + " FROM " + table + " WHERE " + where, param.ToArray());
        }

        public void updateFieldFromJoin()
        {
            db.executeNonQuery("UPDATE " + alias + " SET " + field + " FROM " + from(true) + " WHERE " + where, param.ToArray());
        }

        /// <summary>
        /// updateField whose field ends in an OUTPUT clause; returns the value it outputs.
        /// </summary>
        public int updateFieldOutput()
        {
            return scalar("UPDATE " + alias + " SET " + field + " FROM " + table + " WHERE " + where).toInt();
        }

        public void del()
        {
            db.executeNonQuery("DELETE " + alias + " FROM " + table + " WHERE " + where, param.ToArray());
        }

        public void delAll()
        {
            db.executeNonQuery("DELETE FROM " + tbl.TABLE_NAME, param.ToArray());
        }
        #endregion

        #region scalars
        public int count()
        {
            return scalar("SELECT COUNT(*) FROM " + table + whereClause).toInt();
        }

        public bool exists() { return count() > 0; }
        public bool notExists() { return !exists(); }

        public bool existsJoin()
        {
            return scalar("SELECT COUNT(*) FROM " + from(true) + whereClause).toInt() > 0;
        }

        /// <summary>
        /// The largest value of field among the rows of where, 0 when there is none.
        /// </summary>
        public int getLast() { return scalar("SELECT ISNULL(MAX(" + field + "), 0) FROM " + table + whereClause).toInt(); }
        public int getLastAll() { return scalar("SELECT ISNULL(MAX(" + field + "), 0) FROM " + table).toInt(); }
        public Int64 getLastLong() { return Convert.ToInt64(scalar("SELECT ISNULL(MAX(" + field + "), 0) FROM " + table + whereClause)); }

        public DateTime getLastDateTime()
        {
            object o = scalar("SELECT MAX(" + field + ") FROM " + table + whereClause);
            return o == null ? DateTime.MinValue : Convert.ToDateTime(o);
        }

        /// <summary>
        /// field of the first row as text, String.Empty when there is none or it is NULL.
        /// </summary>
        public String execScalar()
        {
            object o = scalar("SELECT TOP(1) " + field + " FROM " + table + whereClause);
            return o == null ? String.Empty : o.ToString();
        }

        /// <summary>
        /// field of the first row as a Guid, Guid.Empty when there is none or it is NULL.
        /// </summary>
        public Guid execScalarGuid()
        {
            object o = scalar("SELECT TOP(1) " + field + " FROM " + table + whereClause);
            return o == null ? Guid.Empty : o.toGuid();
        }

        public bool execScalarBool()
        {
            object o = scalar("SELECT TOP(1) " + field + " FROM " + table + whereClause);
            return o != null && Convert.ToBoolean(o);
        }

        public decimal execScalarDecimal()
        {
            object o = scalar("SELECT " + field + " FROM " + table + whereClause);
            return o == null ? 0m : Convert.ToDecimal(o);
        }

        public decimal execScalarJoin()
        {
            object o = scalar("SELECT " + field + " FROM " + from(true) + whereClause);
            return o == null ? 0m : Convert.ToDecimal(o);
        }
        #endregion
    }
}
