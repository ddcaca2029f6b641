/*
 * Holds one class photo as raw bytes keyed by its class code, starting with an empty array rather
 * than null.
 */
using System;

namespace Entity
{
    [Serializable]
    public class Classe_Foto
    {
        public int CodigoClasse { get; set; }
        public byte[] Foto { get; set; }

        public Classe_Foto()
        {
            this.CodigoClasse = 0;
            this.Foto = new byte[0];
        }
    }
}
