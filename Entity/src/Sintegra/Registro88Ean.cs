/*
 * Holds one Sintegra product line of the 88 EAN kind: a Subtipo, the EAN version number, product
 * code, description, unit and barcode. It has no QuantRegistro, so Sintegra counts
 * ListRegistro88Ean by Count.
 */
namespace Entity.Sintegra
{
    public class Registro88Ean
    {
        public Registro88Ean()
        {
            this.Tipo = 0;
            this.Subtipo = string.Empty;
            this.VersaoCodigoEan = 0;
            this.CodigoProduto = string.Empty;
            this.DescricaoProduto = string.Empty;
            this.UnidadeComercializacao = string.Empty;
            this.CodigoBarra = string.Empty;
        }
        public int Tipo { get; set; }
        public string Subtipo { get; set; }
        public int VersaoCodigoEan { get; set; }
        public string CodigoProduto { get; set; }
        public string DescricaoProduto { get; set; }
        public string UnidadeComercializacao { get; set; }
        public string CodigoBarra { get; set; }
        public string Brancos { get; set; }
    }
}
