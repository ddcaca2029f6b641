/*
 * Describes a partner or officer of a branch identified by Filial__Codigo, with capital share and
 * value, pro-labore, entry and exit dates, and the details of a representing attorney. The person
 * is a nested Cli_For, and Pessoa__Ide reads and writes that object's Ide rather than keeping its
 * own copy. The get-prefixed properties turn the stored type code and dates into display text.
 */
using System;
using System.ComponentModel;
using Util.Extensions;
using static Util.Enumerators.Registro;
using static Util.Tool;

namespace Entity
{
    [Serializable]
    public class FilialSocio
    {
        public Guid Ide { get; set; }
        
        public int Id { get; set; }

        public int Filial__Codigo { get; set; }

        public Cli_For Pessoa { get; set; }

        /// <summary>
        /// Has no backing field: assigning a different Cli_For to Pessoa changes what this returns,
        /// and setting it alters the Ide of whichever Cli_For Pessoa holds.
        /// </summary>
        public Guid Pessoa__Ide
        {
            get { return Pessoa.Ide; }
            set { Pessoa.Ide = value; }
        }

        public DateTime DataAlteracao { get; set; }

        public int Status { get; set; }

        /// <summary>
        /// Holds a TipoDeSocio value as an int; None (0) is the constructor default.
        /// </summary>
        public int TipoSocio { get; set; }

        public bool Administrador { get; set; }

        public bool ResponsavelCnpj { get; set; }

        public decimal PercentualCapital { get; set; }

        public decimal ValorCapital { get; set; }

        public decimal ValorProLabore { get; set; }

        public DateTime Entrada { get; set; }

        public DateTime Exclusao { get; set; }

        public string ProcuradorNome { get; set; }

        public int ProcuradorFisicaJuridica { get; set; }

        public string ProcuradorTipoIe { get; set; }

        public string ProcuradorCpfCnpj { get; set; }

        public string ProcuradorRgIe { get; set; }

        public string ProcuradorRgOrgaoExpeditor { get; set; }

        public string ProcuradorRgUfExpeditor { get; set; }

        public DateTime ProcuradorRgEmissao { get; set; }

        /// <summary>
        /// Nenhum and PF are aliases with the values of None and Socio, so either name gives the
        /// same stored int; each alias carries the same description as its original, so the label
        /// does not depend on which name a value resolves to.
        /// </summary>
        public enum TipoDeSocio
        {
            [Description("")]
            None = 0,

            [Description("Sócio")]
            Socio = 1,

            [Description("Diretor")]
            Diretor = 2,

            [Description("Presidente")]
            Presidente = 3,

            [Description("")]
            Nenhum = None,
            [Description("Sócio")] PF = Socio
        }

        public FilialSocio()
        {
            Ide = Guid.Empty;
            Filial__Codigo = 0;
            // Pessoa is created before Pessoa__Ide is assigned because that setter writes through
            // to it; the next line simply copies the new Cli_For's Ide onto itself.
            Pessoa = new Cli_For();
            Pessoa__Ide = Pessoa.Ide;
            DataAlteracao = getDefaultDateTime();
            Status = (int)Util.Enumerators.Registro.Status.ATIVO;
            TipoSocio = TipoDeSocio.None.toInt();
            Administrador = false;
            ResponsavelCnpj = false;
            PercentualCapital = 0;
            ValorCapital = 0;
            ValorProLabore = 0;
            Entrada = getDefaultDateTime();
            Exclusao = getDefaultDateTime();
            ProcuradorNome = string.Empty;
            // The attorney defaults to a legal person, and its IE type is stored as the
            // description text of CONTRIBUINTE, not as an int code.
            ProcuradorFisicaJuridica = Cli_For.FISICA_JURIDICA.JURIDICA.toInt();
            ProcuradorTipoIe = Cli_For.TIPO_IE.CONTRIBUINTE.toStringDescription();
            ProcuradorCpfCnpj = string.Empty;
            ProcuradorRgIe = string.Empty;
            ProcuradorRgOrgaoExpeditor = string.Empty;
            ProcuradorRgUfExpeditor = string.Empty;
            ProcuradorRgEmissao = getDefaultDateTime();
        }

        /// <summary>
        /// Casts the stored int back to TipoDeSocio and returns its description, so 2 gives
        /// "Diretor" and 0 gives empty text.
        /// </summary>
        public string getTipoSocio { get { return ((TipoDeSocio)TipoSocio).toStringDescription(); } }

        public string getDataEntrada { get { return Entrada.toStringOrEmpty(); } }

        public string getDataExclusao { get { return Exclusao.toStringOrEmpty(); } }
    }
}
