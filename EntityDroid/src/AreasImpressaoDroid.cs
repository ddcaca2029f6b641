/*
 * Holds a print area's identifier and name, which start as Guid.Empty and an empty string.
 */
using System;

namespace EntityDroid
{
    public class AreasImpressaoDroid
    {
        public Guid Ide { get; set; } = Guid.Empty;
        public string Area { get; set; } = string.Empty;

        public AreasImpressaoDroid() { }
    }
}
