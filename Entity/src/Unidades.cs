/*
 * Describes a unit with its code, description and whether fractional quantities are allowed; the
 * constructor gives every field a non-null starting value, using 1900-01-01 as the unset date.
 */
using System;

namespace Entity
{
    [Serializable]
    public class Unidades 
    {
        public Guid      Ide              { get; set; }
        public string    Unidade          { get; set; }
        public string    Descricao        { get; set; }
        public bool      QtdeFracionada   { get; set; }
        public DateTime  Data_Alteracao   { get; set; }

        public Unidades()
        {
            Ide            = Guid.Empty;
            Unidade        = string.Empty;
            Descricao      = string.Empty;
            QtdeFracionada = false;
            Data_Alteracao = new DateTime(1900, 1, 1);
        }
    }
}
