/*
 * Transfer statement line for one product: effective and received dates, both starting from
 * Tool.getDefaultDateTime, plus quantity and value starting at zero.
 */
using System;
using Util;

namespace Entity.Reports {
	public class RelTransferenciaExtratoProdutos {
		public Produto Produto { get; set; }
		public DateTime DataEfetivacao { get; set; }
		public DateTime DataRecebimento { get; set; }
		public decimal Qtde { get; set; }
		public decimal Valor { get; set; }

		public RelTransferenciaExtratoProdutos() {
			Produto = new Produto();
			DataEfetivacao = DataRecebimento = Tool.getDefaultDateTime();
			Valor = Qtde = 0.0M;
		}
	}
}
