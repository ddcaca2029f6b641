/*
 * Builds SqlParameter objects for SQL Server commands, either singly or wrapped in one-element
 * arrays for the IDbParameterCore list methods. Every public entry point funnels into one of two
 * protected createParameter overloads: one lets SqlParameter infer the SqlDbType from the value,
 * the other fixes the type explicitly. The generic create overloads take the parameter name from a
 * lambda over a record member through SqlFilter.get.
 */
using DALCore.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace DALCore.Databases.SqlRecords
{
    public class SqlDbParameter : IDbParameterCore
    {
        /// <summary>
        /// Wraps the single parameter in a one-element array so a lone name/value pair fits where a
        /// parameter list is expected.
        /// </summary>
        public SqlParameter[] createParameterList(string paramName, Object paramValue)
        {
            return new SqlParameter[] { createParameter(paramName, paramValue) };
        }

        public SqlParameter[] createParameterList(string paramName, SqlDbType type, Object paramValue)
        {
            return new SqlParameter[] { createParameter(paramName, type, paramValue) };
        }

        /// <summary>
        /// The parameter returned gets its SqlDbType
        /// inferred by SqlParameter from the value.
        /// </summary>
        protected static SqlParameter createParameter(String paramName, Object paramValue)
        {
            SqlParameter parametro = new SqlParameter(paramName, paramValue);
            parametro.Value = paramValue;
            return parametro;
        }

        /// <summary>
        /// The constructor receives only the name and type, so the value is assigned separately;
        /// the given type stays fixed whatever the value's runtime type.
        /// </summary>
        protected static SqlParameter createParameter(String paramName, SqlDbType type, Object paramValue)
        {
            SqlParameter parametro = new SqlParameter(paramName, type);
            parametro.Value = paramValue;
            return parametro;
        }

        public static SqlParameter create(string paramName, SqlDbType type, object paramValue)
        {
            return createParameter(paramName, type, paramValue);
        }

        /// <summary>
        /// The parameter of a record field, named as SqlFilter.get names it.
        /// </summary>
        public static SqlParameter create<T>(Expression<Func<T>> memberExpression, SqlDbType type, object paramValue)
        {
            return createParameter(SqlFilter.get(memberExpression), type, paramValue);
        }

        /// <summary>
        /// The parameter of a record field with an alias suffix, named as SqlFilter.get(field, alias).
        /// </summary>
        public static SqlParameter create<T>(Expression<Func<T>> memberExpression, string alias, SqlDbType type, object paramValue)
        {
            return createParameter(SqlFilter.get(memberExpression, alias), type, paramValue);
        }

        /// <summary>
        /// Integer names match exactly and case-sensitively, in both CLR and keyword spellings, so
        /// "INT32" throws. The other types match a case-insensitive prefix: "DateTime" and
        /// "datetime2" both give DateTime, and "bool" and "Boolean" both give Bit. Any name not
        /// matched throws.
        /// </summary>
        private static SqlDbType getTypeSql(String type)
        {
            if (type.Equals("Int32") || type.Equals("int"))
                return SqlDbType.Int;
            else if (type.Equals("Int64") || type.Equals("long"))
                return SqlDbType.BigInt;
            else if (type.Equals("Int16") || type.Equals("short"))
                return SqlDbType.SmallInt;
            else if (type.ToLower().StartsWith("byte"))
                return SqlDbType.VarBinary;
            else if (type.ToLower().StartsWith("boo"))
                return SqlDbType.Bit;
            else if (type.ToLower().StartsWith("date"))
                return SqlDbType.DateTime;
            else if (type.ToLower().StartsWith("decimal"))
                return SqlDbType.Decimal;
            else if (type.ToLower().StartsWith("guid"))
                return SqlDbType.UniqueIdentifier;
            else if (type.ToLower().StartsWith("string"))
                return SqlDbType.VarChar;
            throw new Exception("Não foi possível identificar o tipo de dados para o banco");
        }
    }
}
