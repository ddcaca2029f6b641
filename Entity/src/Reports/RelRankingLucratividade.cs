/*
 * Profitability ranking row for one product: stock and sold quantities, total, current and unit
 * price, total, current and unit cost, profit and profit percent. Nothing is derived here; the
 * constructor creates a Produto and zeroes every figure.
 */
using Util;

namespace Entity.Reports {
	public class RelRankingLucratividade {
		public Produto Produto { get; set; }
		public decimal QtdeEstoque { get; set; }
		public decimal QtdeVendida { get; set; }
		public decimal TotalValor { get; set; }
		public decimal PrecoAtual { get; set; }
		public decimal PrecoUnit { get; set; }
		public decimal TotalCusto { get; set; }
		public decimal CustoAtual { get; set; }
		public decimal CustoUnit { get; set; }
		public decimal Lucro { get; set; }
		public decimal Lucro_Perc { get; set; }

		public RelRankingLucratividade() {
			Produto = new Produto();
			QtdeEstoque = 0.0M;
			QtdeVendida = 0.0M;
			TotalValor = 0.0M;
			PrecoAtual = 0.0M;
			PrecoUnit = 0.0M;
			TotalCusto = 0.0M;
			CustoAtual = 0.0M;
			CustoUnit= 0.0M;
			Lucro = 0.0M;
			Lucro_Perc = 0.0M;
		}
	}
}
