// Stand-in for DevExpress.Utils.Localization v21.1 (DevExpress is not served by any registry): a table of the
// texts that the controls show, which a localizer subclass fills in PopulateStringTable.
using System;
using System.Collections.Generic;

namespace DevExpress.Utils.Localization
{
    public abstract class XtraLocalizer<T> where T : struct
    {
        static XtraLocalizer<T> active;
        readonly Dictionary<T, string> table = new Dictionary<T, string>();
        bool populated;

        /// <summary>The localizer in use for this kind of texts (set it to replace the texts everywhere).</summary>
        public static XtraLocalizer<T> Active
        {
            get => active;
            set => active = value;
        }

        protected virtual void PopulateStringTable() { }

        protected void AddString(T id, string value) => table[id] = value;

        /// <summary>The text for an id: the table's entry, else the id's name.</summary>
        public virtual string GetLocalizedString(T id)
        {
            if (!populated) { populated = true; PopulateStringTable(); }
            return table.TryGetValue(id, out string s) ? s : id.ToString();
        }
    }
}
