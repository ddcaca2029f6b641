/*
 * Holds a single Sintegra record made of a Subtipo, CNPJ and Mensagem text. Sintegra keeps one
 * instance and counts it through QuantRegistro, which is 1 unless Tipo passes isZero.
 */
using Util.Extensions;

namespace Entity.Sintegra
{
    public class Registro88Sme
    {
        public Registro88Sme()
        {
            this.Tipo = 0;
            this.Subtipo = string.Empty;
            this.Cnpj = string.Empty;
            this.Mensagem = string.Empty;
            this.Brancos = string.Empty;
        }
        public int Tipo { get; set; }
        public string Subtipo { get; set; }
        public string Cnpj { get; set; }
        public string Mensagem { get; set; }
        public string Brancos { get; set; }

        public int QuantRegistro => this.Tipo.isZero() ? 0 : 1;
    }
}
