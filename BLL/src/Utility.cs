/*
 * Joins two lambdas of the same delegate type into one. The second lambda's parameters are rebound
 * to the first's, then both bodies are merged under the first's parameter list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL {
    public static class Utility {
        public static Expression<T> Compose<T>(this Expression<T> first, Expression<T> second, Func<Expression, Expression, Expression> merge) {
          // Parameters are paired by position: the i-th parameter of second maps to the i-th of
          // first. For Func<Veiculo,bool>, second's single parameter is replaced by first's.
          Dictionary<ParameterExpression, ParameterExpression> map = first.Parameters.Select((f, i) => new { f, s = second.Parameters[i] }).ToDictionary(p => p.s, p => p.f);
          Expression secondBody = ParameterRebinder.ReplaceParameters(map, second.Body);
          return Expression.Lambda<T>(merge(first.Body, secondBody), first.Parameters);
        }

        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second) {
            // For bool operands, Expression.And builds a logical AND, and Expression.Or below
            // builds a logical OR; neither short-circuits.
            return first.Compose(second, Expression.And);
        }
         
        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second) {
            return first.Compose(second, Expression.Or);
        }
    }
}
