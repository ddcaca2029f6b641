/*
 * Holds an ABC customer sales ranking row: classification, customer, quantity, total value,
 * position and number of sales. Cliente__Nome is not set by the constructor and starts null.
 */
namespace Entity.Reports
{
    public class RelVendaPorClienteAbc
    {
        public string Classificacao { get; set; }
        public string Cliente__Nome { get; set; }
        public long Cliente__Codigo { get; set; }
        public decimal Qtde { get; set; }
        public decimal ValorTotal { get; set; }
        public int Ordem { get; set; }
        public int QtdeVendas { get; set; }

        public RelVendaPorClienteAbc()
        {
            this.Classificacao = string.Empty;
            this.Cliente__Codigo = 0;
            this.ValorTotal = this.Qtde = decimal.Zero;
            this.Ordem = this.QtdeVendas = 0;
        }
    }
}
