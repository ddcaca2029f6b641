// Stands in for DevExpress WPF v21.1's BarItemLinkControlCreator (DevExpress is not served by any registry): where the
// controls that draw custom bar item links are registered, keyed by the link's type.
using System;

namespace DevExpress.Xpf.Bars
{
    public class BarItemLinkControlCreator
    {
        public static BarItemLinkControlCreator Default { get; } = new BarItemLinkControlCreator();

        /// <summary>Registers how a link of linkType gets its control (a controlType made by create); the stand-in
        /// draws no links, so it keeps no registrations.</summary>
        public void RegisterObject(Type linkType, Type controlType, Func<object, object> create)
        {
        }
    }
}
