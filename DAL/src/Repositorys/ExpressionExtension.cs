using System;
using System.Linq.Expressions;

namespace DAL.Repositorys
{
    /// <summary>
    /// Joins two filters on the same type into one that Entity Framework translates, the way
    /// BLL.Utility.And does for the layer above.
    /// </summary>
    internal static class ExpressionExtension
    {
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second)
        {
            Expression secondBody = new ParameterRebinder(second.Parameters[0], first.Parameters[0]).Visit(second.Body);
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(first.Body, secondBody), first.Parameters);
        }

        private class ParameterRebinder : ExpressionVisitor
        {
            private readonly ParameterExpression from, to;

            public ParameterRebinder(ParameterExpression from, ParameterExpression to)
            {
                this.from = from;
                this.to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                return node == from ? to : base.VisitParameter(node);
            }
        }
    }
}
