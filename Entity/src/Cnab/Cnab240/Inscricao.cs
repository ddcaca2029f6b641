/*
 * Tipo is an int, not TipoInscricao, and starts at 0, which matches neither enum value.
 */
using System;

namespace Entity.Cnab.Cnab240
{
    public class Inscricao
    {
        public enum TipoInscricao
        {
            Cpf = 1,
            Cnpj = 2
        }

        public int Tipo { get; set; }
        public Int64 Numero { get; set; }

        public Inscricao()
        {
            Tipo = 0;
            Numero = 0;
        }

    }
}
