/*
 * Holds a family photo as raw bytes with its family code; Foto starts as an empty array, not null.
 */
using System;

namespace Entity
{
    [Serializable]
    public class Familia_Foto
    {
        #region Construtor
        public Familia_Foto()
        {
            CodigoFamilia = 0;
            Foto = new byte[] { };
        }
        #endregion

        public int CodigoFamilia { get; set; }

        public byte[] Foto { get; set; }
    }
}
