/*
 * File trailer record: Controle, Totais holding batch, record and reconciliation counts, and two
 * Cnab strings. Nothing in this type computes Totais.
 */
using System;

namespace Entity.Cnab.Cnab240
{
    [Serializable]
    public class Cnab240Trailler
    {
        public Controle Controle { get; set; }
        public string Cnab { get; set; }
        public Totais Totais { get; set; }
        public string Cnab2 { get; set; }
        public Cnab240Trailler()
        {
            Controle = new Controle();
            Cnab = string.Empty;
            Totais = new Totais();
            Cnab2 = string.Empty;
        }
    }
}
