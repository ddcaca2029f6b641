/*
 * Holds fixed values for CFe generation and the shape of a SAT reply. The reply's code, message,
 * XML and linked movement all start set to zero, empty or a new object rather than null.
 */
using Util.Extensions;

namespace Entity
{
    public class CFe
    {
        public const string VERSAO_LAYOUT = "0.08";
        public const string CNPJ_SOFTWARE_HOUSE = "00000000000000";

        public CFe()
        {

        }
    }

    public class CFeRespostaSat
    {
        public int Codigo { get; set; }
        public string Mensagem { get; set; }
        public string Xml { get; set; }
        public Movimento_NFe MovimentoNFe { get; set; }

        public CFeRespostaSat()
        {
            this.Codigo = 0;
            this.Mensagem = string.Empty;
            this.Xml = string.Empty;
            this.MovimentoNFe = new Movimento_NFe();
        }
    }
}
