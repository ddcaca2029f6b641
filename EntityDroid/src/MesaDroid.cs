/*
 * Serializable table record with number, seats, reservation date and an int Tipo that holds one of
 * the TIPO_MESA values.
 */
using System;
using System.ComponentModel;

namespace EntityDroid
{
    [Serializable]
    public class MesaDroid
    {
        public enum TIPO_MESA
        {
            [Description("Mesa")]
            MESA = 1,
            [Description("Comanda")]
            COMANDA = 2,
            [Description("Tela de pedido")]
            PEDIDO = 3
        }

        public Guid Ide { get; set; }
        public int Numero { get; set; }
        public int Lugares { get; set; }
        public DateTime ReservaData { get; set; }
        public int Tipo { get; set; }

        /// <summary>
        /// ReservaData starts at a fixed early date rather than DateTime.MinValue.
        /// </summary>
        public MesaDroid()
        {
            ReservaData = new DateTime(1900, 1, 1);
        }

        /// <summary>
        /// 1 is TIPO_MESA.MESA, so comanda (2) and pedido (3) return false.
        /// </summary>
        public bool isMesa() => Tipo.Equals(1);
    }
}
