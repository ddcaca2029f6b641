/*
 * Serializable configuration for one Caixa: a name, a destination Caixa code, a list of
 * Financeiro_Caixa movements, and many boolean switches. The switches choose which payment kinds
 * are checked, which summaries and details are included, and whether open tables, orders or
 * deliveries block closing. The constructor turns on Confere_Dinheiro only, sets every other
 * switch to false and Caixa_Destino to 0, and stamps the current local time.
 */
using System;
using System.Collections.Generic;

namespace Entity
{
	[Serializable]
	public class Caixa
	{
		public int Codigo{ get; set; } 
		public String Nome{ get; set; } 
		public DateTime Data_Alteracao{ get; set; } 
		/// <summary>
		/// Starts at 0 when the constructor runs; no destination code is set by default.
		/// </summary>
		public int Caixa_Destino{ get; set; } 
		public Boolean Confere_Dinheiro{ get; set; } 
		public Boolean Confere_Cheque{ get; set; } 
		public Boolean Confere_Cartao{ get; set; }
		public Boolean Confere_Parcelamento_Boleto { get; set;}
		public Boolean Confere_Parcelamento_Carne { get; set;}
		public Boolean Confere_Parcelamento_Carteira { get; set; } 
		public Boolean Confere_Outros { get; set; } 
		public Boolean Resumo_Vendedor { get; set; } 
		public Boolean Resumo_Modo_Consumo { get; set; } 
		public Boolean Resumo_Movimento_Aberto { get; set; } 
		public Boolean Detalhamento_Cancelamento_Mov { get; set; } 
		public Boolean Detalhamento_Cancelamento_Item { get; set; } 
		public Boolean Isencao_Taxa_Servico { get; set; } 
		public Boolean Resumo_Produtos_Vendidos { get; set; } 
		public Boolean Informacao_Sobre_Pessoas { get; set;}
		public Boolean Computado { get; set; } 
		public Boolean Fundo_Troco { get; set; } 
		public Boolean Resumo_Vendas { get; set; } 
		public Boolean Resumo_Caixa { get; set; } 
		public Boolean ResumoFormaPagamento { get; set; }
		public Boolean ResumoDelivery { get; set; }
		/// <summary>
		/// Starts as an empty list rather than null, so callers can add movements straight away.
		/// </summary>
		public List<Financeiro_Caixa> Movimentacao { get; set; }
		public Boolean DetalhamentoRetiradas { get; set; }
		public Boolean ResumoFormaPagamentoTrocoAbateDinheiro { get; set; }
		public Boolean CaixaPadraoBridge { get; set; }
		public Boolean BloquearFechamentoMesaAberto { get; set; }
		public Boolean BloquearFechamentoPedidoAberto { get; set; }
		public Boolean BloquearFechamentoDeliveryAberto { get; set; }
		public Boolean ResumoTotalTaxaEntrega { get; set; }
		public Boolean EnviarEmailFechamento { get; set; }
		public Boolean VendasIfood { get; set; }

		public Caixa()
		{
			Nome = string.Empty;
			Data_Alteracao = DateTime.Now;
			Caixa_Destino = 0;
			// Cash checking is the only switch enabled on a new Caixa.
			Confere_Dinheiro = true;
			Confere_Cheque = false;
			Confere_Cartao = false;
			Confere_Parcelamento_Boleto = false;
			Confere_Parcelamento_Carne = false;
			Confere_Parcelamento_Carteira = false;
			Confere_Outros = false;
			Resumo_Vendedor = false;
			Resumo_Modo_Consumo = false;
			Resumo_Movimento_Aberto = false;
			Detalhamento_Cancelamento_Mov = false;
			Detalhamento_Cancelamento_Item = false;
			Isencao_Taxa_Servico = false;
			Resumo_Produtos_Vendidos = false;
			Informacao_Sobre_Pessoas = false;
			Computado = false;
			Fundo_Troco = false;
			Resumo_Vendas = false;
			Resumo_Caixa = false;
			ResumoFormaPagamento = false;
			ResumoDelivery = false;
			Movimentacao = new List<Financeiro_Caixa>();
			DetalhamentoRetiradas = false;
			CaixaPadraoBridge = false;
			ResumoFormaPagamentoTrocoAbateDinheiro = false;
			// One chained assignment clears all three closing-block switches at once.
			BloquearFechamentoPedidoAberto = BloquearFechamentoDeliveryAberto = BloquearFechamentoMesaAberto = false;
			ResumoTotalTaxaEntrega = false;
			EnviarEmailFechamento = false;
			VendasIfood = false;
		}
	}
}
