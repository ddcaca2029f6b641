/*
 * Daily sales of one product: date, product, quantity and value, with zeros and a new Produto as
 * defaults.
 */
using System;
using Util;

namespace Entity.Reports {
	public class RelVendasPorProdutoDiario {
		public RelVendasPorProdutoDiario() {
			Data = Tool.getDefaultDateTime();
			Produto = new Produto();
			Valor = Qtde = 0.0M;
		}

		public DateTime Data { get; set; }
		public Produto Produto { get; set; }
		public decimal Qtde { get; set; }
		public decimal Valor { get; set; }
	}
}
