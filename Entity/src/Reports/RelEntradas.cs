/*
 * Goods-entry report row built around a Movimento_Produto line: product, grade, color and size are
 * reached through that line, while supplier, branch, price, totals and employee are held here. The
 * constructor order matters: Movimento_Produto must exist before Produto, whose setter writes into
 * it, and Produto before ProdutoGrade, Cor and Tamanho, which walk through Produto.SelectedGrade.
 */
using System;
using System.ComponentModel;
using Util;
using Util.Extensions;
using System.Xml.Serialization;

namespace Entity.Reports {
	public class RelEntradas {
		/// <summary>
		/// Only three values exist: Diferente and Total equal Todas, Mais and DiferencaPositiva
		/// equal Positivas, Menos and DiferencaNegativa equal Negativas, so ToString may return any
		/// alias.
		/// </summary>
		public enum TipoDiferencaContagem {
			[Description("Todas")]
			Todas,
			[Description("Positivas")]
			Positivas,
			[Description("Negativas")]
			Negativas,
			[Description("Todas")]
			Diferente = Todas,
			[Description("Positivas")]
			Mais = Positivas,
			[Description("Negativas")]
			Menos = Negativas,
			[Description("Todas")] Total = Todas, [Description("Positivas")] DiferencaPositiva = Positivas, [Description("Negativas")] DiferencaNegativa = Negativas
		}

		public Filial Filial { get; set; }
		public Cli_For Fornecedor { get; set; }
		public Movimento Movimento { get; set; }
		public Movimento_Produto Movimento_Produto { get; set; }
		public ProdutoPreco Produto_Preco { get; set; }
		public decimal Valor_Compra { get; set; }
		public decimal Total_Compra { get; set; }
		public decimal Estoque_Atual { get; set; }
		public DateTime Data { get; set; }
		public Funcionario Funcionario { get; set; }

		/// <summary>
		/// SAIDA is an alias of EMISSAO (1), so the two cannot be told apart.
		/// </summary>
		public enum TIPO_DATA {
			[Description("Entradas")]
			ENTRADA = 0,
			[Description("Emissão")]
			EMISSAO = 1,
			[Description("Recebimento")]
			RECEBIMENTO = 2,
			[Description("Emissão")]
			SAIDA = EMISSAO,
		}

		public RelEntradas() {
			Filial = new Filial();
			Fornecedor = new Cli_For();
			Movimento = new Movimento();
			Movimento_Produto = new Movimento_Produto();
			Data = new DateTime(1900, 1, 1);
			Produto = new Produto();
			Produto_Preco = new ProdutoPreco();
			ProdutoGrade = new ProdutoGrade();
			Cor = new Cor();
			Tamanho = new Tamanho();
			Valor_Compra = 0;
			Total_Compra = 0;
			Estoque_Atual = 0;
			Funcionario = new Funcionario();
		}
		public string Produto_Nome {
			get {
				if (Produto == null) Produto = new Produto();
				return Produto.Nome;
			}
		}
		public int Produto_Linha {
			get {
				if (Movimento_Produto == null) Movimento_Produto = new Movimento_Produto();
				return Movimento_Produto.Linha;
			}
		}
		public string Produto_Codigo {
			get {
				if (Produto == null) Produto = new Produto();
				return Produto.Codigo;
			}
		}

		/// <summary>
		/// With Total_Venda 120 and Valor_Final 100 this returns (120 - 100) / 100 = 0.2; a zero or
		/// negative Valor_Final returns 0 instead of dividing.
		/// </summary>
		public decimal Margem_Diferenca {
			get {
				if (Movimento_Produto.Valor_Final > 0) {
					return (Total_Venda - Movimento_Produto.Valor_Final) / Math.Abs(Movimento_Produto.Valor_Final);
				} else {
					return 0;
				}
			}
		}

		/// <summary>
		/// Line profit over Valor_Total, e.g. 30 / 100 = 0.3; a zero total returns 0.
		/// </summary>
		public decimal getMarkup => Movimento_Produto.Valor_Total.isNotZero() ? this.Movimento_Produto.getLucro_val / Movimento_Produto.Valor_Total : 0.0M;

		/// <summary>
		/// Table price times line quantity, e.g. 12.50 × 4 = 50.00; a null price or line is first
		/// replaced with a new object.
		/// </summary>
		public decimal Total_Venda {
			get {
				if (Produto_Preco == null) Produto_Preco = new ProdutoPreco();
				if (Movimento_Produto == null) Movimento_Produto = new Movimento_Produto();
				return Produto_Preco.Preco * Movimento_Produto.Qtde;
			}
		}
		public string getDataMovimento { get => this.Movimento.Data.Date.ToString(); }
		public string getCodigoPadraoFilial { get {
				if (Produto == null) Produto = new Produto();
				return Produto.getCodigo_PadraoFilial;
			}
		}
		public string getFornecedor {
			get {
				return string.Format("{0} - {1} ", Fornecedor.Codigo, Fornecedor.Nome);
			}
		}
		#region Alguns Atalhos
		/// <summary>
		/// Replacing Movimento_Produto also changes what Produto, ProdutoGrade, Cor and Tamanho
		/// return; null assignments to these shortcuts are ignored.
		/// </summary>
		public Produto Produto { get {
				if (Movimento_Produto.Produto == null) Movimento_Produto.Produto = new Produto();
				return Movimento_Produto.Produto;
			} set {
				if(value != null)Movimento_Produto.Produto = value;
			}
		}
		public ProdutoGrade ProdutoGrade { get {
				if (Produto.SelectedGrade == null) Produto.SelectedGrade = new ProdutoGrade();
				return Produto.SelectedGrade;
			} set {
				if (value != null) Produto.SelectedGrade = value;
			}
		}
		public Cor Cor { get {
				if (Produto.SelectedGrade.Cor == null) Produto.SelectedGrade.Cor = new Cor();
				return Produto.SelectedGrade.Cor;
			} set {
				if (value != null) Produto.SelectedGrade.Cor = value;
			}
		}
		public Tamanho Tamanho { get {
				if (Produto.SelectedGrade.Tamanho == null) Produto.SelectedGrade.Tamanho = new Tamanho();
				return Produto.SelectedGrade.Tamanho;
			} set {
				if (value != null) Produto.SelectedGrade.Tamanho = value;
			}
		}
		#endregion

		public string getStrQtde_Estoque_Atual { get => this.Movimento_Produto.Qtde_Estoque_Atual.ToString(this.Produto.getMaskQtde); }
		public string getStrQtde { get => this.Movimento_Produto.Qtde.ToString(this.Produto.getMaskQtde); }
		public string getStrContagem_Digitado { get => this.Movimento_Produto.Contagem_Digitado.ToString(this.Produto.getMaskQtde); }
		/// <summary>
		/// Same product as Total_Venda, formatted with the value mask; a null Produto_Preco is
		/// replaced only locally and stays null.
		/// </summary>
		public string getStrTotal { get {
				ProdutoPreco ppreco = this.Produto_Preco ?? new ProdutoPreco();
				return (this.Movimento_Produto.Qtde * ppreco.Preco).ToString(this.Produto.getMaskValor);
			}
		}
	}
}
