/*
 * Builds SQL Server expression fragments as plain strings from lambda member accesses such as ()
 * => obj.Prop. Each method casts the lambda body to MemberExpression and writes the column as
 * ReflectedType name + alias + "." + member name, so type Pessoa with alias "2" and member Nome
 * gives Pessoa2.Nome. The aggregate and REPLACE builders can append "AS Type+alias_Member".
 * getIndex looks up that same underscore form in a SqlDataReader, so a column built here and read
 * back later must use the same alias on both calls.
 */
using DALCore.Interfaces;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;

namespace DALCore.Databases.SqlRecords
{
    public class SqlFunction
    {
        /// <summary>
        /// MIN is wrapped in ISNULL(..., 0) unless includeIsNull is false, so an empty group yields
        /// 0 instead of NULL: () =&gt; p.Idade on Pessoa with no alias gives
        /// ISNULL(MIN(Pessoa.Idade), 0). The lambda body must be a plain member access, or the cast
        /// throws InvalidCastException.
        /// </summary>
        public static String getMinimo<T>(Expression<Func<T>> memberExpression, String alias = null, bool includeIsNull = true)
        {
            var propertyInfo = ((MemberExpression)memberExpression.Body).Member;
            return (includeIsNull ? "ISNULL(" : String.Empty) + "MIN(" + propertyInfo.ReflectedType.Name + alias + "." + propertyInfo.Name + ")" + (includeIsNull ? ", 0)" : String.Empty);
        }

        /// <summary>
        /// Same shape as getMinimo but with MAX; unlike the overload below, no AS alias is ever
        /// added.
        /// </summary>
        public static String getMaximo<T>(Expression<Func<T>> memberExpression, String alias = null, bool includeIsNull = true)
        {
            var propertyInfo = ((MemberExpression)memberExpression.Body).Member;
            return (includeIsNull ? "ISNULL(" : String.Empty) + "MAX(" + propertyInfo.ReflectedType.Name + alias + "." + propertyInfo.Name + ")" + (includeIsNull ? ", 0)" : String.Empty);
        }

        /// <summary>
        /// aliasField only names the result column, and only when customAlias is empty; the value
        /// itself comes from memberExpression or from the raw field text.
        /// </summary>
        public static String getMaximo<T>(Expression<Func<T>> aliasField, Expression<Func<T>> memberExpression = null, String alias = null, String field = "", bool insertNullValidation = true, String customAlias = "", bool createAlias = true)
        {
            var field_ = String.Empty;

            // Exactly one source is allowed: field is taken verbatim, memberExpression is rendered
            // as Type+alias.Member, and giving both or neither throws.
            if (memberExpression == null && !String.IsNullOrEmpty(field))
                field_ = field;
            else if (memberExpression != null && String.IsNullOrEmpty(field))
            {
                var memberExpressionInfo = ((MemberExpression)memberExpression.Body).Member;
                field_ = memberExpressionInfo.ReflectedType.Name + alias + "." + memberExpressionInfo.Name;
            }
            else
                throw new Exception("Erro ao construir a função MAX");

            // aliasField is read only in this branch, so it must be non-null whenever customAlias
            // is empty; the default Pedido_Total is what getIndex(() => x.Total, dr) looks up.
            if (StringExtension.isEmpty(customAlias))
            {
                var propertyInfo = ((MemberExpression)aliasField.Body).Member;
                customAlias = propertyInfo.ReflectedType.Name + alias + "_" + propertyInfo.Name;
            }

            // Uses COALESCE where getMinimo uses ISNULL: field "Pedido.Valor" with aliasField
            // Pedido.Total gives COALESCE(MAX(Pedido.Valor), 0) AS Pedido_Total, and createAlias
            // false drops the " AS Pedido_Total" part.
            if (createAlias)
                return (insertNullValidation ? "COALESCE(" : String.Empty) + "MAX(" + field_ + ")" + (insertNullValidation ? ", 0)" : String.Empty) + " AS " + customAlias;
            else
                return (insertNullValidation ? "COALESCE(" : String.Empty) + "MAX(" + field_ + ")" + (insertNullValidation ? ", 0)" : String.Empty);
        }

        /// <summary>
        /// CAST to DATE drops the time of day, so grouping on the result buckets rows per calendar
        /// day.
        /// </summary>
        public static String castToDate<T>(Expression<Func<T>> memberExpression, String alias = null)
        {
            var propertyInfo = ((MemberExpression)memberExpression.Body).Member;
            return "CAST(" + propertyInfo.ReflectedType.Name + alias + "." + propertyInfo.Name + " AS DATE)";
        }

        /// <summary>
        /// Adding 100 before the string conversion pads single-digit hours: hour 7 becomes 107, and
        /// RIGHT(..., 2) keeps "07"; hour 15 gives 115 and then "15".
        /// </summary>
        public static String castToHour<T>(Expression<Func<T>> memberExpression, String alias = null)
        {
            var propertyInfo = ((MemberExpression)memberExpression.Body).Member;
            return "RIGHT(100 + DATEPART(HOUR, " + propertyInfo.ReflectedType.Name + alias + "." + propertyInfo.Name + ") , 2)";
        }

        /// <summary>
        /// DATEPART(DW) counts from the session's DATEFIRST setting, so the same date can map to
        /// different numbers under different settings.
        /// </summary>
        public static String castToDayOfTheWeek<T>(Expression<Func<T>> memberExpression, String alias = null)
        {
            var propertyInfo = ((MemberExpression)memberExpression.Body).Member;
            return "DATEPART(DW, " + propertyInfo.ReflectedType.Name + alias + "." + propertyInfo.Name + ")";
        }

        /// <summary>
        /// Finds the ordinal of the underscore alias Type+alias_Member written by this class's AS
        /// clauses; SqlDataReader.GetOrdinal throws IndexOutOfRangeException when no column has
        /// that name.
        /// </summary>
        public static int getIndex<T>(Expression<Func<T>> memberExpression, SqlDataReader dr, String alias = null)
        {
            var propertyInfo = ((MemberExpression)memberExpression.Body).Member;
            return dr.GetOrdinal(propertyInfo.ReflectedType.Name + alias + "_" + propertyInfo.Name);
        }

        /// <summary>
        /// take 0 means no paging and returns an empty string; skip 20, take 10 gives OFFSET 20
        /// ROWS FETCH NEXT 10 ROWS ONLY, which SQL Server accepts only after an ORDER BY.
        /// </summary>
        public static String getPagination(int skip, int take)
        {
            return take == 0 ? String.Empty : String.Format("OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY", skip, take);
        }

        /// <summary>
        /// Follows the getMaximo overload's rules with SUM: exactly one of memberExpression or
        /// field, the alias from aliasField unless customAlias is set, and COALESCE to 0 when no
        /// rows are summed.
        /// </summary>
        public static String getSum<T>(Expression<Func<T>> aliasField, Expression<Func<T>> memberExpression = null, String alias = null, String field = "", bool insertNullValidation = true, String customAlias = "", bool createAlias = true)
        {
            var field_ = String.Empty;

            if (memberExpression == null && !String.IsNullOrEmpty(field))
                field_ = field;
            else if (memberExpression != null && String.IsNullOrEmpty(field))
            {
                var memberExpressionInfo = ((MemberExpression)memberExpression.Body).Member;
                field_ = memberExpressionInfo.ReflectedType.Name + alias + "." + memberExpressionInfo.Name;
            }
            else
                throw new Exception("Erro ao construir a função SUM");

            if (StringExtension.isEmpty(customAlias))
            {
                var propertyInfo = ((MemberExpression)aliasField.Body).Member;
                customAlias = propertyInfo.ReflectedType.Name + alias + "_" + propertyInfo.Name;
            }

            if (createAlias)
                return (insertNullValidation ? "COALESCE(" : String.Empty) + "SUM(" + field_ + ")" + (insertNullValidation ? ", 0)" : String.Empty) + " AS " + customAlias;
            else
                return (insertNullValidation ? "COALESCE(" : String.Empty) + "SUM(" + field_ + ")" + (insertNullValidation ? ", 0)" : String.Empty);
        }

        /// <summary>
        /// COUNT already returns 0 over no rows, so there is no null wrapper, and the AS alias is
        /// always written.
        /// </summary>
        public static String getCount<T>(Expression<Func<T>> aliasField, Expression<Func<T>> memberExpression = null, String alias = null, String field = "", String customAlias = "")
        {
            var field_ = String.Empty;

            if (memberExpression == null && !String.IsNullOrEmpty(field))
                field_ = field;
            else if (memberExpression != null && String.IsNullOrEmpty(field))
            {
                var memberExpressionInfo = ((MemberExpression)memberExpression.Body).Member;
                field_ = memberExpressionInfo.ReflectedType.Name + alias + "." + memberExpressionInfo.Name;
            }
            else
                throw new Exception("Erro ao construir a função COUNT");

            if (StringExtension.isEmpty(customAlias))
            {
                var propertyInfo = ((MemberExpression)aliasField.Body).Member;
                customAlias = propertyInfo.ReflectedType.Name + alias + "_" + propertyInfo.Name;
            }

            return "COUNT(" + field_ + ") AS " + customAlias;
        }

        /// <summary>
        /// The result alias always comes from aliasField, with no custom override: field
        /// "Pessoa.Cpf", find "." and replace "" give REPLACE(Pessoa.Cpf,'.', '') AS plus
        /// aliasField's Type+alias_Member name.
        /// </summary>
        public static String replace<T>(String find, String replace, Expression<Func<T>> aliasField, Expression<Func<T>> memberExpression = null, String alias = null, String field = "", bool createAlias = true)
        {
            var field_ = String.Empty;

            if (memberExpression == null && !String.IsNullOrEmpty(field))
                field_ = field;
            else if (memberExpression != null && String.IsNullOrEmpty(field))
            {
                var memberExpressionInfo = ((MemberExpression)memberExpression.Body).Member;
                field_ = memberExpressionInfo.ReflectedType.Name + alias + "." + memberExpressionInfo.Name;
            }
            else
                throw new Exception("Erro ao construir a função REPLACE");

            var propertyInfo = ((MemberExpression)aliasField.Body).Member;

            // Escaping has to happen before the text is placed between quotes, or a quote inside
            // find or replace would end the literal early.
            find = escapeLiteral(find);
            replace = escapeLiteral(replace);

            if (createAlias)
                return "REPLACE(" + field_ + ",'" + find + "', '" + replace + "') AS " + propertyInfo.ReflectedType.Name + alias + "_" + propertyInfo.Name;
            else
                return "REPLACE(" + field_ + ",'" + find + "', '" + replace + "')";
        }

        /// <summary>
        /// Doubles each single quote, so O'Brien becomes O''Brien; null stays null and then
        /// concatenates as empty text.
        /// </summary>
        private static String escapeLiteral(String value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Joins three SQL fragments verbatim with no escaping, so text values must arrive already
        /// quoted: iif("x &gt; 0", "'S'", "'N'") gives IIF(x &gt; 0, 'S', 'N').
        /// </summary>
        public static String iif(String condition, String returnIfTrue, String returnIfFalse)
        {
            return "IIF(" + condition + ", " + returnIfTrue + ", " + returnIfFalse + ")";
        }

        /// <summary>
        /// CAST makes the whole query fail on a value that is not a number, whereas
        /// tryParseBigInt's TRY_PARSE expects string input and returns NULL for it.
        /// </summary>
        public static String castBigInt<T>(Expression<Func<T>> memberExpression, String alias = null)
        {
            var propertyInfo = ((MemberExpression)memberExpression.Body).Member;
            return "CAST(" + propertyInfo.ReflectedType.Name + alias + "." + propertyInfo.Name + " AS BIGINT)";
        }

        public static String tryParseBigInt<T>(Expression<Func<T>> memberExpression, String alias = null)
        {
            var propertyInfo = ((MemberExpression)memberExpression.Body).Member;
            return "TRY_PARSE(" + propertyInfo.ReflectedType.Name + alias + "." + propertyInfo.Name + " AS BIGINT)";
        }
    }
}
