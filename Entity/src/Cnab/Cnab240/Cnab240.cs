/*
 * Plain data classes for a CNAB 240 return: a layout object holds the file header, one batch
 * header, a list of T segments and the two trailers, and each T segment carries its paired U
 * segment, while S segments hold slip print lines. Every constructor fills each member with zero,
 * an empty string, Tool.getDefaultDateTime, an enum value or a new child object, so a freshly
 * built tree has no null references and can be filled field by field. No parsing or validation
 * happens here; the classes only hold values.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity.Cnab.Cnab240
{
    /// <summary>
    /// The constructor starts every part at zero or an empty string.
    /// </summary>
    [Serializable]
    public class NossoNumero
    {
        /// <summary>
        /// The title number and its check digit are separate fields; nothing here computes
        /// NumTituloDv from NumTitulo or checks one against the other.
        /// </summary>
        public long NumTitulo { get; set; }
        public int NumTituloDv { get; set; }
        public int Parcela { get; set; }
        public int Modalidade { get; set; }
        public int TipoFormulario { get; set; }
        /// <summary>
        /// Espaco is the only text part, and it starts as an empty string rather than null.
        /// </summary>
        public string Espaco { get; set; }

        public NossoNumero()
        {
            NumTitulo = 0;
            NumTituloDv = 0;
            Parcela = 0;
            Modalidade = 0;
            TipoFormulario = 0;
            Espaco = string.Empty;
        }
    }


    /// <summary>
    /// Codigo is text rather than a number, so any leading zeros in a code are kept as written.
    /// </summary>
    public class OcorrenciaPagador
    {
        public string Codigo { get; set; }
        public DateTime DataOcorrencia { get; set; }
        public decimal ValorOcorrenca { get; set; }
        public string ComplOcorrencia { get; set; }

        public OcorrenciaPagador()
        {
            Codigo = string.Empty;
            // Dates start at Tool.getDefaultDateTime instead of DateTime.MinValue, so "not set"
            // checks must compare against that value.
            DataOcorrencia = Tool.getDefaultDateTime();
            ValorOcorrenca = 0;
            ComplOcorrencia = string.Empty;
        }
    }

    /// <summary>
    /// All amounts are decimal, so currency values are held without binary rounding. ValorLiquido
    /// is stored as given and is not derived from the other amounts here.
    /// </summary>
    public class DadosTitulo
    {
        public decimal Acrescimo { get; set; }
        public decimal Desconto { get; set; }
        public decimal Abatimento { get; set; }
        public decimal Iof { get; set; }
        public decimal ValorPago { get; set; }
        public decimal ValorLiquido { get; set; }

        public DadosTitulo()
        {
            Acrescimo = 0;
            Desconto = 0;
            Abatimento = 0;
            Iof = 0;
            ValorPago = 0;
            ValorLiquido = 0;
        }
    }

    /// <summary>
    /// Retorno holds a single batch: one header and trailer of each kind with the T segments
    /// between them.
    /// </summary>
    [Serializable]
    public class Cnab240LayoutRetorno
    {
        public Cnab240Header Header { get; set; }
        public Cnab240HeaderLote HeaderLote { get; set; }
        public List<Cnab240SegmentoT> Cnab240SegmentoT { get; set; }
        public Cnab240TraillerLote TraillerLote { get; set; }
        public Cnab240Trailler Trailler { get; set; }

        /// <summary>
        /// Because every part is created up front, code reading a return can assign straight into
        /// Header, HeaderLote and the trailers. The T list starts empty and grows as segments are
        /// added.
        /// </summary>
        public Cnab240LayoutRetorno()
        {
            Header = new Cnab240Header();
            HeaderLote = new Cnab240HeaderLote();
            Cnab240SegmentoT = new List<Cnab240SegmentoT>();
            TraillerLote = new Cnab240TraillerLote();
            Trailler = new Cnab240Trailler();
        }
    }



    /// <summary>
    /// Second half of a T/U pair, holding the title's charges and payments, the occurrence and
    /// credit dates, and payer occurrence details.
    /// </summary>
    [Serializable]
    public class Cnab240SegmentoU
    {
        public Controle Controle { get; set; }
        public Servico Servico { get; set; }
        public DadosTitulo DadosTitulo { get; set; }
        public decimal OutrasDespesas { get; set; }
        public decimal OutrosCreditos { get; set; }
        public DateTime DataOcorrencia { get; set; }
        public DateTime DataCredito { get; set; }
        public OcorrenciaPagador OcorrenciaPagador { get; set; }
        public int CodBancoCorrespondente { get; set; }
        public int NumBancoCorrespondente { get; set; }
        public string Cnab { get; set; }

        public Cnab240SegmentoU()
        {
            Controle = new Controle();
            Servico = new Servico();
            DadosTitulo = new DadosTitulo();
            OutrasDespesas = 0;
            OutrosCreditos = 0;
            // Both dates start at the same default, so a date still equal to
            // Tool.getDefaultDateTime was never filled.
            DataOcorrencia = Tool.getDefaultDateTime();
            DataCredito = Tool.getDefaultDateTime();
            OcorrenciaPagador = new OcorrenciaPagador();
            CodBancoCorrespondente = 0;
            NumBancoCorrespondente = 0;
            Cnab = string.Empty;
        }
    }

    /// <summary>
    /// First record of a pair. NossoNumero here is a plain string, not the NossoNumero class above,
    /// so its parts are not split out.
    /// </summary>
    [Serializable]
    public class Cnab240SegmentoT
    {
        public Controle Controle { get; set; }
        public Servico Servico { get; set; }
        public Empresa Empresa { get; set; }
        public string NossoNumero { get; set; }
        public int NumDocumento { get; set; }
        public DateTime Vencimento { get; set; }
        public decimal ValorTitulo { get; set; }
        public int BancoCobrador { get; set; }
        public int AgenciaCobradora { get; set; }
        public int Dv { get; set; }
        public string IdentificacaoTitulo { get; set; }
        public int CodMoeda { get; set; }
        public DadosPagador DadosPagador { get; set; }
        public int NumContrato { get; set; }
        public decimal ValorTarifas { get; set; }
        public string MotivoOcorrencia { get; set; }
        public string Cnab { get; set; }
        /// <summary>
        /// Each T segment owns its U segment, created with it, so T and U records are read as a
        /// pair.
        /// </summary>
        public Cnab240SegmentoU Cnab240SegmentoU { get; set; }

        public Cnab240SegmentoT()
        {
            Controle = new Controle();
            Servico = new Servico();
            Empresa = new Empresa();
            NossoNumero = string.Empty;
            NumDocumento = 0;
            // Vencimento starts at the shared default date, like the dates in the U segment.
            Vencimento = Tool.getDefaultDateTime();
            ValorTitulo = 0;
            BancoCobrador = 0;
            AgenciaCobradora = 0;
            Dv = 0;
            IdentificacaoTitulo = string.Empty;
            CodMoeda = 0;
            DadosPagador = new DadosPagador();
            NumContrato = 0;
            ValorTarifas = 0;
            MotivoOcorrencia = string.Empty;
            Cnab = string.Empty;
            Cnab240SegmentoU = new Cnab240SegmentoU();
        }
    }

    /// <summary>
    /// Holds one print line for a slip. Mensagem is the text, NumLinha its line number, and
    /// TipoImpressao says where on the slip it goes.
    /// </summary>
    [Serializable]
    public class Cnab240SegmentoS
    {
        public Controle Controle { get; set; }
        public Servico Servico { get; set; }
        public IdentificadorImpressao TipoImpressao { get; set; }
        public int NumLinha { get; set; }
        public string Mensagem { get; set; }
        public int TipoFonte { get; set; }
        public string Cnab { get; set; }
        public string Informacao5 { get; set; }
        public string Informacao6 { get; set; }
        public string Informacao7 { get; set; }
        public string Informacao8 { get; set; }
        public string Informacao9 { get; set; }

        public Cnab240SegmentoS()
        {
            Controle = new Controle();
            Servico = new Servico();
            // New S segments default to the instruction body of the payment slip.
            TipoImpressao = IdentificadorImpressao.CorpoInstrucoesBloqueto;
            NumLinha = 0;
            Mensagem = string.Empty;
            TipoFonte = 0;
            Cnab = string.Empty;
            Informacao5 = string.Empty;
            Informacao6 = string.Empty;
            Informacao7 = string.Empty;
            Informacao8 = string.Empty;
            Informacao9 = string.Empty;
        }

        /// <summary>
        /// Several names share one number, so ToString on a value such as 1 may return any of its
        /// aliases. Compare these by value, not by name.
        /// </summary>
        public enum IdentificadorImpressao
        {
            /// <summary>
            /// Numeric values are the print-position codes used for the slip.
            /// </summary>
            FrenteBloqueto = 1,
            VersoBloqueto = 2,
            CorpoInstrucoesBloqueto = 3,
            // The banks' remittance writers: 1 and 2 carry a message line, 3 the information blocks.
            MENSAGEM_1 = FrenteBloqueto, MENSAGEM_2 = VersoBloqueto,
            SegmentoMensagem = FrenteBloqueto, BBTornaMaisSimples = VersoBloqueto,
            Simples = FrenteBloqueto, TooFolha = VersoBloqueto,
            BeneficiarioComptador = CorpoInstrucoesBloqueto
        }
    }
}
