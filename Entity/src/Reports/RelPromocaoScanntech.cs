/*
 * Holds a promotion report row keyed by branch and EAN code. The empty constructor leaves the
 * strings null, the numbers zero and Data at DateTime.MinValue.
 */
using System;

namespace Entity.Reports
{
    public class RelPromocaoScanntech
    {
        public int Filial__Codigo { get; set; }
        public DateTime Data { get; set; }
        public string Promocao__Descricao { get; set; }
        public string CodigoEan { get; set; }
        public decimal Qtde { get; set; }
        public decimal ValorPromocao { get; set; }
        public decimal ValorFinal { get; set; }
        public RelPromocaoScanntech()
        {

        }
    }
}
