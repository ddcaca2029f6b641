/*
 * Turns a lambda that reads a record member, such as () => obj.Name, into SQL text built from the
 * member's reflected type name, an optional alias suffix and the member name. Each method casts
 * the lambda body to MemberExpression, so a body that is not a plain member access throws
 * InvalidCastException.
 */
using System;
using System.Linq.Expressions;

namespace DALCore.Databases.SqlRecords
{
    public class SqlField
    {
        public static String onlyField<T>(Expression<Func<T>> memberExpression)
        {
            var expression = (MemberExpression)memberExpression.Body;
            var nome = expression.Member;
            return nome.Name + "";
        }

        /// <summary>
        /// For member Name of class Customer with alias "2" this yields "Customer2.Name AS
        /// Customer2_Name". A null alias concatenates as empty, giving "Customer.Name AS
        /// Customer_Name".
        /// </summary>
        public static String get<T>(Expression<Func<T>> memberExpression, string alias = null)
        {
            var expression = (MemberExpression)memberExpression.Body;
            var nome = expression.Member;
            return nome.ReflectedType.Name + alias + "." + nome.Name + " AS " + nome.ReflectedType.Name + alias + "_" + nome.Name;
        }

        public static String onlyAlias<T>(Expression<Func<T>> memberExpression, string alias = null)
        {
            var expression = (MemberExpression)memberExpression.Body;
            var nome = expression.Member;
            return nome.ReflectedType.Name + alias + "_" + nome.Name;
        }

        public static String tableAndField<T>(Expression<Func<T>> memberExpression, string alias = null)
        {
            var expression = (MemberExpression)memberExpression.Body;
            var nome = expression.Member;
            return nome.ReflectedType.Name + alias + "." + nome.Name;
        }

        public static String asTableAndField<T>(Expression<Func<T>> memberExpression, string alias = null)
        {
            var expression = (MemberExpression)memberExpression.Body;
            var nome = expression.Member;
            return nome.ReflectedType.Name + alias + "_" + nome.Name;
        }

        /// <summary>
        /// Returns only the table part, such as "Customer2", which is the same prefix the other
        /// methods put before the dot or underscore.
        /// </summary>
        public static String onlyTableAlias<T>(Expression<Func<T>> memberExpression, string alias = null)
        {
            var expression = (MemberExpression)memberExpression.Body;
            var nome = expression.Member;
            return nome.ReflectedType.Name + alias;
        }
    }
}
