using BLL;
using BLL.Configs;
using DAL;
using Entity;
using static Entity.Keys;
using Util.Exceptions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Util;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using System.Windows.Media.Imaging;
using Color = System.Windows.Media.Color;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Bars;
using System.Windows.Media.TextFormatting;
using Util.Extensions;
using System.Collections.Concurrent;

namespace PDV {
    /// <summary>
    /// Strings start empty, so they are never null.
    /// </summary>
    public class ButtonsPDV {
        public string Descricao { get; set; }
        public string Shortcut { get; set; }
        public string getUriImagemTipo { get; set; }

        public ButtonsPDV() {
            this.Descricao = string.Empty;
            this.Shortcut = string.Empty;
            this.getUriImagemTipo = string.Empty;
        }
    }

    public class MyBarStaticItem : BarStaticItem {
        /// <summary>
        /// Returning the custom link type makes the bar create MyBarStaticItemLink for this item.
        /// </summary>
        protected override Type GetLinkType() {
            return typeof(MyBarStaticItemLink);
        }

        public string TextBlockText { get; set; }
    }

    public class MyBarStaticItemLink : BarStaticItemLink
    {
    }

    public class MyBarStaticItemLinkControl : BarStaticItemLinkControl {


        public MyBarStaticItemLinkControl() : base() { }
        public MyBarStaticItemLinkControl(BarStaticItemLink link) : base(link) { }

        /// <summary>
        /// Clears the panel's content margin before the glyph update, so the glyph and text have no
        /// gap.
        /// </summary>
        protected override void UpdateLayoutPanelShowGlyph() {
            if (LayoutPanel == null)
                return;

            LayoutPanel.CommonContentMargin = new Thickness(0, 0, 0, 0);

            UpdateLayoutPanelActualGlyph();
        }
    }

    public class ImageConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or empty values produce no image instead of an invalid resource URI.
            if (value == null || value.ToString().isEmpty())
                return null;

            // The path is resolved as a resource of this assembly.
            Uri uri = DevExpress.Utils.AssemblyHelper.GetResourceUri(typeof(ImageConverter).Assembly, value.ToString());
            return new System.Windows.Media.Imaging.BitmapImage(uri);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way converter.
            throw new NotSupportedException();
        }
    }

    public class MyRibbonPagesItemsPanel : RibbonPagesItemsPanel
    {
        /// <summary>
        /// Every page's groups are arranged at the same origin. Unselected ones are hidden through
        /// opacity and hit testing, so they stay in the layout instead of being removed.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize) {
            foreach (UIElement item in Children) {
                var control = item as RibbonPageGroupsControl;
                if (control.Page.IsSelected)
                {
                    item.Opacity = 1;
                    item.IsHitTestVisible = true;

                }
                else {
                    item.Opacity = 0;
                    item.IsHitTestVisible = false;
                }
                // Width is at least the panel's width; a wider page keeps its desired width.
                item.Arrange(new Rect(0, 0, Math.Max(item.DesiredSize.Width, finalSize.Width), finalSize.Height));
            }
            return finalSize;
        }
    }


}
