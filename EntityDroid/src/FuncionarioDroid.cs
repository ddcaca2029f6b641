/*
 * Serializable employee record with identifier, numeric code, name and nickname; both strings
 * start empty, so neither is null on a new instance.
 */
using System;

namespace EntityDroid
{
    [Serializable]
    public class FuncionarioDroid
    {
        public Guid Ide { get; set; }
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string Apelido { get; set; }

        public FuncionarioDroid()
        {
            Nome = string.Empty;
            Apelido = string.Empty;
        }
    }
}
