/*
 * Holds one instalment option of a payment form: the instalment count, an interest or discount
 * type stored as an int with its percentage and amount, display strings and a financial-movement
 * detail. The constructor sets every property to an empty or zero default, so strings start
 * non-null and DetalheParcela is never null on a new object. createEnumTipoJuros fills a combobox
 * whose item values use the same integer-as-string form that getJurosTipoStr reads and writes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Util;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;

namespace Entity
{
	[Serializable]
	public class FormaPagamentoParcela
	{
		/// <summary>
		/// The last four members are aliases of NONE or DESCONTO, so only five distinct values
		/// exist, 0 to 4.
		/// </summary>
		public enum JUROS_TIPO
		{
			[Description("")]
			NONE,
			[Description("Juros amortizado")]
			COMPOSTO_AMORTIZADO,
			[Description("Juros composto")]
			COMPOSTO,
			[Description("Juros simples")]
			SIMPLES,
			[Description("Desconto")]
			DESCONTO,
			// An instalment in cash, with no interest or discount type chosen; the discount is a percentage.
			[Description("")]
			DINHEIRO = NONE,
			[Description("")]
			VALOR = NONE,
			[Description("Desconto")]
			DESCONTO_PERCENTUAL = DESCONTO,
			[Description("")] SEM_JUROS = NONE
		}

		public Guid Ide { get; set; }
		public int Id { get; set; }
		public Guid FormaPagamento__Ide { get; set; }
		public int Parcela { get; set; }
		public int JurosTipo { get; set; }
		public decimal JurosPerc { get; set; }
		public decimal JurosValor { get; set; }
		public bool ImprimirResumoTicket { get; set; }
		public DateTime DataAlteracao { get; set; }
		public int Status { get; set; }

		public FormaPagamentoParcela()
		{
			Ide = FormaPagamento__Ide = Guid.Empty;
			Id = 0;
			JurosValor = JurosPerc = 0;
			JurosTipo = JUROS_TIPO.NONE.toInt();
			DataAlteracao = Tool.getDefaultDateTime();
			// Takes the zero-valued member of the record status enum.
			Status = default(Util.Enumerators.Registro.Status).toInt();
			PrimeiraParcela = DemaisParcela = TotalFormat = Shortcut = string.Empty;
			IsShowMore = ImprimirResumoTicket = false;
			DetalheParcela = new Movimento_Financeiro();
		}

		/// <summary>
		/// Parcela 3 gives "3x"; Parcela 0 gives the VER MAIS text.
		/// </summary>
		public string QtdeParcelasFormatado { get => Parcela.isNotZero() ? $"{Parcela}x" : "VER MAIS"; }

		public string PrimeiraParcela { get; set; }
		public string DemaisParcela { get; set; }
		public string TotalFormat { get; set; }
		public string Shortcut { get; set; }
		public bool IsShowMore { get; set; }
		public Movimento_Financeiro DetalheParcela { get; set; }
		/// <summary>
		/// Only zero is replaced: with Parcela 0, getParcelaComEntrada(1) gives 2; with Parcela 3
		/// it gives 4.
		/// </summary>
		public int getParcelaNotZero { get => Parcela.isZero() ? 1 : Parcela; }
		public int getParcelaComEntrada(int entrada) => entrada + getParcelaNotZero;
		public string getJurosTipoStr { get => JurosTipo.ToString(); set => JurosTipo = value.toInt(); }
		/// <summary>
		/// Enum.GetValues returns one entry per member name, so the aliases repeat values. Distinct
		/// keeps one item per value in ascending order, giving five items with Value strings 0 to
		/// 4.
		/// </summary>
		public static List<ItemCombobox> createEnumTipoJuros() => System.Enum.GetValues(typeof(JUROS_TIPO)).OfType<JUROS_TIPO>().Distinct().Select(i =>
			new ItemCombobox() { Text = i.toStringDescription(), Value = i.toInt().ToString() }).ToList();

		/// <summary>
		/// Throws ExceptionFP when either interest value is negative; zero passes.
		/// </summary>
		public void isValidForEdit()
		{
			if (JurosValor.isLessThanZero() || JurosPerc.isLessThanZero())
				throw new ExceptionFP("Este valor não pode ser negativo");
		}
	}
}
