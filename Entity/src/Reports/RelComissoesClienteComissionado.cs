using System;
using Util;

namespace Entity.Reports {
	/// <summary>
	/// Relatório que mostra a comissão que um cliente (ou fornecedor) comissionado ganhou através das vendas dos seus clientes (ou compras seus fornecedores).
	/// </summary>
	public class RelComissoesClienteComissionado {
		/// <summary>
		/// Every field starts at a neutral value, so a row filled only in part still formats
		/// without null text.
		/// </summary>
		public RelComissoesClienteComissionado() {
			Data = Tool.getDefaultDateTime();
			Sequencia = 0;
			ClienteComissionadoCodigo = 0;
			ClienteComissionadoNome = string.Empty;
			ClienteNome = string.Empty;
			ValorFinal = 0.0M;
			ComissaoFinal = 0.0M;
			CliForCodigo = 0;
		}

		public DateTime Data { get; set; }
		public int Sequencia { get; set; }
		public long ClienteComissionadoCodigo { get; set; }
		public string ClienteComissionadoNome { get; set; }
		public long CliForCodigo { get; set; }
		public string ClienteNome { get; set; }
		public decimal ValorFinal { get; set; }
		public decimal ComissaoFinal { get; set; }

		/// <summary>
		/// Display text is "code - name", for example 15 and "Maria" give "15 - Maria".
		/// </summary>
		public string getClienteComissionadoWithCodigo => string.Format("{0} - {1}", ClienteComissionadoCodigo, ClienteComissionadoNome);
		/// <summary>
		/// Uses CliForCodigo, not ClienteComissionadoCodigo, so it shows the customer whose sale
		/// produced the commission.
		/// </summary>
		public string getClienteWithCodigo => string.Format("{0} - {1}", CliForCodigo, ClienteNome);
	}
}
