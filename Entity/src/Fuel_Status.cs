/*
 * Status lookup entry holding an Ide, a numeric Id and the status text, all starting empty or
 * zero.
 */
using System;
using Util;

namespace Entity
{
    [Serializable]
    public class Fuel_Status
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public string Status { get; set; }
        public Fuel_Status()
        {
            Ide = Guid.Empty;
            Id = default(int);
            Status = string.Empty;
        }

    }
}
