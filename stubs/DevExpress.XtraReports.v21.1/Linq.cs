// Stand-in for DevExpress.Data.Linq v21.1 (DevExpress is not served by any registry): an instant-feedback source
// that asks its owner for a query (GetQueryable), reads the rows and hands the query back (DismissQueryable).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Data.Linq
{
    public class GetQueryableEventArgs : EventArgs
    {
        public IQueryable QueryableSource { get; set; }
        public string KeyExpression { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>Reading the source lists the rows of the query that GetQueryable gives, each handed out as a read-only
    /// proxy of the row (as rows read on the source's own thread are).</summary>
    public class LinqInstantFeedbackSource : IListSource, IDisposable
    {
        public LinqInstantFeedbackSource() { }

        public LinqInstantFeedbackSource(Action<GetQueryableEventArgs> getQueryable, Action<GetQueryableEventArgs> dismissQueryable = null)
        {
            GetQueryable += (s, e) => getQueryable(e);
            if (dismissQueryable != null) DismissQueryable += (s, e) => dismissQueryable(e);
        }

        public string KeyExpression { get; set; }

        public event EventHandler<GetQueryableEventArgs> GetQueryable;
        public event EventHandler<GetQueryableEventArgs> DismissQueryable;

        public bool ContainsListCollection => false;

        public IList GetList()
        {
            var e = new GetQueryableEventArgs { KeyExpression = KeyExpression };
            GetQueryable?.Invoke(this, e);
            var rows = new List<object>();
            try
            {
                if (e.QueryableSource != null)
                    foreach (object row in e.QueryableSource) rows.Add(new DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread(row));
            }
            finally
            {
                DismissQueryable?.Invoke(this, e);
            }
            return rows;
        }

        /// <summary>Rows are read afresh on each GetList; there is nothing to refresh.</summary>
        public void Refresh() { }

        public void Dispose() { }
    }
}
