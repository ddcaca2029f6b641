using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using Util.Extensions;

namespace DALCore.Databases.SqlRecords
{
    /// <summary>
    /// Builds WHERE conditions from field expressions, named like SqlField: the column is the
    /// ReflectedType name plus the alias suffix, "." and the member name (Type+alias.Member). Every
    /// value travels as a parameter. Conditions on one value use the parameter that get names
    /// ("@" + record name without "CoreDR" + "_" + member + alias + IN + fieldName), and the caller
    /// adds it to the repository's param list. Conditions on several values (IN lists, likeAll words,
    /// lenEqual) hold them in named parameters of their own, which Database adds to the command whose
    /// text names them.
    /// </summary>
    public static class SqlFilter
    {
        /// <summary>Suffixes of the start and end parameters of between.</summary>
        public const string IN = "IN";
        public const string FN = "FN";

        public static class Between
        {
            public const string IN = SqlFilter.IN;
            public const string END = SqlFilter.FN;
        }

        #region names
        private static MemberInfo member<T>(Expression<Func<T>> memberExpression)
        {
            var body = memberExpression.Body;
            if (body is UnaryExpression)
                body = ((UnaryExpression)body).Operand;
            return ((MemberExpression)body).Member;
        }

        private static string column(MemberInfo m, string alias, bool isAlias = true)
        {
            return isAlias ? m.ReflectedType.Name + alias + "." + m.Name : m.Name;
        }

        /// <summary>
        /// Parameter name of a record field given by its MemberInfo, as get names it.
        /// </summary>
        internal static string parameter(MemberInfo m)
        {
            return parameter(m.ReflectedType.Name, m.Name, null, null, null);
        }

        private static string parameter(string record, string name, string alias, string IN, string fieldName)
        {
            if (record.EndsWith("CoreDR"))
                record = record.Substring(0, record.Length - "CoreDR".Length);
            return "@" + record + "_" + name + alias + IN + fieldName;
        }

        /// <summary>
        /// Parameter name of a field, e.g. "@Banco_Codigo" for BancoCoreDR.Codigo.
        /// </summary>
        public static String get<T>(Expression<Func<T>> memberExpression)
        {
            return get(memberExpression, null);
        }

        /// <summary>
        /// Parameter name of a field with suffixes, "@Banco_CodigoIN" with alias or IN "IN". The
        /// alias and IN suffixes are joined, so get(f, "IN") and get(f, null, "IN") name the same
        /// parameter.
        /// </summary>
        public static String get<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null, String fieldName = null)
        {
            var m = member(memberExpression);
            return parameter(m.ReflectedType.Name, m.Name, alias, IN, fieldName);
        }

        /// <summary>
        /// Parameter name of an entity property, the same name get gives for the record field of that
        /// property: nameof&lt;Movimento_Produto&gt;(x =&gt; x.Ide) matches get(() =&gt; Ide) in
        /// Movimento_ProdutoCoreDR. It is an extension method so that "using static SqlFilter" does
        /// not hide the nameof operator.
        /// </summary>
        public static String nameof<T>(this Expression<Func<T, object>> memberExpression, String alias = null, String IN = null)
        {
            var body = memberExpression.Body;
            if (body is UnaryExpression)
                body = ((UnaryExpression)body).Operand;
            return parameter(typeof(T).Name, ((MemberExpression)body).Member.Name, alias, IN, null);
        }

        public static String parenteses(String filter)
        {
            return "(" + filter + ")";
        }

        private static string compare<T>(Expression<Func<T>> memberExpression, string op, string alias, string IN, bool isAlias = true, string fieldName = null)
        {
            var m = member(memberExpression);
            return column(m, alias, isAlias) + " " + op + " " + parameter(m.ReflectedType.Name, m.Name, alias, IN, fieldName);
        }

        private static string compareOnlyField<T>(Expression<Func<T>> memberExpression, string op, string alias, string IN)
        {
            return compare(memberExpression, op, alias, IN, false);
        }
        #endregion

        #region one value
        /// <summary>
        /// Type+alias.Member = @parameter. isAlias false drops the table, and charsToReplace strips
        /// each string from the column before comparing.
        /// </summary>
        public static String equal<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null, bool isAlias = true, List<string> charsToReplace = null)
        {
            var m = member(memberExpression);
            return replaceChars(column(m, alias, isAlias), charsToReplace) + " = " + parameter(m.ReflectedType.Name, m.Name, alias, IN, null);
        }

        /// <summary>
        /// Member = @parameter without the table, as written in SET lists and in single-table WHEREs;
        /// the alias only suffixes the parameter ("old" gives @..._Memberold).
        /// </summary>
        public static String equalOnlyField<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            return compareOnlyField(memberExpression, "=", alias, IN);
        }

        public static String notEqual<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null, bool isAlias = true)
        {
            return compare(memberExpression, "<>", alias, IN, isAlias);
        }

        public static String notEqualOnlyField<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            return compareOnlyField(memberExpression, "<>", alias, IN);
        }

        public static String greater<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            return compare(memberExpression, ">", alias, IN);
        }

        public static String greaterOnlyField<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            return compareOnlyField(memberExpression, ">", alias, IN);
        }

        public static String greaterEqual<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            return compare(memberExpression, ">=", alias, IN);
        }

        public static String greaterEqualOnlyField<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            return compareOnlyField(memberExpression, ">=", alias, IN);
        }

        public static String less<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            return compare(memberExpression, "<", alias, IN);
        }

        public static String lessEqual<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            return compare(memberExpression, "<=", alias, IN);
        }

        /// <summary>
        /// Column LIKE @parameter; the caller puts the wildcards in the value. searchPorFil compares
        /// upper-cased, charsToReplace strips each string from the column first, and a searchEnd that
        /// is not empty is appended to the value in SQL (@parameter + @searchEnd, "%" for a prefix match).
        /// </summary>
        public static String like<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null, bool searchPorFil = false, List<string> charsToReplace = null, String searchEnd = null)
        {
            var m = member(memberExpression);
            var field = replaceChars(column(m, alias), charsToReplace);
            var param = parameter(m.ReflectedType.Name, m.Name, alias, IN, null);
            if (!String.IsNullOrEmpty(searchEnd))
                param = param + " + " + value(searchEnd);
            return searchPorFil ? "UPPER(" + field + ") LIKE UPPER(" + param + ")" : field + " LIKE " + param;
        }

        /// <summary>
        /// like with an alias and searchPorFil, no parameter suffix.
        /// </summary>
        public static String like<T>(Expression<Func<T>> memberExpression, String alias, bool searchPorFil)
        {
            return like(memberExpression, alias, null, searchPorFil);
        }

        public static String upperEqual<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            var m = member(memberExpression);
            return "UPPER(" + column(m, alias) + ") = " + parameter(m.ReflectedType.Name, m.Name, alias, IN, null);
        }

        public static String upperEqualOnlyField<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            var m = member(memberExpression);
            return "UPPER(" + m.Name + ") = " + parameter(m.ReflectedType.Name, m.Name, alias, IN, null);
        }

        /// <summary>
        /// Compares ignoring case and accents.
        /// </summary>
        public static String collateEqual<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            var m = member(memberExpression);
            return column(m, alias) + " COLLATE Latin1_General_CI_AI = " + parameter(m.ReflectedType.Name, m.Name, alias, IN, null) + " COLLATE Latin1_General_CI_AI";
        }

        /// <summary>
        /// SUBSTRING(Member, start, length) = @parameter, with start 1-based as in SQL Server.
        /// </summary>
        public static String subStringEqualOnlyField<T>(Expression<Func<T>> memberExpression, int start, int length, String alias = null, String IN = null)
        {
            var m = member(memberExpression);
            return "SUBSTRING(" + m.Name + ", " + value(start) + ", " + value(length) + ") = " + parameter(m.ReflectedType.Name, m.Name, alias, IN, null);
        }

        public static String monthEqual<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            return datePart("MONTH", memberExpression, "=", alias, IN);
        }

        public static String yearEqual<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            return datePart("YEAR", memberExpression, "=", alias, IN);
        }

        public static String yearGreater<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            return datePart("YEAR", memberExpression, ">", alias, IN);
        }

        private static string datePart<T>(string part, Expression<Func<T>> memberExpression, string op, string alias, string IN)
        {
            var m = member(memberExpression);
            return part + "(" + column(m, alias) + ") " + op + " " + parameter(m.ReflectedType.Name, m.Name, alias, IN, null);
        }

        /// <summary>
        /// Compares the date part only, so any time on that day matches.
        /// </summary>
        public static String equalOnlyDate<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null, String fieldName = null)
        {
            return onlyDate(memberExpression, "=", alias, IN, fieldName);
        }

        public static String greaterEqualOnlyDate<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            return onlyDate(memberExpression, ">=", alias, IN, null);
        }

        public static String lessEqualOnlyDate<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            return onlyDate(memberExpression, "<=", alias, IN, null);
        }

        /// <summary>
        /// Compares the time of day only, so the date part of either side plays no part.
        /// </summary>
        public static String greaterEqualOnlyTime<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            var m = member(memberExpression);
            return "CAST(" + column(m, alias) + " AS TIME) >= CAST(" + parameter(m.ReflectedType.Name, m.Name, alias, IN, null) + " AS TIME)";
        }

        public static String lessEqualOnlyTime<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            var m = member(memberExpression);
            return "CAST(" + column(m, alias) + " AS TIME) <= CAST(" + parameter(m.ReflectedType.Name, m.Name, alias, IN, null) + " AS TIME)";
        }

        /// <summary>
        /// True where the column, a set of flags, holds every flag of the parameter:
        /// (Column &amp; @parameter) = @parameter.
        /// </summary>
        public static String checkBitwise<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = null)
        {
            var m = member(memberExpression);
            var param = parameter(m.ReflectedType.Name, m.Name, alias, IN, null);
            return "(" + column(m, alias) + " & " + param + ") = " + param;
        }

        private static string onlyDate<T>(Expression<Func<T>> memberExpression, string op, string alias, string IN, string fieldName)
        {
            var m = member(memberExpression);
            return "CAST(" + column(m, alias) + " AS DATE) " + op + " CAST(" + parameter(m.ReflectedType.Name, m.Name, alias, IN, fieldName) + " AS DATE)";
        }
        #endregion

        #region two values
        /// <summary>
        /// Column BETWEEN @...IN AND @...FN, both ends included.
        /// </summary>
        public static String between<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = SqlFilter.IN, String FN = SqlFilter.FN)
        {
            var m = member(memberExpression);
            return column(m, alias) + " BETWEEN " + parameter(m.ReflectedType.Name, m.Name, alias, IN, null) + " AND " + parameter(m.ReflectedType.Name, m.Name, alias, FN, null);
        }

        /// <summary>
        /// between with only the parameter suffixes, no alias: String_Conector names the start
        /// parameter's suffix and EqualEnd the end's.
        /// </summary>
        public static String between<T>(Expression<Func<T>> memberExpression, String String_Conector, String EqualEnd)
        {
            return between(memberExpression, (String)null, String_Conector, EqualEnd);
        }

        /// <summary>
        /// between whose alias comes from an expression; () =&gt; null means no alias. isAlias false
        /// drops the table from the column.
        /// </summary>
        public static String between<T>(Expression<Func<T>> memberExpression, Expression<Func<object>> alias, String IN, String FN, bool isAlias = true)
        {
            var m = member(memberExpression);
            string alias_ = alias == null ? null : alias.Compile()()?.ToString();
            return column(m, alias_, isAlias) + " BETWEEN " + parameter(m.ReflectedType.Name, m.Name, alias_, IN, null) + " AND " + parameter(m.ReflectedType.Name, m.Name, alias_, FN, null);
        }

        /// <summary>
        /// Compares the date parts, so the whole end day is included.
        /// </summary>
        public static String betweenOnlyDate<T>(Expression<Func<T>> memberExpression, String alias = null, String IN = SqlFilter.IN, String FN = SqlFilter.FN)
        {
            var m = member(memberExpression);
            return "CAST(" + column(m, alias) + " AS DATE) BETWEEN CAST(" + parameter(m.ReflectedType.Name, m.Name, alias, IN, null) + " AS DATE) AND CAST(" + parameter(m.ReflectedType.Name, m.Name, alias, FN, null) + " AS DATE)";
        }

        public static String betweenOnlyDate<T>(Expression<Func<T>> memberExpression, String IN, String FN)
        {
            return betweenOnlyDate(memberExpression, (String)null, IN, FN);
        }
        #endregion

        #region no value
        public static String isNull<T>(Expression<Func<T>> memberExpression, String alias = null)
        {
            return column(member(memberExpression), alias) + " IS NULL";
        }

        public static String isNotNull<T>(Expression<Func<T>> memberExpression, String alias = null)
        {
            return column(member(memberExpression), alias) + " IS NOT NULL";
        }

        /// <summary>
        /// True where the column holds a whole number.
        /// </summary>
        public static String tryParseBigInt<T>(Expression<Func<T>> memberExpression, String alias = null)
        {
            return "TRY_PARSE(" + column(member(memberExpression), alias) + " AS BIGINT) IS NOT NULL";
        }
        #endregion

        #region list of values
        public static String lenEqual<T>(Expression<Func<T>> memberExpression, int length, String alias = null)
        {
            return "LEN(" + column(member(memberExpression), alias) + ") = " + value(length);
        }

        public static String inForString<T>(Expression<Func<T>> memberExpression, IEnumerable<string> values, String alias = null)
        {
            return inList(column(member(memberExpression), alias), values, false);
        }

        public static String notInForString<T>(Expression<Func<T>> memberExpression, IEnumerable<string> values, String alias = null)
        {
            return inList(column(member(memberExpression), alias), values, true);
        }

        public static String inForInt<T>(Expression<Func<T>> memberExpression, IEnumerable<int> values, String alias = null)
        {
            return inList(column(member(memberExpression), alias), values, false);
        }

        public static String notInForInt<T>(Expression<Func<T>> memberExpression, IEnumerable<int> values, String alias = null)
        {
            return inList(column(member(memberExpression), alias), values, true);
        }

        public static String inForIntOnlyField<T>(Expression<Func<T>> memberExpression, IEnumerable<int> values)
        {
            return inList(member(memberExpression).Name, values, false);
        }

        public static String inIntOnlyField<T>(Expression<Func<T>> memberExpression, IEnumerable<int> values)
        {
            return inForIntOnlyField(memberExpression, values);
        }

        public static String inForGuid<T>(Expression<Func<T>> memberExpression, IEnumerable<Guid> values, String alias = null)
        {
            return inList(column(member(memberExpression), alias), values, false);
        }

        public static String notInForGuid<T>(Expression<Func<T>> memberExpression, IEnumerable<Guid> values, String alias = null)
        {
            return inList(column(member(memberExpression), alias), values, true);
        }

        public static String inForGuidOnlyField<T>(Expression<Func<T>> memberExpression, IEnumerable<Guid> values)
        {
            return inList(member(memberExpression).Name, values, false);
        }

        /// <summary>
        /// Column IN (@v1, @v2...). An empty list matches no row for IN and every row for NOT IN.
        /// </summary>
        private static string inList<V>(string field, IEnumerable<V> values, bool not)
        {
            var names = (values ?? Enumerable.Empty<V>()).Select(v => value(v)).ToList();
            if (names.Count == 0)
                return not ? "1 = 1" : "1 = 0";
            return field + (not ? " NOT IN (" : " IN (") + String.Join(", ", names) + ")";
        }

        /// <summary>
        /// Every word must appear somewhere in the column: (Column LIKE '%w1%' AND Column LIKE
        /// '%w2%'), each word a parameter. caracterCaseInsensitive compares upper-cased, customField
        /// (or concatField) replaces the column with a SQL expression (a CONCAT of columns),
        /// charsToReplace strips each string from the column, isAlias false drops the table.
        /// useOrCondition (or searchOR) lets any one word match instead of all of them. trimWords trims
        /// each word, removerEspeciais takes accents and other special characters out of the words and
        /// compares the column ignoring accents, upper upper-cases the words and the column. findInSet
        /// looks for each word as plain text (CHARINDEX, so % and _ in a word are no wildcards).
        /// searchEnd ends each pattern in place of "%" ("" matches words at the end of the column).
        /// An empty list matches every row, or none when selectAll is false.
        /// </summary>
        public static String likeAll<T>(Expression<Func<T>> memberExpression, IEnumerable<string> words, bool caracterCaseInsensitive = false, String alias = null, String customField = null, List<string> charsToReplace = null, bool isAlias = true,
                                         bool useOrCondition = false, bool trimWords = false, bool upper = false, bool removerEspeciais = false, bool selectAll = true,
                                         bool findInSet = false, String concatField = null, String searchEnd = "%", bool searchOR = false)
        {
            if (concatField.isNotEmpty())
                customField = concatField;
            var field = customField.isNotEmpty() ? customField : column(member(memberExpression), alias, isAlias);
            field = replaceChars(field, charsToReplace);
            if (caracterCaseInsensitive || upper)
                field = "UPPER(" + field + ")";
            if (removerEspeciais)
                field = field + " COLLATE Latin1_General_CI_AI";

            var list = (words ?? Enumerable.Empty<string>()).Where(w => w != null);
            if (trimWords)
                list = list.Select(w => w.Trim());
            if (removerEspeciais)
                list = list.Select(w => w.removeCaracteresEspeciais());
            if (upper)
                list = list.Select(w => w.ToUpper());

            var conditions = list
                .Where(w => w.isNotEmpty())
                .Select(w => findInSet
                    ? "CHARINDEX(" + (caracterCaseInsensitive ? "UPPER(" + value(w) + ")" : value(w)) + ", " + field + ") > 0"
                    : field + " LIKE " + (caracterCaseInsensitive ? "UPPER(" + value("%" + w + searchEnd) + ")" : value("%" + w + searchEnd)))
                .ToList();
            if (conditions.Count == 0)
                return selectAll ? "1 = 1" : "1 = 0";
            return "(" + String.Join(useOrCondition || searchOR ? " OR " : " AND ", conditions) + ")";
        }

        private static string replaceChars(string field, List<string> charsToReplace)
        {
            if (charsToReplace != null)
                foreach (var c in charsToReplace)
                    field = "REPLACE(" + field + ", " + value(c) + ", '')";
            return field;
        }
        #endregion

        #region values held for the command
        private const int MAX_VALUES = 5000;
        private static long counter;
        [ThreadStatic] private static Dictionary<string, SqlParameter> values;
        [ThreadStatic] private static Queue<string> order;

        /// <summary>
        /// Holds a value in a new parameter of a name used once (@SqlFilter_n) and returns the name.
        /// The oldest held values are dropped past MAX_VALUES, so a filter built and never run does
        /// not pile up.
        /// </summary>
        private static string value(object v)
        {
            if (values == null)
            {
                values = new Dictionary<string, SqlParameter>();
                order = new Queue<string>();
            }
            var name = "@SqlFilter_" + System.Threading.Interlocked.Increment(ref counter);
            var p = new SqlParameter(name, v ?? DBNull.Value);
            if (v is string)
                p.SqlDbType = SqlDbType.VarChar;
            values[name] = p;
            order.Enqueue(name);
            while (order.Count > MAX_VALUES)
                values.Remove(order.Dequeue());
            return name;
        }

        /// <summary>
        /// Copies of the held parameters whose names appear in the SQL text and are not already among
        /// the given ones; the copies let the same filter run in more than one command.
        /// </summary>
        public static SqlParameter[] valuesFor(string sql, IEnumerable<SqlParameter> given = null)
        {
            if (values == null || values.Count == 0 || String.IsNullOrEmpty(sql) || !sql.Contains("@SqlFilter_"))
                return new SqlParameter[0];
            var present = new HashSet<string>((given ?? Enumerable.Empty<SqlParameter>()).Where(p => p != null).Select(p => p.ParameterName));
            return Regex.Matches(sql, @"@SqlFilter_[0-9]+").Cast<Match>().Select(x => x.Value).Distinct()
                .Where(n => values.ContainsKey(n) && !present.Contains(n))
                .Select(n => (SqlParameter)((ICloneable)values[n]).Clone())
                .ToArray();
        }
        #endregion
    }
}
