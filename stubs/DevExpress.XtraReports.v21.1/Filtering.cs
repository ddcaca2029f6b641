// Stand-in for DevExpress.Data.Filtering v21.1 (DevExpress is not served by any registry): parses filter criteria
// such as "Not(Value='1') AND Not(Value='2')" and tests objects against them by their property values.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace DevExpress.Data.Filtering
{
    public abstract class CriteriaOperator
    {
        /// <summary>Whether an object's properties satisfy the criteria.</summary>
        public bool Fit(object row) => Convert.ToBoolean(Evaluate(row) ?? false);

        internal abstract object Evaluate(object row);

        /// <summary>
        /// Only comparisons, AND, OR, NOT, parentheses, quoted strings, numbers, True/False and
        /// property names are parsed here. The DevExpress parser also takes functions, In, Between
        /// and parameters, and reports bad text as CriteriaParserException, not FormatException.
        /// </summary>
        public static CriteriaOperator Parse(string criteria)
        {
            if (string.IsNullOrWhiteSpace(criteria)) return null;
            var p = new Parser(criteria);
            CriteriaOperator result = p.ParseOr();
            if (!p.AtEnd) throw new FormatException("Unexpected text in criteria: " + criteria);
            return result;
        }

        sealed class Property : CriteriaOperator
        {
            readonly string name;
            public Property(string name) { this.name = name; }

            internal override object Evaluate(object row)
            {
                object value = row;
                foreach (string part in name.Split('.'))
                {
                    if (value == null) return null;
                    PropertyDescriptor pd = TypeDescriptor.GetProperties(value).Find(part, false);
                    if (pd == null) return null;
                    value = pd.GetValue(value);
                }
                return value;
            }
        }

        sealed class Value : CriteriaOperator
        {
            readonly object value;
            public Value(object value) { this.value = value; }
            internal override object Evaluate(object row) => value;
        }

        sealed class Not : CriteriaOperator
        {
            readonly CriteriaOperator operand;
            public Not(CriteriaOperator operand) { this.operand = operand; }
            internal override object Evaluate(object row) => !operand.Fit(row);
        }

        sealed class Group : CriteriaOperator
        {
            readonly bool isAnd;
            readonly CriteriaOperator left, right;
            public Group(bool isAnd, CriteriaOperator left, CriteriaOperator right) { this.isAnd = isAnd; this.left = left; this.right = right; }
            internal override object Evaluate(object row) => isAnd ? left.Fit(row) && right.Fit(row) : left.Fit(row) || right.Fit(row);
        }

        sealed class Binary : CriteriaOperator
        {
            readonly string op;
            readonly CriteriaOperator left, right;
            public Binary(string op, CriteriaOperator left, CriteriaOperator right) { this.op = op; this.left = left; this.right = right; }

            internal override object Evaluate(object row)
            {
                int c = Compare(left.Evaluate(row), right.Evaluate(row));
                switch (op)
                {
                    case "=": return c == 0;
                    case "<>": case "!=": return c != 0;
                    case "<": return c < 0;
                    case ">": return c > 0;
                    case "<=": return c <= 0;
                    default: return c >= 0;
                }
            }

            static int Compare(object a, object b)
            {
                if (a == null || b == null) return a == null && b == null ? 0 : a == null ? -1 : 1;
                if (a is string || b is string || a is Enum || b is Enum)
                    return string.CompareOrdinal(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture));
                if (a is IConvertible && b is IConvertible && !(a is DateTime) && !(b is DateTime))
                    return Convert.ToDecimal(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(b, CultureInfo.InvariantCulture));
                return Comparer<object>.Default.Compare(a, b);
            }
        }

        sealed class Parser
        {
            readonly List<string> tokens = new List<string>();
            int pos;

            public Parser(string text)
            {
                int i = 0;
                while (i < text.Length)
                {
                    char ch = text[i];
                    if (char.IsWhiteSpace(ch)) { i++; continue; }
                    if (ch == '\'')
                    {
                        var sb = new StringBuilder("'");
                        i++;
                        while (i < text.Length)
                        {
                            if (text[i] == '\'' && i + 1 < text.Length && text[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                            if (text[i] == '\'') break;
                            sb.Append(text[i++]);
                        }
                        // A quote left open ends the token at the end of the text without an
                        // error, where the DevExpress parser rejects it.
                        i++;
                        tokens.Add(sb.ToString());
                        continue;
                    }
                    if (ch == '[')
                    {
                        int end = text.IndexOf(']', i);
                        if (end < 0) throw new FormatException("Unclosed [ in criteria.");
                        tokens.Add(text.Substring(i, end - i + 1));
                        i = end + 1;
                        continue;
                    }
                    if ("()".IndexOf(ch) >= 0) { tokens.Add(ch.ToString()); i++; continue; }
                    if ("=<>!".IndexOf(ch) >= 0)
                    {
                        string two = i + 1 < text.Length ? text.Substring(i, 2) : null;
                        if (two == "<>" || two == "<=" || two == ">=" || two == "!=") { tokens.Add(two); i += 2; }
                        else { tokens.Add(ch.ToString()); i++; }
                        continue;
                    }
                    int start = i;
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '.' || text[i] == '-')) i++;
                    if (i == start) throw new FormatException("Unexpected character in criteria: " + ch);
                    tokens.Add(text.Substring(start, i - start));
                }
            }

            public bool AtEnd => pos >= tokens.Count;
            string Peek => pos < tokens.Count ? tokens[pos] : null;
            bool IsWord(string w) => string.Equals(Peek, w, StringComparison.OrdinalIgnoreCase);

            void Expect(string t)
            {
                if (Peek != t) throw new FormatException("Expected '" + t + "' in criteria.");
                pos++;
            }

            public CriteriaOperator ParseOr()
            {
                CriteriaOperator left = ParseAnd();
                while (IsWord("OR")) { pos++; left = new Group(false, left, ParseAnd()); }
                return left;
            }

            CriteriaOperator ParseAnd()
            {
                CriteriaOperator left = ParseUnary();
                while (IsWord("AND")) { pos++; left = new Group(true, left, ParseUnary()); }
                return left;
            }

            CriteriaOperator ParseUnary()
            {
                if (IsWord("NOT")) { pos++; return new Not(ParseUnary()); }
                if (Peek == "(")
                {
                    pos++;
                    CriteriaOperator inner = ParseOr();
                    Expect(")");
                    return inner;
                }
                CriteriaOperator left = ParseOperand();
                string op = Peek;
                if (op == "=" || op == "<>" || op == "!=" || op == "<" || op == ">" || op == "<=" || op == ">=")
                {
                    pos++;
                    return new Binary(op, left, ParseOperand());
                }
                return left;
            }

            CriteriaOperator ParseOperand()
            {
                string t = Peek ?? throw new FormatException("Criteria ends too early.");
                pos++;
                if (t.StartsWith("'")) return new Value(t.Substring(1));
                if (t.StartsWith("[")) return new Property(t.Substring(1, t.Length - 2));
                // Every numeric literal becomes a decimal here, while the DevExpress parser gives
                // a whole number such as 1 as an Int32.
                if (decimal.TryParse(t, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d)) return new Value(d);
                if (string.Equals(t, "True", StringComparison.OrdinalIgnoreCase)) return new Value(true);
                if (string.Equals(t, "False", StringComparison.OrdinalIgnoreCase)) return new Value(false);
                return new Property(t);
            }
        }
    }
}
