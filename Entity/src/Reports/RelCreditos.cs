/*
 * Row for a customer credit report: branch, customer, date, value, balance before and after,
 * description and a pay/receive marker. The double-underscore properties read and write the nested
 * Filial or Cli_For, creating it first if it is null, so an assignment such as Cliente__Codigo = 5
 * works even after Cliente was set to null.
 */
using System;
using Util;
namespace Entity.Reports {
	public class RelCreditos {
		public Filial Filial { get; set; }
		public Cli_For Cliente { get; set; }
		public long ClienteCodigo { get; set; }
		public string ClienteNome { get; set; }
		public DateTime Data { get; set; }
		public decimal Valor { get; set; }
		public decimal Saldo_Anterior { get; set; }
		public decimal Saldo_Final { get; set; }
		public string Descricao { get; set; }
		public string Pagar_Receber { get; set; }

		public int Filial__Codigo { get {
				if (Filial == null) Filial = new Filial();
				return Filial.Codigo;
			} set {
				if (Filial == null) Filial = new Filial();
				Filial.Codigo = value;
			}
		}
		/// <summary>
		/// ClienteCodigo and ClienteNome are separate fields and are not kept in step with these
		/// nested values.
		/// </summary>
		public long Cliente__Codigo { get {
				if (Cliente == null) Cliente = new Cli_For();
				return Cliente.Codigo;
			} set {
				if (Cliente == null) Cliente = new Cli_For();
				Cliente.Codigo = value;
			} 
		}
		public Guid Cli_For__Ide { get {
				if (Cliente == null) Cliente = new Cli_For();
				return Cliente.Ide;
			} set {
				if (Cliente == null) Cliente = new Cli_For();
				Cliente.Ide = value;
			}
		}
		public string Cliente__Nome { get {
				if (Cliente == null) Cliente = new Cli_For();
				return Cliente.Nome;
			} set {
				if (Cliente == null) Cliente = new Cli_For();
				Cliente.Nome = value;
			}
		}
		
		public RelCreditos() {
			Filial = new Filial();
			Cliente = new Cli_For();
			ClienteCodigo = 0;
			Data = Tool.getDefaultDateTime();
			Saldo_Final = Saldo_Anterior = Valor = 0.0M;
			Pagar_Receber = ClienteNome = Descricao = string.Empty;
		}
	}
}
