/*
 * Builds SQL JOIN clauses as text. A TIPO_JOIN value supplies the join keyword through its
 * Description attribute, and hint adds WITH (NOLOCK) for INNERNOLOCK. The ON condition compares
 * columns named from lambda member accesses as ReflectedType name plus an optional suffix plus
 * member name. The first join overload renames its arguments and forwards to the second, which
 * handles one column pair; the third joins any number of pairs with AND.
 */
using Util.Extensions;
using DALCore.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace DALCore.Databases.SqlRecords
{
    public class SqlJoin
    {
        /// <summary>
        /// Members assigned an existing member share its numeric value, so at runtime they cannot
        /// be told apart; each one repeats its target's Description so the keyword text stays the
        /// same whichever name the value maps to.
        /// </summary>
        public enum TIPO_JOIN
        {
            [Description("LEFT")]
            LEFT,
            [Description("RIGHT")]
            RIGHT,
            [Description("INNER")]
            INNER,
            [Description("FULL")]
            FULL,
            // An inner join whose joined table is read WITH (NOLOCK).
            [Description("INNER")]
            INNERNOLOCK,

            // Other spellings of the same joins.
            [Description("LEFT")] LEFT_JOIN = LEFT,
            [Description("LEFT")] Left = LEFT,
            [Description("LEFT")] LeftJoin = LEFT,
            [Description("LEFT")] Left_Join = LEFT,
            [Description("LEFT")] JOIN_LEFT = LEFT,
            [Description("LEFT")] LEFT_OUTER = LEFT,
            [Description("LEFT")] LEFT_INNER = LEFT,
            [Description("LEFT")] LEFT_OUTER_JOIN = LEFT,
            [Description("RIGHT")] RIGHT_JOIN = RIGHT,
            [Description("RIGHT")] Right = RIGHT,
            [Description("INNER")] INNER_JOIN = INNER,
            [Description("INNER")] INNERJOIN = INNER,
            [Description("INNER")] Inner = INNER,
            [Description("INNER")] inner = INNER,
            [Description("INNER")] InnerJoin = INNER,
            [Description("INNER")] Inner_Join = INNER,
            [Description("INNER")] JOIN = INNER,
            [Description("INNER")] JOIN_INNER = INNER,
            [Description("INNER")] NORMAL = INNER,
            [Description("FULL")] FULL_OUTER = FULL
        }

        /// <summary>
        /// Only INNERNOLOCK gets a table hint; it is written right after the joined table text and
        /// before ON, where SQL Server expects table hints.
        /// </summary>
        private static String hint(TIPO_JOIN tipo)
        {
            return tipo == TIPO_JOIN.INNERNOLOCK ? " WITH (NOLOCK)" : String.Empty;
        }

        /// <summary>
        /// The same join as the next overload, under the argument names some callers write: child is
        /// the joined table, parent the one it hangs on.
        /// </summary>
        public static String join<T>(String tableNameChild, TIPO_JOIN tipo, Expression<Func<T>> expressionParent, Expression<Func<T>> expressionChild, String tableNameParent = "", String alias = null)
        {
            // tableNameParent lands in tabelaAliasFrom, customFromField stays null, and alias
            // becomes customJoinField, so only the joined side's columns get a suffix.
            return join(tipo, tableNameChild, expressionParent, expressionChild, tableNameParent, null, alias);
        }

        public static String join<T>(TIPO_JOIN tipo, String tabelaAliasJoin, Expression<Func<T>> fieldFromON, Expression<Func<T>> fieldJoinON, String tabelaAliasFrom = "", String customFromField = null, String customJoinField = null, String alias = null, String aliasForeignKey = null)
        {
            // alias and aliasForeignKey are other names of customJoinField.
            customJoinField = customJoinField ?? alias ?? aliasForeignKey;
            // Both lambdas must be plain member accesses; anything else fails this cast with
            // InvalidCastException.
            var fieldFromInfo = ((MemberExpression)fieldFromON.Body).Member;
            var fieldJoinInfo = ((MemberExpression)fieldJoinON.Body).Member;

            // customFromField follows tabelaAliasFrom only when that text is non-empty, but it
            // always follows the from-side column. LEFT, "Endereco", () => p.Id on Pessoa and ()
            // => e.PessoaId on Endereco give "  LEFT JOIN Endereco ON Pessoa.Id =
            // Endereco.PessoaId ".
            var join = " " +
                        tabelaAliasFrom + (StringExtension.isNotEmpty(tabelaAliasFrom) ? customFromField : String.Empty) +
                        " " + tipo.toStringDescription() + " JOIN " + tabelaAliasJoin + customJoinField + hint(tipo) + " ON " +
                        fieldFromInfo.ReflectedType.Name + customFromField + "." + fieldFromInfo.Name + " = " +
                        fieldJoinInfo.ReflectedType.Name + customJoinField + "." + fieldJoinInfo.Name + " ";

            return join;
        }

        /// <summary>
        /// Pairs fieldFromON[k] with fieldJoinON[k] by position, so both lists must be in matching
        /// order; ignoreAcentos adds the COLLATE clause after every from-side column.
        /// </summary>
        public static String join<T>(TIPO_JOIN tipo, String tabelaAliasJoin, List<Expression<Func<T>>> fieldFromON, List<Expression<Func<T>>> fieldJoinON, String tabelaAliasFrom = "", String customFromField = null, String customJoinField = null, bool ignoreAcentos = false)
        {
            var ignoreAcentos_ = ignoreAcentos ? " COLLATE sql_latin1_general_cp1251_ci_as " : String.Empty;

            // Unequal counts throw before any text is built; two empty lists pass and leave a
            // clause that ends in ON with no condition.
            if (fieldFromON.Count != fieldJoinON.Count)
                throw new Exception("Erro interno de contrução do Join: parametros divergentes no ON");

            var join = " " +
                        tabelaAliasFrom + (StringExtension.isNotEmpty(tabelaAliasFrom) ? customFromField : String.Empty) +
                        " " + tipo.toStringDescription() + " JOIN " + tabelaAliasJoin + customJoinField + hint(tipo) + " ON ";

            for (int k = 0; k < fieldFromON.Count; k++)
            {
                var fieldFromInfo = ((MemberExpression)fieldFromON[k].Body).Member;
                var fieldJoinInfo = ((MemberExpression)fieldJoinON[k].Body).Member;

                // Every pair after the first is prefixed with AND, so two pairs give Pessoa.Id =
                // Endereco.PessoaId AND Pessoa.Tipo = Endereco.Tipo.
                join += (!k.Equals(0) ? " AND " : "");
                join += fieldFromInfo.ReflectedType.Name + customFromField + "." + fieldFromInfo.Name + ignoreAcentos_ + " = " +
                        fieldJoinInfo.ReflectedType.Name + customJoinField + "." + fieldJoinInfo.Name + " ";
            }

            return join;
        }
    }
}
