/*
 * Rewrites an expression tree so that each parameter found in the map is swapped for its mapped
 * counterpart, while the base visitor rebuilds everything else unchanged. Utility relies on this
 * to make one lambda's body refer to another lambda's parameters.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BLL {
    public class ParameterRebinder : ExpressionVisitor {

        private readonly Dictionary<ParameterExpression, ParameterExpression> map;

        public ParameterRebinder(Dictionary<ParameterExpression, ParameterExpression> map) {
            // A null map becomes an empty one, so the visit replaces nothing.
            this.map = map ?? new Dictionary<ParameterExpression, ParameterExpression>();
        }

        public static Expression ReplaceParameters(Dictionary<ParameterExpression, ParameterExpression> map, Expression exp) {
            return new ParameterRebinder(map).Visit(exp);
        }

        protected override Expression VisitParameter(ParameterExpression p) {
            ParameterExpression replacement;
            // Parameters absent from the map are kept as they are.
            if (map.TryGetValue(p, out replacement)) {
                p = replacement;
            }
            return base.VisitParameter(p);
        }
    }
}
