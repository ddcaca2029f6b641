// Stand-in for DevExpress.Data v21.1 (DevExpress is not served by any registry): summary, column and sort types.
using System;

namespace DevExpress.Data
{
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }

    public enum ColumnSortOrder { None, Ascending, Descending }

    public enum CustomSummaryProcess { Start, Calculate, Finalize }

    /// <summary>
    /// Unlike the DevExpress class, this stub has no FieldValue; handlers see only these settable
    /// properties.
    /// </summary>
    public class CustomSummaryEventArgs : EventArgs
    {
        public CustomSummaryProcess SummaryProcess { get; set; }
        public object Item { get; set; }
        public object TotalValue { get; set; }
        public object Row { get; set; }
        public bool IsTotalSummary { get; set; }
    }

    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}
