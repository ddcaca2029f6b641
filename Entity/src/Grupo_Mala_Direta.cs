/*
 * Simple record with Codigo, Nome and Data_Alteracao, defaulting to zero, an empty string and a
 * fixed sentinel date.
 */
using Util;
using System;

namespace Entity
{
    [Serializable]
    public class Grupo_Mala_Direta
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public DateTime Data_Alteracao { get; set; }

        public Grupo_Mala_Direta()
        {
            this.Codigo = 0;
            this.Nome = string.Empty;
            this.Data_Alteracao = new DateTime(1900, 1, 1);
        }
    }
}
