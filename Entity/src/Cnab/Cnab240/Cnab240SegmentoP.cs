/*
 * Models one SegmentoP detail record for a title and, through Cnab240SegmentoQ, the chain of
 * segments that follow it. Cnab240LayoutRemessa keeps these in a list, and each one carries its
 * own Q instance rather than Q records being held in a separate list. The constructor fills every
 * reference and string. Amounts start at 0m, and dates come from Util.Tool.getDefaultDateTime.
 */
using System;

namespace Entity.Cnab.Cnab240
{
    [Serializable]
    public class Cnab240SegmentoP
    {
        public Controle Controle { get; set; }
        public Servico Servico { get; set; }
        public ContaCorrente ContaCorrente { get; set; }
        public NossoNumero NossoNumero { get; set; }
        public CaracteristicaCobranca CaracteristicaCobranca { get; set; }
        public string NumDocumento { get; set; }
        public DateTime DataVencimento { get; set; }
        /// <summary>
        /// Decimal keeps cent amounts exact; this type does no rounding or scaling.
        /// </summary>
        public decimal ValorTitulo { get; set; }
        public int AgenciaCobradora { get; set; }
        public string Dv { get; set; }
        public int EspecieTitulo { get; set; }
        public string Aceite { get; set; }
        public DateTime DataEmissao { get; set; }
        /// <summary>
        /// Juros uses the same JurosMulta type that SegmentoR uses for Multa.
        /// </summary>
        public JurosMulta Juros { get; set; }
        public Desconto Desconto { get; set; }
        public decimal ValorIof { get; set; }
        public decimal ValorAbatimento { get; set; }
        public string UsoBeneficiario { get; set; }
        public int CodProtesto { get; set; }
        public int PrazoProtesto { get; set; }
        public int CodBaixaDevolucao { get; set; }
        /// <summary>
        /// Kept as text, unlike the int PrazoProtesto, so the value stays exactly as assigned.
        /// </summary>
        public string PrazoBaixaDevolucao { get; set; }
        public int CodMoeda { get; set; }
        public int NumContrato { get; set; }
        public string Cnab { get; set; }
        /// <summary>
        /// Next segment for this title; Q in turn owns R, so one P instance roots the whole chain.
        /// </summary>
        public Cnab240SegmentoQ Cnab240SegmentoQ { get; set; }
        /// <summary>
        /// A separate Empresa per segment; the constructor does not share it with the batch
        /// header's Empresa.
        /// </summary>
        public Empresa Empresa { get; set; }

        public Cnab240SegmentoP()
        {
            Controle = new Controle();
            Servico = new Servico();
            ContaCorrente = new ContaCorrente();
            NossoNumero = new NossoNumero();
            CaracteristicaCobranca = new CaracteristicaCobranca();
            NumDocumento = string.Empty;
            DataVencimento = Util.Tool.getDefaultDateTime();
            ValorTitulo = 0m;
            AgenciaCobradora = 0;
            Dv = string.Empty;
            EspecieTitulo = 0;
            Aceite = string.Empty;
            DataEmissao = Util.Tool.getDefaultDateTime();
            Juros = new JurosMulta();
            Desconto = new Desconto();
            ValorIof = 0m;
            ValorAbatimento = 0m;
            UsoBeneficiario = string.Empty;
            CodProtesto = 0;
            PrazoProtesto = 0;
            CodBaixaDevolucao = 0;
            PrazoBaixaDevolucao = string.Empty;
            CodMoeda = 0;
            NumContrato = 0;
            Cnab = string.Empty;
            Cnab240SegmentoQ = new Cnab240SegmentoQ();
            Empresa = new Empresa();
        }
    }
}
