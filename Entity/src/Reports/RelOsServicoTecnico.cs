/*
 * Holds a report row of service-order work per technician: technician name, product code and name,
 * order type, quantity, commission and value. Strings start empty and numbers at zero.
 */
namespace Entity.Reports
{
    public class RelOsServicoTecnico
    {
        public string TecnicoNome { get; set; }
        public string ProdutoCodigo { get; set; }
        public string ProdutoNome { get; set; }
        public string TipoOs { get; set; }
        
        public decimal Qtde { get; set; }
        public decimal Comissao { get; set; }
        public decimal Valor { get; set; }

        public RelOsServicoTecnico() {
            this.ProdutoNome = this.TipoOs = this.ProdutoCodigo = this.TecnicoNome = string.Empty;
            this.Valor = this.Comissao = this.Qtde = decimal.Zero;
        }
    }
}
