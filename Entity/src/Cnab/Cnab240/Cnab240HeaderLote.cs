/*
 * Holds one batch header record: Controle, ServicoHeader, Empresa, two Informacao texts, a
 * ControleCobranca with its number and recording date, a DataCredito and a CodOcorrenciaRetorno.
 * The constructor creates every nested object and empties every string, so nothing in a freshly
 * built instance is null.
 */
using System;

namespace Entity.Cnab.Cnab240
{
    [Serializable]
    public class Cnab240HeaderLote
    {
        public Controle Controle { get; set; }
        public ServicoHeader Servico { get; set; }
        public string Cnab { get; set; }
        public Empresa Empresa { get; set; }
        public string Informacao1 { get; set; }
        public string Informacao2 { get; set; }
        public ControleCobranca ControleCobranca { get; set; }
        public DateTime DataCredito { get; set; }
        public string Cnab2 { get; set; }
        public int CodOcorrenciaRetorno { get; set; }

        public Cnab240HeaderLote()
        {
            Controle = new Controle();
            Servico = new ServicoHeader();
            Cnab = string.Empty;
            Empresa = new Empresa();
            Informacao1 = string.Empty;
            Informacao2 = string.Empty;
            ControleCobranca = new ControleCobranca();
            DataCredito = Util.Tool.getDefaultDateTime();
            Cnab2 = string.Empty;
            CodOcorrenciaRetorno = 0;
        }
    }
}
