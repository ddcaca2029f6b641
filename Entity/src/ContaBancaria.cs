/*
 * Describes a branch's bank account: the branch, the bank, the agency and account numbers with
 * their check digits, and a list of wallets. The constructor creates the Filial and Banco objects
 * because Filial__Codigo and Banco__Codigo read and write through them. It also fills every string
 * with empty. New accounts start active, with no wallets, and are stamped with the current local
 * time.
 */
using System;
using System.Collections.Generic;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
	/// <summary>
	/// Bank account of a branch (table ContaBancaria), with its wallets for bank slips and CNAB files.
	/// </summary>
	[Serializable]
	public class ContaBancaria
	{
		public Guid Ide { get; set; }
		public int Id { get; set; }
		public int Codigo { get; set; }
		public Filial Filial { get; set; }
		/// <summary>
		/// Reading or setting this touches Filial.Codigo, so it throws if Filial has been set to
		/// null.
		/// </summary>
		public int Filial__Codigo { get { return Filial.Codigo; } set { Filial.Codigo = value; } }
		public string Nome { get; set; }
		public Banco Banco { get; set; }
		public int Banco__Codigo { get { return Banco.Codigo; } set { Banco.Codigo = value; } }
		public string BancoDigito { get; set; }
		public string Agencia { get; set; }
		public string AgenciaDigito { get; set; }
		public string Conta { get; set; }
		public string ContaDigito { get; set; }
		public bool Inativo { get; set; }
		public int Status { get; set; }
		public DateTime DataAlteracao { get; set; }
		public List<ContaBancariaCarteira> Carteiras { get; set; }

		public ContaBancaria()
		{
			Filial = new Filial();
			Banco = new Banco();
			Nome = string.Empty;
			BancoDigito = string.Empty;
			Agencia = string.Empty;
			AgenciaDigito = string.Empty;
			Conta = string.Empty;
			ContaDigito = string.Empty;
			DataAlteracao = DateTime.Now;
			Status = Registro.Status.ATIVO.toInt();
			Carteiras = new List<ContaBancariaCarteira>();
		}
	}
}
