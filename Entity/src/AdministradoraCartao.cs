/*
 * Describes a card administrator with its fee, days and payment flags. The card type is stored as
 * the one-letter text from TIPO_CARTAO's Description, "D" or "C". isCredito, isDebito and getTipo
 * all compare that text, and getFormaPagamentoPaygo maps the Pix flag to a PayGo payment form. The
 * Cli_For__Ide wrapper creates a Cli_For on first access.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Entity.Enumerators.MovimentoEnumerators.TefEnumerators.PaygoEnumerators;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class AdministradoraCartao
    {
        public Int32 Codigo { get; set; }
        public String Nome { get; set; }
        public String Tipo { get; set; }
        public Boolean Inativo { get; set; }
        public DateTime DataAlteracao { get; set; }
        public Int32 Dias { get; set; }
        public Decimal Taxa { get; set; }
        public Int32 Status { get; set; }
        public Boolean DebitoPreDatado { get; set; }
        public Boolean Voucher { get; set; }
        public Boolean Pix { get; set; }
        public Guid Cli_For__Ide
        {
            get
            {
                if (Cli_For == null) Cli_For = new Cli_For();
                return Cli_For.Ide;
            }
            set
            {
                if (Cli_For == null) Cli_For = new Cli_For();
                Cli_For.Ide = value;
            }
        }
        public String Adquirente { get; set; }

        public AdministradoraCartao()
        {
            Codigo = 0;
            Nome = String.Empty;
            // Starts as debit, the Description of DEBITO, which is "D".
            Tipo = TIPO_CARTAO.DEBITO.toStringDescription();
            Inativo = false;
            Dias = 0;
            Taxa = 0;
            Status = (Registro.Status.Ativo).toInt();
            DataAlteracao = Tool.getDefaultDateTime();
            DebitoPreDatado = false;
            Voucher = false;
            Pix = false;
            // Setting through the wrapper also creates Cli_For, so Cli_For is non-null after
            // construction.
            Cli_For__Ide = Guid.Empty;
            Adquirente = String.Empty;
        }

        public Cli_For Cli_For { get; set; }

        public bool isCredito()
        {
            return Tipo.Equals(TIPO_CARTAO.CREDITO.toStringDescription());
        }
        public bool isDebito()
        {
            return Tipo.Equals(TIPO_CARTAO.DEBITO.toStringDescription());
        }

        /// <summary>
        /// Member values are the char codes of the letters, and every alias keeps the same
        /// one-letter Description. Text built from this enum is therefore only "D" or "C".
        /// </summary>
        public enum TIPO_CARTAO
        {
            [Description("D")] DEBITO = 'D',
            [Description("C")] CREDITO = 'C',
            [Description("C")]
            Credito = CREDITO,
            [Description("D")]
            Debito = DEBITO,
            [Description("D")]
            Débito = DEBITO,
        }

        /// <summary>
        /// Display label from the stored letter. Any other text, including lowercase, yields an
        /// empty string.
        /// </summary>
        public String getTipo { get { return (Tipo == ('C').ToString()) ? "Crédito" : (Tipo == ('D').ToString()) ? "Débito" : String.Empty; } }

        /// <summary>
        /// Pix selects CarteiraDigital and anything else selects Cartao. Voucher and
        /// DebitoPreDatado do not affect the result.
        /// </summary>
        public int getFormaPagamentoPaygo()
        {
            return Pix ? FormaDePagamento.CarteiraDigital.toInt() : FormaDePagamento.Cartao.toInt();
        }
    }
}
