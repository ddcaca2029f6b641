/*
 * Renders ORDER BY items from lambda member accesses as ASC or DESC, padded with spaces on both
 * sides so several can be joined directly.
 */
using DALCore.Interfaces;
using System;
using System.Linq.Expressions;

namespace DALCore.Databases.SqlRecords
{
    public class SqlOrderBy
    {
        /// <summary>
        /// Orders by the table column, so () =&gt; p.Nome on Pessoa with alias "2" gives "
        /// Pessoa2.Nome ASC ".
        /// </summary>
        public static String ascending<T>(Expression<Func<T>> memberExpression, String alias = null)
        {
            var propertyInfo = ((MemberExpression)memberExpression.Body).Member;
            return " " + propertyInfo.ReflectedType.Name + alias + "." + propertyInfo.Name + " ASC ";
        }

        /// <summary>
        /// The OnlyField variants write the underscore name Type+alias_Member plus aliasField,
        /// which matches an AS alias built by SqlFunction rather than a table column, as in "
        /// Pedido_Total ASC ".
        /// </summary>
        public static String ascendingOnlyField<T>(Expression<Func<T>> memberExpression, String alias = null, String aliasField = null)
        {
            var propertyInfo = ((MemberExpression)memberExpression.Body).Member;
            return " " + propertyInfo.ReflectedType.Name + alias + "_" + propertyInfo.Name + aliasField + " ASC ";
        }

        public static String descending<T>(Expression<Func<T>> memberExpression, String alias = null)
        {
            var propertyInfo = ((MemberExpression)memberExpression.Body).Member;
            return " " + propertyInfo.ReflectedType.Name + alias + "." + propertyInfo.Name + " DESC ";
        }

        public static String descendingOnlyField<T>(Expression<Func<T>> memberExpression, String alias = null, string aliasField = null)
        {
            var propertyInfo = ((MemberExpression)memberExpression.Body).Member;
            return " " + propertyInfo.ReflectedType.Name + alias + "_" + propertyInfo.Name + aliasField + " DESC ";
        }
    }
}
