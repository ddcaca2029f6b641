/*
 * Same shape: a description paired with a value, both stored as text.
 */
using System;

namespace Entity
{
    [Serializable]
    public class Totais_Movimento_Produto
    {
        public string Descricao   { get; set; }
        public string Valor       { get; set; }
    }
}
