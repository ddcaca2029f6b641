// Stand-in for DevExpress WPF v21.1 printing (DevExpress is not served by any registry): the document preview
// holds the document it is given and draws nothing.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Printing
{
    /// <summary>Changes that the preview makes to its own ribbon (such as RemoveAction).</summary>
    public class DocumentCommandProvider
    {
        public System.Collections.ObjectModel.ObservableCollection<DependencyObject> RibbonActions { get; } = new System.Collections.ObjectModel.ObservableCollection<DependencyObject>();
    }

    /// <summary>The viewer that the preview builds on: it holds the document source.</summary>
    public class DocumentViewerControl : Control
    {
        public static readonly DependencyProperty DocumentSourceProperty = Dp.Reg<DocumentViewerControl, object>(nameof(DocumentSource));
        public object DocumentSource { get => GetValue(DocumentSourceProperty); set => SetValue(DocumentSourceProperty, value); }
    }

    public class DocumentPreviewControl : DocumentViewerControl
    {
        public DocumentCommandProvider CommandProvider { get; } = new DocumentCommandProvider();
    }
}
