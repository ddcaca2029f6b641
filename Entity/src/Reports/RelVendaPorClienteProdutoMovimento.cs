/*
 * Holds a sales report row per customer, product and movement. It carries customer code, name,
 * CNPJ and phone, plus movement type, quantity, unit and total values, discount, sequence and
 * date.
 */
using System;

namespace Entity.Reports
{
    public class RelVendaPorClienteProdutoMovimento {
        public string TipoMovimento { get; set; }
        public string Cliente__Nome { get; set; }
        public long Cliente__Codigo { get; set; }
        public string Cliente__CNPJ { get; set; }
        public string Cliente__Telefone { get; set; }
        public decimal Qtde { get; set; }
        public decimal ValorUnitario { get; set; }        
        public decimal ValorTotal { get; set; }
        public decimal Desconto { get; set; }
        public int Sequencia { get; set; }
        public DateTime Data { get; set; }
        public Produto Produto { get; set; }
        public RelVendaPorClienteProdutoMovimento() {
            this.Cliente__CNPJ = this.Cliente__Telefone = this.Cliente__Nome = this.TipoMovimento = string.Empty;
            this.Cliente__Codigo = 0;
            this.Desconto = this.ValorTotal = this.ValorUnitario = this.Qtde = decimal.Zero;
            this.Sequencia = 0;
            // Data starts at Tool.getDefaultDateTime() and Produto as an empty instance, so a row
            // read before filling holds defaults rather than nulls.
            this.Data = Util.Tool.getDefaultDateTime();
            this.Produto = new Produto();
        }
    }
}
