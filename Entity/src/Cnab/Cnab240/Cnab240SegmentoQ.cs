/*
 * Holds SegmentoQ data: the payer in DadosPagador, the SacadorAvalista, a correspondent bank code
 * and its NossoNumero text, and the link to the following Cnab240SegmentoR. Each Cnab240SegmentoP
 * constructor creates one of these, and this constructor builds every nested object.
 */
using System;

namespace Entity.Cnab.Cnab240
{
    [Serializable]
    public class Cnab240SegmentoQ
    {
        public Controle Controle { get; set; }
        public Servico Servico { get; set; }
        public DadosPagador DadosPagador { get; set; }
        public SacadorAvalista SacadorAvalista { get; set; }
        public int CodigoCorrespondenteCompensacao { get; set; }
        public string NossoNumeroBancoCorrespondente { get; set; }
        public string Cnab { get; set; }
        public Cnab240SegmentoR Cnab240SegmentoR { get; set; }

        public Cnab240SegmentoQ()
        {
            Controle = new Controle();
            Servico = new Servico();
            DadosPagador = new DadosPagador();
            SacadorAvalista = new SacadorAvalista();
            CodigoCorrespondenteCompensacao = 0;
            NossoNumeroBancoCorrespondente = string.Empty;
            Cnab = string.Empty;
            Cnab240SegmentoR = new Cnab240SegmentoR();
        }
    }
}
