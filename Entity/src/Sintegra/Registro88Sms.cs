/*
 * Has the same shape as Registro88Sme: Subtipo, CNPJ, Mensagem and Brancos. Sintegra holds one
 * instance, and QuantRegistro adds 1 to the file total unless Tipo passes isZero.
 */
using Util.Extensions;

namespace Entity.Sintegra
{
    public class Registro88Sms
    {
        public Registro88Sms()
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
