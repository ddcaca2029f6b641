/*
 * One discount entry: code, date and decimal amount. SegmentoP holds the first, and SegmentoR
 * holds Desconto2 and Desconto3.
 */
using System;

namespace Entity.Cnab.Cnab240
{
    public class Desconto
    {
        public int CodDesconto { get; set; }
        public DateTime DataDesconto { get; set; }
        public decimal ValorDesconto { get; set; }

        public Desconto()
        {
            CodDesconto = 0;
            DataDesconto = Util.Tool.getDefaultDateTime();
            ValorDesconto = 0m;
        }
    }
}
