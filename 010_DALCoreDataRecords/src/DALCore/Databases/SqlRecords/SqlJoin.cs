using Util.Extensions;
using DALCore.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace DALCore.Databases.SqlRecords
{
    /// <summary>
    /// Builds JOIN clauses whose ON columns are named like the SqlFunction helpers.
    /// </summary>
    public class SqlJoin
    {
        public enum TIPO_JOIN
        {
            [Description("LEFT")]
            LEFT,
            [Description("RIGHT")]
            RIGHT,
            [Description("INNER")]
            INNER
        }

        public static String join<T>(TIPO_JOIN tipo, String tabelaAliasJoin, Expression<Func<T>> fieldFromON, Expression<Func<T>> fieldJoinON, String tabelaAliasFrom = "", String customFromField = null, String customJoinField = null)
        {
            var fieldFromInfo = ((MemberExpression)fieldFromON.Body).Member;
            var fieldJoinInfo = ((MemberExpression)fieldJoinON.Body).Member;

            // customFromField is appended to the FROM table only when tabelaAliasFrom is not
            // empty; ON columns always get the custom suffixes.
            var join = " " +
                        tabelaAliasFrom + (StringExtension.isNotEmpty(tabelaAliasFrom) ? customFromField : String.Empty) +
                        " " + tipo.toStringDescription() + " JOIN " + tabelaAliasJoin + customJoinField + " ON " +
                        fieldFromInfo.ReflectedType.Name + customFromField + "." + fieldFromInfo.Name + " = " +
                        fieldJoinInfo.ReflectedType.Name + customJoinField + "." + fieldJoinInfo.Name + " ";

            return join;
        }

        public static String join<T>(TIPO_JOIN tipo, String tabelaAliasJoin, List<Expression<Func<T>>> fieldFromON, List<Expression<Func<T>>> fieldJoinON, String tabelaAliasFrom = "", String customFromField = null, String customJoinField = null, bool ignoreAcentos = false)
        {
            // The collation is applied only to the left side of each equality.
            var ignoreAcentos_ = ignoreAcentos ? " COLLATE sql_latin1_general_cp1251_ci_as " : String.Empty;

            // The lists are paired by index, so both must have the same length.
            if (fieldFromON.Count != fieldJoinON.Count)
                throw new Exception("Erro interno de contrução do Join: parametros divergentes no ON");

            var join = " " +
                        tabelaAliasFrom + (StringExtension.isNotEmpty(tabelaAliasFrom) ? customFromField : String.Empty) +
                        " " + tipo.toStringDescription() + " JOIN " + tabelaAliasJoin + customJoinField + " ON ";

            for (int k = 0; k < fieldFromON.Count; k++)
            {
                var fieldFromInfo = ((MemberExpression)fieldFromON[k].Body).Member;
                var fieldJoinInfo = ((MemberExpression)fieldJoinON[k].Body).Member;

                // The first pair starts the ON clause, and every later pair is joined with AND.
                join += (!k.Equals(0) ? " AND " : "");
                join += fieldFromInfo.ReflectedType.Name + customFromField + "." + fieldFromInfo.Name + ignoreAcentos_ + " = " +
                        fieldJoinInfo.ReflectedType.Name + customJoinField + "." + fieldJoinInfo.Name + " ";
            }

            return join;
        }
    }
}
