/*
 * Holds photo bytes for a Filial code with a change timestamp; the constructor starts every field
 * non-null, with an empty byte array and a 1900-01-01 date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Entity
{
    [Serializable]
    public class Filial_Foto
    {
        public int Filial { get; set; }
        public byte[] Foto { get; set; }
        public DateTime Data_Alteracao { get; set; }
        
        public Filial_Foto()
        {
            this.Filial = 0;
            this.Foto = new byte[0];
            this.Data_Alteracao = new DateTime(1900, 1, 1);
        }
    }
}
