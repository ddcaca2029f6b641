/*
 * Represents one NFS-e report row. The stored note data drives two derived text values: a status
 * label and a place label.
 */
using System;
using Util.Extensions;

namespace Entity.Reports
{
    public class RelNfse
    {
        public int NumeroNota { get; set; }
        public DateTime DataEmissao { get; set; }
        public string CnpjTomador { get; set; }
        public string Tomador { get; set; }
        public decimal ValorNota { get; set; }
        public decimal ValorBase { get; set; }
        public decimal ValorIssqn { get; set; }
        public decimal Aliquota { get; set; }
        public decimal Deduzido { get; set; }
        public string Cidade { get; set; }
        public string Uf { get; set; }
        public bool CanceladoNota { get; set; }
        public int CodigoStatusNota { get; set; }
        /// <summary>
        /// Cancellation wins over everything else. If the note is not cancelled, status code 100
        /// gives AUTORIZADA and any other code gives PENDENTE, each shown as its description text.
        /// </summary>
        public string Situacao
        {
            get
            {
                if (CanceladoNota)
                    return Movimento_NFe.SITUACAO.CANCELADA.toStringDescription();
                else if (CodigoStatusNota.Equals(100))
                    return Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription();
                else
                    return Movimento_NFe.SITUACAO.PENDENTE.toStringDescription();
            }
            // The empty setter throws away every assignment, so the value always comes from
            // CanceladoNota and CodigoStatusNota.
            private set { }
        }
        public bool Retido { get; set; }

        /// <summary>
        /// Chained assignments set each group of fields to one value, and the date starts at
        /// Util.Tool's default.
        /// </summary>
        public RelNfse()
        {
            DataEmissao = Util.Tool.getDefaultDateTime();
            CanceladoNota = Retido = false;
            NumeroNota = CodigoStatusNota = 0;
            Cidade = Uf = Tomador = CnpjTomador = string.Empty;
            Deduzido = Aliquota = ValorIssqn = ValorBase = ValorNota = 0;
        }

        /// <summary>
        /// Puts the city and the UF together around " - ". With both still empty after
        /// construction, the result is " - ".
        /// </summary>
        public string Local
        {
            get
            {
                return Cidade + " - " + Uf;
            }
        }
    }
}
