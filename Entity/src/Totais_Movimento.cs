/*
 * Holds one description and value pair, both kept as text.
 */
using System;

namespace Entity
{
    [Serializable]
    public class Totais_Movimento
    {
        public string Descricao   { get; set; }
        public string Valor       { get; set; }
    }
}
