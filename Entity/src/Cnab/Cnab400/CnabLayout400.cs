/*
 * Data classes for a CNAB 400 file. Cnab400Layout groups one header, a list of movement records, a
 * list of variable-message records and one trailer, and each movement owns a Cnab400Multa for its
 * fine. Apart from the child objects made in constructors, no record here sets defaults, so until
 * they are assigned their strings are null, numbers zero and dates DateTime.MinValue, unlike the
 * 240 classes. The movement class also derives a monthly interest value and defines per-bank fine
 * codes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Entity.Enumerators;
using Util;
using Util.Extensions;

namespace Entity.Cnab.Cnab400
{
    [Serializable]
    public class Cnab400Layout
    {
        /// <summary>
        /// These are public fields, not properties like the members of the record classes below.
        /// </summary>
        public Cnab400Header Header;
        public List<Cnab400Movimento> Movimentos;
        public List<Cnab400MensagemVariavel> Mensagens;
        public Cnab400Trailler Trailler;

        /// <summary>
        /// All parts are created up front so a layout can be filled without null checks.
        /// </summary>
        public Cnab400Layout()
        {
            Header = new Cnab400Header();
            Movimentos = new List<Cnab400Movimento>();
            Mensagens = new List<Cnab400MensagemVariavel>();
            Trailler = new Cnab400Trailler();
        }
    }

    /// <summary>
    /// Each record class carries its own CodRegistro and NumSeqRegistro. Nothing here assigns or
    /// checks them, so the sequence numbers are whatever the caller sets.
    /// </summary>
    [Serializable]
    public class Cnab400Header
    {
        public int CodRegistro { get; set; }
        public int CodRemessa { get; set; }
        public string LitTransmissao { get; set; }
        public int CodAgenciaCedente { get; set; }
        public string DigitoAgenciaCedente { get; set; }
        public int ContaCorrenteCedente { get; set; }
        public string DigitoContaCorrenteCedente { get; set; }
        public int CodCedente { get; set; }
        public string DigitoCedente { get; set; }
        public string CodCedenteLider { get; set; }
        public int CodServico { get; set; }
        public string LitServico { get; set; }
        public string CodTransmissao { get; set; }
        public string NomeCedente { get; set; }
        public int CodBanco { get; set; }
        public string NomeBanco { get; set; }
        /// <summary>
        /// With no constructor, DataGravacao starts at DateTime.MinValue rather than a project
        /// default date.
        /// </summary>
        public DateTime DataGravacao { get; set; }
        /// <summary>
        /// Mensagem1 to Mensagem5 are five independent message slots. Any of them not set stays
        /// null.
        /// </summary>
        public string Mensagem1 { get; set; }
        public string Mensagem2 { get; set; }
        public string Mensagem3 { get; set; }
        public string Mensagem4 { get; set; }
        public string Mensagem5 { get; set; }
        public int NumRemessa { get; set; }
        public int NumSeqRegistro { get; set; }
        public string IdentificacaoSistema { get; set; }
    }

    /// <summary>
    /// Holds up to three variable messages. Each MsgVariavel string pairs with the
    /// SubsequenciaRegistro field just above it.
    /// </summary>
    [Serializable]
    public class Cnab400MensagemVariavel
    {
        public string CodRegistro { get; set; }
        public string CodAgenciaBeneficiario { get; set; }
        public string ContaMovimentoBeneficiario { get; set; }
        public string ContaCobrancaBeneficiario { get; set; }

        public string SubsequenciaRegistro1 { get; set; }
        public string MsgVariavel1 { get; set; }

        public string SubsequenciaRegistro2 { get; set; }
        public string MsgVariavel2 { get; set; }

        public string SubsequenciaRegistro3 { get; set; }
        public string MsgVariavel3 { get; set; }

        /// <summary>
        /// Private, so it is set only inside this class.
        /// </summary>
        private string IdentComplemento { get; set; }
        public string Complemento { get; set; }

        public int NumSeqRegistro { get; set; }
    }

    /// <summary>
    /// One movement record per title, holding assignor and payer details, dates, amounts and
    /// collection instructions.
    /// </summary>
    [Serializable]
    public class Cnab400Movimento
    {
        public int CodRegistro { get; set; }
        public string TipoInscCedente { get; set; }
        public string CnpjCpfCedente { get; set; }
        public string CodTransmissao { get; set; }
        public int CodCedente { get; set; }
        public string DigitoCedente { get; set; }
        public int CodAgenciaBeneficiario { get; set; }
        public string DigitoAgenciaBeneficiario { get; set; }
        public int ContaCorrenteBeneficiario { get; set; }
        public string DigitoContaCorrenteBeneficiario { get; set; }
        public string NumControleParticipante { get; set; }
        /// <summary>
        /// NossoNumero is a long here but a string in the 240 segment, so leading zeros are not
        /// kept in this record.
        /// </summary>
        public long NossoNumero { get; set; }

        public DateTime DataSegundoDesconto { get; set; }
        public string InfMulta { get; set; }
        /// <summary>
        /// PercentMulta and ValorMulta here are separate from PercentMulta in the owned
        /// Cnab400Multa, and nothing here keeps them in step.
        /// </summary>
        public decimal PercentMulta { get; set; }
        public decimal ValorMulta { get; set; }
        public string UnidValorMoeda { get; set; }
        public decimal ValOutraMoeda { get; set; }
        public DateTime DataCobrancaMulta { get; set; }
        public string CodCarteiraRemessa { get; set; }
        public string CodCarteira { get; set; }
        public string DigitoCarteira { get; set; }
        public int Emitente { get; set; }
        public string CodOcorrencia { get; set; }
        public string SeuNumero { get; set; }
        public DateTime DataVencimentoTitulo { get; set; }
        public decimal ValTituloMoedaCorrente { get; set; }
        public int NumBanco { get; set; }
        public string EspecieDocumento { get; set; }
        public string TipoAceite { get; set; }
        public DateTime DataEmissaoTitulo { get; set; }
        public int PrimeiraInstrucaoCobranca { get; set; }
        public int SegundaInstrucaoCobranca { get; set; }
        /// <summary>
        /// ValMoraDia is the only input to ValMoraMes below.
        /// </summary>
        public decimal ValMoraDia { get; set; }
        public DateTime DataLimiteDesconto { get; set; }
        public decimal ValDesconto { get; set; }
        public decimal ValIOF { get; set; }
        public decimal ValAbatimento { get; set; }
        public string TipoInscSacado { get; set; }
        public string CpfSacado { get; set; }
        public string NomeSacado { get; set; }
        public string EndSacado { get; set; }
        public string BairroSacado { get; set; }
        public string CepSacado { get; set; }
        public string ComplCepSacado { get; set; }
        public string MunicipioSacado { get; set; }
        public string UfSacado { get; set; }
        public string NomeSacador { get; set; }
        public int DiasProtesto { get; set; }
        public int NumSeqRegistro { get; set; }

        /// <summary>
        /// Created in the constructor, so it is never null for a new instance.
        /// </summary>
        public Cnab400Multa Cnab400Multa { get; set; }
        /// <summary>
        /// Only the fine record is created. Every other member keeps the language default: null
        /// strings, zero numbers and DateTime.MinValue dates.
        /// </summary>
        public Cnab400Movimento()
        {
            Cnab400Multa = new Cnab400Multa();
        }

        /// <summary>
        /// Monthly interest is taken as 30 days of daily interest: a daily 0.50 gives 15.00.
        /// </summary>
        public decimal ValMoraMes => ValMoraDia * 30m;

        #region ENUM DO TIPO DE MULTA
        /// <summary>
        /// Bradesco uses 2 to charge a fine and 0 for none.
        /// </summary>
        public enum INFO_MULTA_BRADESCO
        {
            /// <summary>
            /// The second pair of names are aliases with the same numbers, so either spelling gives
            /// 0 or 2.
            /// </summary>
            SEM_MULTA = 0,
            COBRAR_MULTA = 2,
            SemMulta = SEM_MULTA, PercentualMulta = COBRAR_MULTA
        }

        /// <summary>
        /// Santander's codes are written from the Description strings, 4 to charge and 0 for none.
        /// </summary>
        public enum INFO_MULTA_SANTANDER
        {
            /// <summary>
            /// Each alias repeats the Description of the value it names, so reading the Description
            /// gives the same code whichever name is used.
            /// </summary>
            [Description("0")] SEM_MULTA = 0,
            [Description("4")] COBRAR_MULTA = 4,
            [Description("0")] SemMulta = SEM_MULTA,
            [Description("4")] ComMulta = COBRAR_MULTA
        }
        #endregion
    }

    /// <summary>
    /// The fine record has its own CodRegistro and NumSeqRegistro, so it is numbered separately
    /// from the movement that owns it.
    /// </summary>
    [Serializable]
    public class Cnab400Multa
    {
        public int CodRegistro { get; set; }

        public string CodMulta { get; set; }
        public DateTime DataMulta { get; set; }
        public decimal PercentMulta { get; set; }

        public int NumSeqRegistro { get; set; }
    }

    /// <summary>
    /// QuantRegistros and ValTotal are stored values. Nothing here counts Movimentos or sums their
    /// amounts.
    /// </summary>
    [Serializable]
    public class Cnab400Trailler
    {
        public int CodRegistro { get; set; }

        public int QuantRegistros { get; set; }
        public decimal ValTotal { get; set; }

        public int NumSeqRegistro { get; set; }
    }
}
