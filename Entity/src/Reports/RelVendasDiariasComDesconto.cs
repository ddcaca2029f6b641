/*
 * Daily discounted sales: per date, the normal value, discount, final value and number of sales,
 * all zero until filled.
 */
using System;
using Util;

namespace Entity.Reports {
	public class RelVendasDiariasComDesconto {
		public RelVendasDiariasComDesconto() {
			Data = Tool.getDefaultDateTime();
			ValorFinal = ValorDesconto = ValorNormal = 0.0M;
			QtdeVenda = 0;
		}

		public DateTime Data { get; set; }
		public decimal ValorNormal { get; set; }
		public decimal ValorDesconto { get; set; }
		public decimal ValorFinal { get; set; }
		public int QtdeVenda { get; set; }		
	}
}
