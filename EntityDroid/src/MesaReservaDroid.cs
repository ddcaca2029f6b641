/*
 * Reservation data made of headcount, note and date; Obs starts empty and Data at a fixed early
 * date.
 */
using System;

namespace EntityDroid
{
    public class MesaReservaDroid
    {
        public int QtdePessoa { get; set; }
        public string Obs { get; set; }
        public DateTime Data { get; set; }

        public MesaReservaDroid() {
            Obs = string.Empty;
            Data = new DateTime(1900,1,1);
        }
    }
}
