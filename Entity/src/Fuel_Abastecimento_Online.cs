/*
 * Minimal dispensing reading (nozzle, volume, value) with identity fields, all reset to empty or
 * zero by the constructor; it carries no date, channel or branch.
 */
using System;
using Util;

namespace Entity
{
    [Serializable]
    public class Fuel_Abastecimento_Online
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public string Bico { get; set; }
        public decimal Volume { get; set; }
        public decimal Valor { get; set; }
        
        public Fuel_Abastecimento_Online()
        {
            Ide = Guid.Empty;
            Id = default(int);
            Bico = string.Empty;
            Volume = default(decimal);
            Valor = default(decimal);
         }
    }
}
