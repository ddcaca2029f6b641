/*
 * Row for a purchase-performance report on one product or product grade: the purchase side and the
 * outgoing side each hold a date, total, unit value and quantity, next to current stock. The
 * get-prefixed members turn these into display values: dates cut to midnight, quantities and money
 * formatted with the product's quantity and value masks, and zero purchase or outgoing figures
 * shown as empty text.
 */
using System;
using Util;
using Util.Extensions;

namespace Entity.Reports {
	public class RelDesempenhoDeCompras {
		public Produto Produto { get; set; }
		public Movimento_Produto Movimento_Produto { get; set; }
		public Movimento Movimento { get; set; }

		public Tamanho SelectedGrade__Tamanho { get; set; }
		public Cor SelectedGrade__Cor { get; set; }

		public decimal PesoForOrderBy { get; set; }
		public string Produto__Codigo_Grade { get; set; }
		public decimal EstoqueAtual { get; set; }

		public decimal Lucro { get; set; }

		public DateTime CompraData { get; set; }
		public decimal CompraValorTotal { get; set; }
		public decimal CompraValorUnit { get; set; }
		public decimal CompraQtde { get; set; }

		public DateTime SaidaData { get; set; }
		public decimal SaidaValorTotal { get; set; }
		public decimal SaidaValorUnit { get; set; }
		public decimal SaidaQtde { get; set; }

		public RelDesempenhoDeCompras() {
			Produto = new Produto();
			Movimento_Produto = new Movimento_Produto();
			Movimento = new Movimento();

			EstoqueAtual = 0;

			Lucro = 0;

			CompraData = Tool.getDefaultDateTime();
			CompraValorTotal = 0;
			CompraValorUnit = 0;
			CompraQtde = 0;

			SaidaData = Tool.getDefaultDateTime();
			SaidaValorTotal = 0;
			SaidaValorUnit = 0;
			SaidaQtde = 0;
		}

		/// <summary>
		/// Non-grade products show their own Codigo; grade products show Produto__Codigo_Grade,
		/// which must be filled separately.
		/// </summary>
		public string getProdutoCodigo => Produto.isNotGrade() ? Produto.Codigo : Produto__Codigo_Grade;
		public string getProdutoNome => Produto.getNome;
		public string getEstoqueAtual => EstoqueAtual.ToString(Produto.getMaskQtde);
		/// <summary>
		/// Stock derived from this row alone, purchased minus outgoing quantity: 10 bought and 4
		/// out gives 6, regardless of EstoqueAtual.
		/// </summary>
		public string getEstoqueCalculado => (CompraQtde - SaidaQtde).ToString(Produto.getMaskQtde);
		/// <summary>
		/// Purchase total minus outgoing total, not the stored Lucro field; getLucroDecimal returns
		/// the same difference unformatted.
		/// </summary>
		public string getLucro => (CompraValorTotal - SaidaValorTotal).ToString(Produto.getMaskValor);
		public decimal getLucroDecimal => CompraValorTotal - SaidaValorTotal;

		public DateTime getCompraData => CompraData.Date;
		public string getCompraQtd => CompraQtde.isNotZero() ? CompraQtde.ToString(Produto.getMaskQtde) : string.Empty;
		public string getCompraValorUnit => CompraValorUnit.isNotZero() ? CompraValorUnit.ToString(Produto.getMaskValor) : string.Empty;
		public string getCompraValorTotal => CompraValorTotal.isNotZero() ? CompraValorTotal.ToString(Produto.getMaskValor) : string.Empty;

		public DateTime getSaidaData => SaidaData.Date;
		public string getSaidaQtd => SaidaQtde.isNotZero() ? SaidaQtde.ToString(Produto.getMaskQtde) : string.Empty;
		public string getSaidaValorUnit => SaidaValorUnit.isNotZero() ? SaidaValorUnit.ToString(Produto.getMaskValor) : string.Empty;
		public string getSaidaValorTotal => SaidaValorTotal.isNotZero() ? SaidaValorTotal.ToString(Produto.getMaskValor) : string.Empty;
	}
}
