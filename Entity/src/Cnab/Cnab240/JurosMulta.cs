/*
 * Code, date and decimal value for a charge. It serves as both SegmentoP.Juros and
 * SegmentoR.Multa, so both share these property names.
 */
using System;

namespace Entity.Cnab.Cnab240
{
    public class JurosMulta
    {
        public int CodJurosMora { get; set; }
        public DateTime DataJurosMora { get; set; }
        public decimal JurosMora { get; set; }
        public JurosMulta()
        {
            CodJurosMora = 0;
            DataJurosMora = Util.Tool.getDefaultDateTime();
            JurosMora = 0m;
        }
    }
}
