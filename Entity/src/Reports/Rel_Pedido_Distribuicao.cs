/*
 * Line of an order distribution report for a branch: product code and name, quantity, total
 * quantity, unit and total value. The masks travel with the row, so the string getters need
 * MaskQtde and MaskValor filled; a null mask formats with the general format.
 */
namespace Entity.Reports {
    public class Rel_Pedido_Distribuicao {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string MaskQtde { get; set; }
        public string MaskValor { get; set; }
        public decimal Qtde { get; set; }
        public decimal QtdeTotal { get; set; }
        public decimal Valor_Unit { get; set; }
        public decimal Valor_Total { get; set; }
        
        public int Filial__Codigo { get; set; }
        public string getQtdeTotal_str => this.QtdeTotal.ToString(this.MaskQtde);
        public string getQtde_str => this.Qtde.ToString(this.MaskQtde);
        public string getVUnit_str => this.Valor_Unit.ToString(this.MaskValor);
        public string getVTotal_str => this.Valor_Total.ToString(this.MaskValor);
    }
}
