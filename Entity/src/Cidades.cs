/*
 * A serializable city record with its state abbreviation and numeric codes, plus two read-only
 * views: one for display and one for NFe output.
 */
using System;
using System.Linq;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Cidades
    {
        public const string PK = "Ide";

        public string Cidade { get; set; }
        public string UF { get; set; }
        public int Cod_UF { get; set; }
        public int Cod_Cidade { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public Guid Ide { get; set; }
        public int Status { get; set; }
        public int Id { get; set; }

        public Cidades()
        {
            Ide = Guid.Empty;
            Cidade = string.Empty;
            UF = string.Empty;
            Cod_UF = 0;
            Cod_Cidade = 0;
            Data_Alteracao = new DateTime(1900, 1, 1);
            Status = 0;
            Id = 0;
        }

        public string getCidadeWithUf
        {
            get => string.Concat(this.Cidade, " - ", this.UF);
        }

        /// <summary>
        /// A city whose UF is exactly "EX" gets a fixed seven-digit code. All others use Cod_Cidade
        /// as text, so a city with code 0 yields "0".
        /// </summary>
        public string getCodCidadeNFe
        {
            get => this.UF.Equals("EX") ? "9999999" : Cod_Cidade.ToString();
        }
    }
}
