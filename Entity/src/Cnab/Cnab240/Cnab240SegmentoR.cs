/*
 * Holds SegmentoR data for the same title: Desconto2 and Desconto3, a Multa, payer message texts,
 * a DataLimitePagamento, a ContaDebito with a debit-notice flag, and the link to Cnab240SegmentoS.
 * The first Desconto lives on Cnab240SegmentoP.
 */
using System;

namespace Entity.Cnab.Cnab240
{
    [Serializable]
    public class Cnab240SegmentoR
    {
        public Controle Controle { get; set; }
        public Servico Servico { get; set; }
        public Desconto Desconto2 { get; set; }
        public Desconto Desconto3 { get; set; }
        /// <summary>
        /// Multa reuses JurosMulta, so its code sits in CodJurosMora and its value in JurosMora.
        /// </summary>
        public JurosMulta Multa { get; set; }
        public string InformacaoPagador { get; set; }
        public string Informacao3 { get; set; }
        public string Informacao4 { get; set; }
        public string Cnab { get; set; }
        public DateTime DataLimitePagamento { get; set; }
        public int CodOcorrenciaSacado { get; set; }
        /// <summary>
        /// A full ContaCorrente with its own Agencia and Conta objects, separate from every other
        /// account in the chain.
        /// </summary>
        public ContaCorrente ContaDebito { get; set; }
        public int IdentEmissaoAvisoDebito { get; set; }
        public string Cnab2 { get; set; }
        public Cnab240SegmentoS Cnab240SegmentoS { get; set; }

        public Cnab240SegmentoR()
        {
            Controle = new Controle();
            Servico = new Servico();
            Desconto2 = new Desconto();
            Desconto3 = new Desconto();
            Multa = new JurosMulta();
            InformacaoPagador = string.Empty;
            Informacao3 = string.Empty;
            Informacao4 = string.Empty;
            Cnab = string.Empty;
            DataLimitePagamento = Util.Tool.getDefaultDateTime();
            CodOcorrenciaSacado = 0;
            ContaDebito = new ContaCorrente();
            IdentEmissaoAvisoDebito = 0;
            Cnab2 = string.Empty;
            Cnab240SegmentoS = new Cnab240SegmentoS();
        }
    }
}
