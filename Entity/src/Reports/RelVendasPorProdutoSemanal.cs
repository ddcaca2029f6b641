/*
 * Weekly sales of one product: date, product, quantity, value and number of sales, all defaulted
 * in the constructor.
 */
using System;
using Util;

namespace Entity.Reports {
	public class RelVendasPorProdutoSemanal {
		public RelVendasPorProdutoSemanal() {
			Data = Tool.getDefaultDateTime();
			QtdeVendas = 0;
			Produto = new Produto();
			Valor = Qtde = 0.0M;
		}

		public DateTime Data { get; set; }
		public Produto Produto { get; set; }
		public decimal Qtde { get; set; }
		public decimal Valor { get; set; }
		public int QtdeVendas { get; set; }	
	}
}
