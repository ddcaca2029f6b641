// Stand-in for DevExpress WPF v21.1 FlowLayoutControl and the ValueChangedEventHandler delegate (not served by any registry): an items control that lays its items out in a wrapping row and reports its size changes.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    public delegate void ValueChangedEventHandler<T>(object sender, ValueChangedEventArgs<T> e);
}

namespace DevExpress.Xpf.LayoutControl
{
    public class FlowLayoutControl : ItemsControl
    {
        public FlowLayoutControl()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
        }

        public Size MaximizedElementOriginalSize { get; set; } = new Size(double.NaN, double.NaN);

        public event DevExpress.Xpf.Core.ValueChangedEventHandler<Size> ItemsSizeChanged;

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            ItemsSizeChanged?.Invoke(this, new DevExpress.Xpf.Core.ValueChangedEventArgs<Size>(sizeInfo.NewSize));
        }
    }
}
