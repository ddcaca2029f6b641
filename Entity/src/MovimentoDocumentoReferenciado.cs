/*
 * Describes a document that a movement references: its kind in Tipo, plus fields for the different
 * kinds, such as an access key, the issuer's CNPJ and state registration, series and number, and
 * the ECF order and COO. The is methods compare Tipo against the five base kinds, and the format
 * methods strip punctuation from the CNPJ and the registration for output.
 */
using System;
using System.ComponentModel;

using Util;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class MovimentoDocumentoReferenciado
    {
        /// <summary>
        /// The five base kinds take the values 1 to 5, and every later member is an alias that
        /// shares one of those numbers, so a Tipo set from NF_MODELO_55 is 1 and isDFe returns true
        /// for it.
        /// </summary>
        public enum TIPO_MODELO_REFERENCIADO
        {
            [Description("Documento Fiscal Eletronico (NF-e/NFC-e)")]
            DFe = 1,
            [Description("Modelo 1/1A")]
            Modelo1_1A = 2,
            [Description("Produtor Rural")]
            Rural = 3,
            [Description("Cupom Fiscal")]
            CupomFiscal = 4,
            [Description("CT-e")]
            CTe = 5,
            // The NF-e referenced by its access key in a return note.
            [Description("Documento Fiscal Eletronico (NF-e/NFC-e)")]
            MODELO_F5 = DFe,
            // MibeVio's referenced-document window: the electronic notes and CT-e by key, the paper notes (model 1/1A, rural producer), the ECF coupon.
            [Description("Documento Fiscal Eletronico (NF-e/NFC-e)")] NF_MODELO_55 = DFe,
            [Description("CT-e")] CT_MODELO_57_OU_SIMILAR = CTe,
            [Description("Produtor Rural")] NF_PRODUTOR_MODELO_1_OU_1A = Rural,
            [Description("Modelo 1/1A")] CT_MODELO_3_PAPEL = Modelo1_1A,
            [Description("Cupom Fiscal")] CUPOM_FISCAL_PROPRIO_ECF = CupomFiscal
        }

        public Guid Ide { get; set; }
        public int Id { get; set; }
        public Guid Movimento__Ide { get; set; }
        public int Tipo { get; set; }
        public string ChaveAcesso { get; set; }
        public string UF { get; set; }
        public string AnoMes { get; set; }
        public string CNPJ { get; set; }
        public string Inscricao { get; set; }
        public string Modelo { get; set; }
        public int Serie { get; set; }
        public int Numero { get; set; }
        public decimal FunRural { get; set; }
        public int OrdemECF { get; set; }
        public int COO { get; set; }
        public Guid TokenBridge { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public MovimentoDocumentoReferenciado()
        {
            this.Movimento__Ide = this.TokenBridge = this.Ide = Guid.Empty;
            this.Inscricao = this.Modelo = this.CNPJ = this.AnoMes = this.UF = this.ChaveAcesso = string.Empty;
            this.OrdemECF = this.COO = this.Numero = this.Serie = 0;
            this.FunRural = decimal.Zero;
            // New records default to the DFe kind, with every text empty and every number zero.
            this.Tipo = (int)TIPO_MODELO_REFERENCIADO.DFe;
            this.DataAlteracao = Tool.getDefaultDateTime();
            this.Status = (int)Util.Enumerators.Registro.Status.ATIVO;
        }

        /// <summary>
        /// Each check compares against one base value, so it matches whichever alias was used to
        /// set Tipo; a Tipo outside 1 to 5 makes all five checks return false.
        /// </summary>
        public bool isDFe()
        {
            return this.Tipo.Equals((int)TIPO_MODELO_REFERENCIADO.DFe);
        }

        public bool isModelo1A()
        {
            return this.Tipo.Equals((int)TIPO_MODELO_REFERENCIADO.Modelo1_1A);
        }

        public bool isNotaRural()
        {
            return this.Tipo.Equals((int)TIPO_MODELO_REFERENCIADO.Rural);
        }

        public bool isCupomFiscal()
        {
            return this.Tipo.Equals((int)TIPO_MODELO_REFERENCIADO.CupomFiscal);
        }

        public bool isCTe()
        {
            return this.Tipo.Equals((int)TIPO_MODELO_REFERENCIADO.CTe);
        }

        /// <summary>
        /// Removes dots, hyphens, slashes and commas and keeps every other character, so
        /// "12.345/6-7" becomes "1234567".
        /// </summary>
        public string getFormatCNPJ()
        {
            return CNPJ.Replace(".", "")
                       .Replace("-", "")
                       .Replace("/", "")
                       .Replace(",", "");
        }

        /// <summary>
        /// Unlike getFormatCNPJ, this strips underscores but leaves slashes in place.
        /// </summary>
        public string getFormatInscricaoEstadual()
        {
            return Inscricao.Replace(".", "")
                            .Replace("-", "")
                            .Replace(",", "")
                            .Replace("_", "");
        }


        public string getDescricaoCpfCnpj()
        {
            // Chooses the label by the stripped length but appends the unformatted CNPJ:
            // "123.456.789-01" strips to 11 characters and gives "CPF:123.456.789-01", while any
            // other length, empty included, gets "CNPJ:".
            return (getFormatCNPJ().Length.Equals(11) ? "CPF:" : "CNPJ:") + CNPJ;
        }
    }
}
