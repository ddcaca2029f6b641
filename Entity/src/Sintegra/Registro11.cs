/*
 * Holds the address and contact fields of one Sintegra record. The constructor sets Tipo and
 * Numero to 0 and every string to empty rather than null.
 */
using Util.Extensions;

namespace Entity.Sintegra
{
    public class Registro11
    {
        public Registro11()
        {
            this.Tipo = 0;
            this.Logradouro = string.Empty;
            this.Numero = 0;
            this.Complemento = string.Empty;
            this.Bairro = string.Empty;
            this.Cep = string.Empty;
            this.NomeDoContato = string.Empty;
            this.Telefone = string.Empty;
        }

        public int Tipo { get; set; }
        public string Logradouro { get; set; }
        public int Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string NomeDoContato { get; set; }
        public string Telefone { get; set; }

        /// <summary>
        /// Tells Sintegra.QuantRegistros whether to count this single record: 0 when Tipo passes
        /// isZero, otherwise 1.
        /// </summary>
        public int QuantRegistro => this.Tipo.isZero() ? 0 : 1;
    }
}
