/*
 * Carries file-level values: a Codigo, a generation date-time, and Sequencia, Layout and Densidade
 * numbers. The constructor zeroes the numbers and takes the date from
 * Util.Tool.getDefaultDateTime.
 */
using System;

namespace Entity.Cnab.Cnab240
{
    [Serializable]
    public class Arquivo
    {
        public int Codigo { get; set; }
        public DateTime DataHoraGeracao { get; set; }
        public int Sequencia { get; set; }
        public int Layout { get; set; }
        public int Densidade { get; set; }

        public Arquivo()
        {
            Codigo = 0;
            DataHoraGeracao = Util.Tool.getDefaultDateTime();
            Sequencia = 0;
            Layout = 0;
            Densidade = 0;
        }
    }
}
