/*
 * Sector record with id, code, name, change date and ordering string. The strings start empty and
 * Data_Alteracao starts at a fixed early date rather than DateTime.MinValue.
 */
using System;

namespace EntityDroid
{
    public class SetorDroid
    {
        public Guid Ide { get; set; }
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public string Ordem { get; set; }

        public SetorDroid()
        {
            Nome = string.Empty;
            Data_Alteracao = new DateTime(1900, 1, 1);
            Ordem = string.Empty;
        }
    }
}
