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

    public class DocumentPreviewControl : Control
    {
        public DocumentCommandProvider CommandProvider { get; } = new DocumentCommandProvider();
        public static readonly DependencyProperty DocumentSourceProperty = Dp.Reg<DocumentPreviewControl, object>(nameof(DocumentSource));
        public object DocumentSource { get => GetValue(DocumentSourceProperty); set => SetValue(DocumentSourceProperty, value); }
    }
}
