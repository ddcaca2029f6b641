/*
 * Holds one NF-e together with its recipient-manifest state: access key, NSU, issuer data, value,
 * dates, authorization and cancellation XML, the note's situation and the manifest's situation,
 * plus the events recorded for it. Situacao and SituacaoManifesto are stored as ints of the nested
 * enums, and the getter properties turn them back into display text. The constructor leaves every
 * member non-null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// Entidade usada para configurar a criação de um objeto no banco de dados
    /// </summary>
    [Serializable]
    public class ManifestoDestinatario
    {
        /// <summary>
        /// Note situations 1 to 3. Autorizado and Cancelado are aliases with the same values and
        /// texts as AUTORIZADO and CANCELADO.
        /// </summary>
        public enum SITUACAO_NFE
        {
            [Description("Autorizada")]
            AUTORIZADO = 1,
            [Description("Denegada")]
            DENEGADO = 2,
            [Description("Cancelada")]
            CANCELADO = 3,
            [Description("Autorizada")] Autorizado = AUTORIZADO,
            [Description("Cancelada")] Cancelado = CANCELADO
        }
        /// <summary>
        /// Manifest situations 0 to 4, where SEM_MANIFESTO = 0 is the constructor's default. The
        /// five aliases repeat their targets' values and descriptions.
        /// </summary>
        public enum SITUACAO_MANIFESTO
        {
            [Description("Sem Manifesto")]
            SEM_MANIFESTO = 0,
            [Description("Confirmada")]
            CONFIRMADA = 1,
            [Description("Desconhecida")]
            DESCONHECIDA = 2,
            [Description("Não Realizada")]
            NAO_REALIZADA = 3,
            [Description("Ciência")]
            CIENCIA = 4,
            [Description("Ciência")] Ciencia = CIENCIA,
            [Description("Confirmada")] ConfirmarCiencia = CONFIRMADA,
            [Description("Desconhecida")] OperacaoDesconhecida = DESCONHECIDA,
            [Description("Não Realizada")] OperacaoNaoRealizada = NAO_REALIZADA,
            [Description("Sem Manifesto")] SemManifestacao = SEM_MANIFESTO
        }


        public Guid Ide { get; set; }
        public Int32 Id { get; set; }
        public Int32 TipoAmbiente { get; set; }
        public String Nsu { get; set; }
        public String ChaveAcesso { get; set; }
        public String Cnpj { get; set; }
        public String Nome { get; set; }
        public String Inscricao { get; set; }
        public DateTime DataEmissao { get; set; }
        public Int32 TipoOperacao { get; set; }
        public Decimal ValorNf { get; set; }
        public DateTime DataAutorizacao { get; set; }
        public DateTime DataCancelamento { get; set; }
        public Int32 Situacao { get; set; }
        public Int32 SituacaoManifesto { get; set; }

        public String XmlAutorizacao { get; set; }
        public String XmlCancelamento { get; set; }


        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public int Filial__Codigo { get; set; }
        public string XmlDocumento { get; set; }
        public String DigestValue { get; set; }

        public List<ManifestoDestinatarioEvento> Eventos { get; set; }

        public ManifestoDestinatario()
        {
            Ide = new Guid();
            Id = 0;
            TipoAmbiente = 0;
            Nsu = String.Empty;
            ChaveAcesso = String.Empty;
            Cnpj = String.Empty;
            Nome = String.Empty;
            Inscricao = String.Empty;
            DataEmissao = Tool.getDefaultDateTime();
            TipoOperacao = 0;
            ValorNf = 0M;
            DataAutorizacao = Tool.getDefaultDateTime();
            DataCancelamento = Tool.getDefaultDateTime();
            // A new record starts as an authorized note (1) with no manifest (0).
            Situacao = SITUACAO_NFE.AUTORIZADO.toInt();
            SituacaoManifesto = SITUACAO_MANIFESTO.SEM_MANIFESTO.toInt();
            XmlAutorizacao = String.Empty;
            XmlCancelamento = String.Empty;
            DataAlteracao = Tool.getDefaultDateTime();
            Status = 0;
            Filial__Codigo = 0;
            XmlDocumento = string.Empty;
            DigestValue = string.Empty;
            Eventos = new List<ManifestoDestinatarioEvento>();
        }

        #region Propriedades

        public String getSituacaoNFe => ((SITUACAO_NFE)this.Situacao).toStringDescription();
        public String getSituacaoManifesto => ((SITUACAO_MANIFESTO)this.SituacaoManifesto).toStringDescription();

        /// <summary>
        /// Takes nine characters starting at index 25 of the 44-digit NF-e access key. This is the
        /// note number, which follows the state code, year-month, CNPJ, model and series. The
        /// number is formatted with digit grouping and no decimals. Example: a number part of
        /// 000012345 is shown as 12,345 under an English culture. Substring throws if ChaveAcesso
        /// has fewer than 34 characters, as the default empty string does.
        /// </summary>
        public string getNumeroNfe => this.ChaveAcesso.Substring(25, 9).toLong().ToString("n0");


        #endregion
    }
}
