/*
 * Service-order totals per customer and order type: customer code and name, a count and a value,
 * starting at zero or empty.
 */
using Util;

namespace Entity.Reports {
	public class RelOsPorCliente {
		public long ClienteCodigo { get; set; }
		public string ClienteNome { get; set; }
		public string TipoOs { get; set; }
		public int QtdeVenda { get; set; }
		public decimal Valor { get; set; }

		public RelOsPorCliente() {
			ClienteCodigo = 0;
			QtdeVenda = 0;
			Valor = 0;

			ClienteNome = TipoOs = string.Empty;
		}
	}
}
