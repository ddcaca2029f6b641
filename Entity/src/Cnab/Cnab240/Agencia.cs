/*
 * Holds an agency Codigo and its Dv text, starting at zero and an empty string.
 */
using System;

namespace Entity.Cnab.Cnab240
{
    [Serializable]
    public class Agencia
    {
        public int Codigo { get; set; }
        public string Dv { get; set; }

        public Agencia()
        {
            Codigo = 0;
            Dv = string.Empty;
        }
    }
}
