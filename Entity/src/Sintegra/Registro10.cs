/*
 * Holds the fields of a Registro10 record as settable properties. The constructor gives every
 * string an empty value, every integer zero and both dates Util.Tool.getDefaultDateTime(), so none
 * of the string properties starts null.
 */
using System;
using Util.Extensions;

namespace Entity.Sintegra
{
    public class Registro10
    {
        public int Tipo { get; set; }//10
        public string Cnpj { get; set; }
        public string InscricaoEstadual { get; set; }
        public string NomeContribuinete { get; set; }
        public string Municipio { get; set; }
        public string UnidadeFederacao { get; set; }
        public string Fax { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public int EstruturaArquivo { get; set; }
        public int NaturezaOperacoes { get; set; }
        public int FinalidadeArquivo { get; set; }

        /// <summary>
        /// Counts 1 unless Tipo.isZero() holds, so a new instance counts 0 until Tipo is set.
        /// </summary>
        public int QuantRegistro => Tipo.isZero() ? 0 : 1;

        public Registro10()
        {
            Cnpj = InscricaoEstadual = NomeContribuinete = Municipio = UnidadeFederacao = Fax = string.Empty;
            NaturezaOperacoes = FinalidadeArquivo = EstruturaArquivo = Tipo = 0;
            DataInicial = DataFinal = Util.Tool.getDefaultDateTime();
        }
    }
}
