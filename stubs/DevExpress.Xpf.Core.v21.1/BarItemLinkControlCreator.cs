// Stands in for DevExpress WPF v21.1's BarItemLinkControlCreator (DevExpress is not served by any registry): the registry of
// the controls that draw custom bar item links, keyed by the link's type.
using System;
using System.Collections.Generic;

namespace DevExpress.Xpf.Bars
{
    public class BarItemLinkControlCreator
    {
        public static BarItemLinkControlCreator Default { get; } = new BarItemLinkControlCreator();

        readonly Dictionary<Type, Func<object, object>> creators = new Dictionary<Type, Func<object, object>>();

        /// <summary>Registers how a link of linkType gets its control (a controlType made by create).</summary>
        public void RegisterObject(Type linkType, Type controlType, Func<object, object> create)
        {
            lock (creators) creators[linkType] = create;
        }

        /// <summary>The control registered for the link's type, or null when none is.</summary>
        public object CreateObject(object link)
        {
            Func<object, object> create;
            lock (creators) creators.TryGetValue(link.GetType(), out create);
            return create?.Invoke(link);
        }
    }
}
