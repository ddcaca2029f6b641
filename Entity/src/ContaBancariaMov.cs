using System;
using System.Collections.Generic;
using System.Linq;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
	/// <summary>
	/// Movement of a bank account (table ContaBancariaMov), typed or imported from an OFX statement,
	/// with the bills and cash entries linked to it.
	/// </summary>
	[Serializable]
	public class ContaBancariaMov
	{
		public Guid Ide { get; set; }
		public int Id { get; set; }
		public ContaBancaria ContaBancaria { get; set; }
		public Guid ContaBancaria__Ide { get { return ContaBancaria.Ide; } set { ContaBancaria.Ide = value; } }
		public DateTime Data { get; set; }
		public decimal Valor { get; set; }
		public string Descricao { get; set; }
		public string Referencia { get; set; }
		public string TransactionID { get; set; }
		public DateTime DataAlteracao { get; set; }
		public int Status { get; set; }
		public DateTime OfxData { get; set; }
		public decimal OfxValor { get; set; }
		public string OfxMemo { get; set; }
		public string OfxCheckNum { get; set; }
		public string OfxTransactionId { get; set; }
		public string OfxReferenceNumber { get; set; }
		public string OfxSic { get; set; }
		public string OfxPayeeId { get; set; }
		public bool Importado { get; set; }

		/// <summary>Balance before and after this movement, worked out for a statement.</summary>
		public decimal SaldoAnterior { get; set; }
		public decimal SaldoFinal { get; set; }

		public List<ContaBancariaMovLink> ContaBancariaMovLink { get; set; }
		public List<ContaBancariaMovLink> ContaBancariaMovFinanceiroConta => ContaBancariaMovLink.Where(i => i.Financeiro_Conta != null).ToList();
		public List<ContaBancariaMovLink> ContaBancariaMovCaixa => ContaBancariaMovLink.Where(i => i.Financeiro_Caixa != null).ToList();

		/// <summary>The part of the movement's value that its linked bills do not cover.</summary>
		public decimal DiferencaForFinanceiroConta => Math.Abs(Valor) - ContaBancariaMovFinanceiroConta.Sum(i => i.Financeiro_Conta.Valor_Final);

		public ContaBancariaMov()
		{
			ContaBancaria = new ContaBancaria();
			Data = DateTime.Now;
			Descricao = string.Empty;
			Referencia = string.Empty;
			TransactionID = string.Empty;
			DataAlteracao = DateTime.Now;
			Status = Registro.Status.ATIVO.toInt();
			OfxData = Util.Tool.getDefaultDateTime();
			OfxMemo = string.Empty;
			OfxCheckNum = string.Empty;
			OfxTransactionId = string.Empty;
			OfxReferenceNumber = string.Empty;
			OfxSic = string.Empty;
			OfxPayeeId = string.Empty;
			ContaBancariaMovLink = new List<ContaBancariaMovLink>();
		}
	}

	/// <summary>
	/// A bill or cash entry linked to a bank movement; Credito tells whether the movement credited the account.
	/// </summary>
	[Serializable]
	public class ContaBancariaMovLink
	{
		public Financeiro_Conta Financeiro_Conta { get; set; }
		public Financeiro_Caixa Financeiro_Caixa { get; set; }
		/// <summary>Another bank movement that shares a linked entry with this one.</summary>
		public ContaBancariaMov ContaBancariaMovPai { get; set; }
		public bool Credito { get; set; }
	}
}
