/*
 * Holds a sector id, an ordering string and a price table id; Ordem starts empty.
 */
using System;

namespace EntityDroid
{
    public class GourmetConfigDroid
    {
        public Guid IdeSetor { get; set; }
        public string Ordem { get; set; }
        public Guid IdeTabelaPreco { get; set; }

        public GourmetConfigDroid() {
            Ordem = string.Empty;
        }
    }
}
