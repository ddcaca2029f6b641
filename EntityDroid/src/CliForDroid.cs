/*
 * Serializable client or supplier record with identifier, name and CNPJ; both strings start empty.
 */
using System;

namespace EntityDroid
{
    [Serializable]
    public class CliForDroid
    {
        public Guid Ide { get; set; }
        public string Nome { get; set; }
        public string CNPJ { get; set; }

        public CliForDroid()
        {
            Nome = string.Empty;
            CNPJ = string.Empty;
        }
    }
}
