/*
 * Remessa or retorno number and recording date for a batch header; the date comes from
 * Util.Tool.getDefaultDateTime.
 */
using System;

namespace Entity.Cnab.Cnab240
{
    public class ControleCobranca
    {
        public int NumRemessaRetorno { get; set; }
        public DateTime DataGravacao { get; set; }

        public ControleCobranca()
        {
            NumRemessaRetorno = 0;
            DataGravacao = Util.Tool.getDefaultDateTime();
        }
    }
}
