// Stand-in for DevExpress.Xpf.Data v21.1 (DevExpress is not served by any registry): infinite (paged) sources whose
// rows come from the owner's FetchRows handler, page after page, until a page says there are no more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace DevExpress.Xpf.Data
{
    public class SortDefinition
    {
        public string PropertyName { get; }
        public ListSortDirection Direction { get; }
    }

    public class FetchRowsResult
    {
        /// <summary>
        /// nextSkipToken is ignored in this stub; DevExpress keeps it as the result's NextSkipToken
        /// and hands it to the next fetch as its skip token.
        /// </summary>
        public FetchRowsResult(object[] rows, bool hasMoreRows = false, object nextSkipToken = null)
        {
            Rows = rows ?? new object[0];
            HasMoreRows = hasMoreRows;
        }

        public object[] Rows { get; }
        public bool HasMoreRows { get; }
    }

    public class FetchRowsEventArgsBase : EventArgs
    {
        public int Skip { get; internal set; }
        public SortDefinition[] SortOrder { get; internal set; } = new SortDefinition[0];
        public object Source { get; internal set; }
        public object Tag { get; set; }
    }

    public class FetchRowsEventArgs : FetchRowsEventArgsBase
    {
        public object[] Result { get; set; }
        public bool HasMoreRows { get; set; }
    }

    public class FetchRowsAsyncEventArgs : FetchRowsEventArgsBase
    {
        public Task<FetchRowsResult> Result { get; set; }
    }

    /// <summary>Reading the source fetches all its pages through FetchRows.</summary>
    public class InfiniteSource : IListSource, IDisposable
    {
        public Type ElementType { get; set; }
        public bool AreSourceRowsThreadSafe { get; set; }

        public event EventHandler<FetchRowsEventArgs> FetchRows;

        public bool ContainsListCollection => false;

        public IList GetList()
        {
            var rows = new List<object>();
            object tag = null;
            while (FetchRows != null)
            {
                var e = new FetchRowsEventArgs { Skip = rows.Count, Source = this, Tag = tag };
                FetchRows(this, e);
                tag = e.Tag;
                if (e.Result == null) break;
                rows.AddRange(e.Result);
                if (!e.HasMoreRows || e.Result.Length == 0) break;
            }
            return rows;
        }

        public void Dispose() { }
    }

    /// <summary>Like InfiniteSource, with FetchRows handing back a task for each page.</summary>
    public class InfiniteAsyncSource : IListSource, IDisposable
    {
        public Type ElementType { get; set; }

        public event EventHandler<FetchRowsAsyncEventArgs> FetchRows;

        public bool ContainsListCollection => false;

        /// <summary>
        /// All pages are fetched at once, and each page's task is waited on; DevExpress instead
        /// fetches pages asynchronously, as rows are scrolled into view.
        /// </summary>
        public IList GetList()
        {
            var rows = new List<object>();
            while (FetchRows != null)
            {
                var e = new FetchRowsAsyncEventArgs { Skip = rows.Count, Source = this };
                FetchRows(this, e);
                if (e.Result == null) break;
                FetchRowsResult page = e.Result.GetAwaiter().GetResult();
                rows.AddRange(page.Rows);
                if (!page.HasMoreRows || page.Rows.Length == 0) break;
            }
            return rows;
        }

        public void Dispose() { }
    }
}
