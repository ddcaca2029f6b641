/*
 * Pairs a Financeiro_Conta with an AdministradoraCartao, both created in the constructor;
 * getOnlyDateQuitacao returns the account's Quitacao with the time set to midnight.
 */
using System;
using Util;

namespace Entity.Reports {
public class RelComissaoRecebiveisEfetivado {

		public RelComissaoRecebiveisEfetivado() {
			Financeiro_Conta = new Financeiro_Conta();
			AdministradoraCartao = new AdministradoraCartao();
		}

		public Financeiro_Conta Financeiro_Conta { get; set; }
		public AdministradoraCartao AdministradoraCartao { get; set; }
		public DateTime getOnlyDateQuitacao { get => Financeiro_Conta.Quitacao.Date; }
	}
}
