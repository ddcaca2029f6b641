/*
 * Per-sale profitability row with date, sequence, product and customer names, quantity, value,
 * cost, profit and profit percent; the constructor zeroes figures, empties the names and takes the
 * date from Tool.getDefaultDateTime.
 */
using System;
using Util;

namespace Entity.Reports {
	public class RelLucratividadePorVenda {
		public DateTime Data { get; set; }
		public int Sequencia { get; set; }
		public string Produto__Nome { get; set; }
		public string Cliente__Nome { get; set; }
		public decimal Qtde { get; set; }
		public decimal Valor { get; set; }
		public decimal Custo { get; set; }
		public decimal Lucro { get; set; }
		public decimal Lucro_Perc { get; set; }

		public RelLucratividadePorVenda() {
			Data = Tool.getDefaultDateTime();
			Sequencia = 0;
			Produto__Nome = Cliente__Nome = string.Empty;
			Lucro_Perc = Lucro = Custo = Valor = Qtde = 0.0M;
		}
	}
}
