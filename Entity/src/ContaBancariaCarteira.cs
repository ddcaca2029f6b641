using System;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
	/// <summary>
	/// Wallet (carteira) of a bank account: agreement data for bank slips and the CNAB layout of its files.
	/// </summary>
	[Serializable]
	public class ContaBancariaCarteira
	{
		public enum Layout { Sem = 0, CNAB240 = 1, CNAB400 = 2 }

		public Guid Ide { get; set; }
		public int Id { get; set; }
		public int Codigo { get; set; }
		public ContaBancaria ContaBancaria { get; set; }
		public Guid ContaBancaria__Ide { get { return ContaBancaria.Ide; } set { ContaBancaria.Ide = value; } }
		public string Carteira { get; set; }
		public string CarteiraVariacao { get; set; }
		public string CarteiraRemessa { get; set; }
		public string CodTransmissao { get; set; }
		public string Convenio { get; set; }
		public string ConvenioDigito { get; set; }
		public string Cedente { get; set; }
		public int UltimaRemessa { get; set; }
		public string NossoNumero { get; set; }
		public string CCM { get; set; }
		public string MensagemBoleto1 { get; set; }
		public string MensagemBoleto2 { get; set; }
		public string MensagemBoleto3 { get; set; }
		public bool Inativo { get; set; }
		public int Status { get; set; }
		public DateTime DataAlteracao { get; set; }
		public int LayoutCnab { get; set; }

		/// <summary>
		/// The wallet as the windows label it: its account's name and the wallet number; empty for no wallet.
		/// </summary>
		public string getNomeFormat => Codigo.isZero() ? string.Empty : (ContaBancaria != null && ContaBancaria.Nome.isNotEmpty() ? ContaBancaria.Nome + " - " : string.Empty) + "Carteira " + Carteira;

		public ContaBancariaCarteira()
		{
			ContaBancaria = new ContaBancaria();
			Carteira = string.Empty;
			CarteiraVariacao = string.Empty;
			CarteiraRemessa = string.Empty;
			CodTransmissao = string.Empty;
			Convenio = string.Empty;
			ConvenioDigito = string.Empty;
			Cedente = string.Empty;
			NossoNumero = string.Empty;
			CCM = string.Empty;
			MensagemBoleto1 = string.Empty;
			MensagemBoleto2 = string.Empty;
			MensagemBoleto3 = string.Empty;
			DataAlteracao = DateTime.Now;
			Status = Registro.Status.ATIVO.toInt();
			LayoutCnab = Layout.Sem.toInt();
		}
	}
}
