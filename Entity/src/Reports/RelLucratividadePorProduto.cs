/*
 * Per-product profitability row: date, sequence, type, product and grade codes, name, grade type,
 * quantity, value, cost, profit and profit percent, plus the Produto. The constructor zeroes
 * figures and empties every string except Nome_Produto, which starts null.
 */
using System;
using Util;

namespace Entity.Reports {
	public class RelLucratividadePorProduto {
		public DateTime Data { get; set; }
		public int Sequencia { get; set; }
		public string Tipo { get; set; }
		public string Codigo_Produto { get; set; }
		public string Nome_Produto { get; set; }
		public string Codigo_Grade { get; set; }
		public string Tipo_Grade { get; set; }
		public decimal Qtde { get; set; }
		public decimal Valor { get; set; }
		public decimal Custo { get; set; }
		public decimal Lucro { get; set; }
		public decimal Lucro_Perc { get; set; }

		public Produto Produto { get; set; }

		public RelLucratividadePorProduto() {
			Produto = new Produto();
			Codigo_Grade = Tipo_Grade = Tipo = Codigo_Produto = string.Empty;
			Lucro_Perc = Lucro = Custo = Valor = Qtde = 0.0M;
			Data = Tool.getDefaultDateTime();
			Sequencia = 0;
		}
	}
}
