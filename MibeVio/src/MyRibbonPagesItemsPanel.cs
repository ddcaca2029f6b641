/*
 * A ribbon page panel that arranges every page's group control at the same origin but shows only
 * the selected page. The other pages get zero opacity and ignore hit testing, yet are still
 * arranged.
 */
using DevExpress.Xpf.Ribbon;
using System;
using System.Linq;
using System.Windows;

namespace MibeVio
{
    public class MyRibbonPagesItemsPanel : RibbonPagesItemsPanel
    {
        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement uiElement in Children)
            {
                // The result of the as-cast is used without a null check, so every child must be a
                // RibbonPageGroupsControl.
                RibbonPageGroupsControl ribbonPageGroupControl = uiElement as RibbonPageGroupsControl;
                if (ribbonPageGroupControl.Page.IsSelected)
                {
                    uiElement.Opacity = 1;
                    uiElement.IsHitTestVisible = true;
                }
                else
                {
                    uiElement.Opacity = 0;
                    uiElement.IsHitTestVisible = false;
                }
                // Width is the larger of the desired and final widths; for example, desired 900
                // with final 700 arranges at 900.
                uiElement.Arrange(new Rect(0, 0, Math.Max(uiElement.DesiredSize.Width, finalSize.Width), finalSize.Height));
            }
            return finalSize;
        }

    }
}
