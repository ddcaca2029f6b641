/*
 * Account Numero as an int, which keeps no leading zeros, plus its Dv text.
 */
using System;

namespace Entity.Cnab.Cnab240
{
    [Serializable]
    public class Conta
    {
        public int Numero { get; set; }
        public string Dv { get; set; }
        public Conta()
        {
            Numero = 0;
            Dv = string.Empty;
        }
    }
}
