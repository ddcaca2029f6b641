/*
 * Abstract base for per-table mappers of row class T. It declares the table name, alias and key,
 * the insert and update SQL fragments and parameters, and the reading of T from a SqlDataReader,
 * either plain or joined.
 */
using DALCore.Interfaces;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;

namespace DALCore.Databases
{
    public abstract class DataRecord<T> : DALCore.Interfaces.IDataRecord where T:class
    {
        public abstract string TABLE_NAME { get; }
        public abstract string TABLE_ALIAS { get; }
        public abstract string PK { get; }

        public abstract SqlParameter[] getParameters(T obj);
        public abstract string allInsert();
        public abstract string allInsertValues();
        public abstract string allUpdateValues();

        public abstract T fill(SqlDataReader dr);
        public abstract T fillJoin(SqlDataReader dr);

        public abstract void buildIndex(SqlDataReader dr, string alias = null);
        public abstract void buildIndexJoin(SqlDataReader dr, string alias = null);
        public abstract string allFields(string alias = null);

        /// <summary>
        /// Appends the alias to TABLE_ALIAS, so "u" with alias "2" gives "u2". A null alias leaves
        /// TABLE_ALIAS unchanged.
        /// </summary>
        public virtual string customTable_Alias(string alias) { return TABLE_ALIAS + alias; }

        public virtual string customField_Alias(string alias)
        {
            // The declaring type is DataRecord<T> itself, not the subclass, so every mapper that
            // does not override this gets the same prefix.
            return MethodBase.GetCurrentMethod().DeclaringType.Name + alias;
        }
    }
}
