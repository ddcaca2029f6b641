/*
 * Holds one From/To text pair. ToString writes it, and fromStringToObservableCollection parses a
 * stored list back into pairs.
 */
using System;
using System.Collections.ObjectModel;

namespace Util.Collections
{
    /// <summary>
    /// A From/To pair (current value, new value). A list of pairs is stored as text: each pair as
    /// "From,To", pairs joined with ';' (FromToCollecitonExtention.fromObservableCollectionToString).
    /// </summary>
    public class FromToCollection
    {
        private const char SEPARADOR_PAR = ',';
        private const char SEPARADOR_LISTA = ';';

        public string From { get; set; }
        public string To { get; set; }

        public FromToCollection()
        {
            this.From = string.Empty;
            this.To = string.Empty;
        }

        public FromToCollection(string from, string to)
        {
            this.From = from;
            this.To = to;
        }

        public override string ToString()
        {
            return this.From + SEPARADOR_PAR + this.To;
        }

        public static ObservableCollection<FromToCollection> fromStringToObservableCollection(string value)
        {
            ObservableCollection<FromToCollection> list = new ObservableCollection<FromToCollection>();

            // Null, empty or whitespace input gives an empty list rather than an error.
            if (string.IsNullOrWhiteSpace(value))
                return list;

            foreach (string item in value.Split(new[] { SEPARADOR_LISTA }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Splits at the first ',' only: 'a,b,c' gives From 'a' and To 'b,c', and a segment
                // with no comma gets To ''. Empty segments were already dropped, so ';a,b;;'
                // yields a single pair.
                string[] par = item.Split(new[] { SEPARADOR_PAR }, 2);
                list.Add(new FromToCollection(par[0], par.Length > 1 ? par[1] : string.Empty));
            }

            return list;
        }
    }
}
