/*
 * A bar static item whose links are MyBarStaticItemLink through GetLinkType.
 * MyBarStaticItemLinkControl clears the layout panel's content margin before refreshing the glyph,
 * and returns early while no layout panel exists.
 */
using DevExpress.Xpf.Bars;
using System;
using System.Windows;

namespace MibeVio
{
    public class MyBarStaticItem : BarStaticItem
    {
        protected override Type GetLinkType()
        {
            return typeof(MyBarStaticItemLink);
        }

        public string TextBlockText { get; set; }
    }
    public class MyBarStaticItemLink : BarStaticItemLink
    {
    }
    public class MyBarStaticItemLinkControl : BarStaticItemLinkControl
    {
        public MyBarStaticItemLinkControl()
        {
        }

        public MyBarStaticItemLinkControl(BarStaticItemLink link) : base(link)
        {
        }

        protected override void UpdateLayoutPanelShowGlyph()
        {
            if (LayoutPanel == null) return;
            LayoutPanel.CommonContentMargin = new Thickness(0);

            UpdateLayoutPanelActualGlyph();
        }
    }
}
