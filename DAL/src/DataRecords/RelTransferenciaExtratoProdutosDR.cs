/*
 * Maps report rows to RelTransferenciaExtratoProdutos objects. It also returns the field lists,
 * value lists and parameters that a DataRecord uses for writes. Reading runs buildIndex and then
 * fill, with positions resolved through ProdutoDR, TransferenciaDR and Transferencia_ProdutoDR
 * members. The writing methods list the same five members in the same order: CodigoProduto,
 * DataEfetivacao, DataRecebimento, Qtde and Valor. NomeProduto is used only when reading.
 */
using System;
using System.Linq.Expressions;

using System.Data.SqlClient;
using System.Data;

using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Util;
using Entity;
using Entity.Reports;


namespace DAL.DataRecords
{
	public class RelTransferenciaExtratoProdutosDR: DataRecord<RelTransferenciaExtratoProdutos>
	{
		public RelTransferenciaExtratoProdutosDR()
		{
		}
		public override string TABLE_NAME { get; } = "RelTransferenciaExtratoProdutos";
		public override string TABLE_ALIAS { get; } ="RelTransferenciaExtratoProdutos AS RelTransferenciaExtratoProdutosDR" ;
		/// <summary>
		/// The key is an equality on CodigoProduto alone, so rows that share a product code share a
		/// key.
		/// </summary>
		public override string PK { get { return SqlFilter.equalOnlyField(() => CodigoProduto, null); } }

		/// <summary>
		/// Each int holds a reader position set by buildIndex. Before that call all are 0, so fill
		/// would read column 0 for every member.
		/// </summary>
		public int NomeProduto;
		public int CodigoProduto;
		public int DataEfetivacao;
		public int DataRecebimento;
		public int Qtde;
		public int Valor;

		public TransferenciaDR TransferenciaDR = new TransferenciaDR();
		public Transferencia_ProdutoDR Transferencia_ProdutoDR = new Transferencia_ProdutoDR();
		public ProdutoDR ProdutoDR = new ProdutoDR();


		public override RelTransferenciaExtratoProdutos fill(SqlDataReader dr)
		{
			RelTransferenciaExtratoProdutos RelTransferenciaExtratoProdutos = new RelTransferenciaExtratoProdutos();
			// Only Nome and Codigo are set on the new Produto; its other members keep their
			// defaults.
			RelTransferenciaExtratoProdutos.Produto = new Produto() { Nome = dr.toString(NomeProduto), Codigo = dr.toString(CodigoProduto) };
			RelTransferenciaExtratoProdutos.DataEfetivacao = dr.toDateTime(DataEfetivacao);
			RelTransferenciaExtratoProdutos.DataRecebimento = dr.toDateTime(DataRecebimento);
			// Qtde and Valor come from Transferencia_ProdutoDR.Qtde and Valor_Unit, so Valor holds
			// that unit value and is not multiplied by the quantity.
			RelTransferenciaExtratoProdutos.Qtde = dr.toDecimal(Qtde);
			RelTransferenciaExtratoProdutos.Valor = dr.toDecimal(Valor);
			return RelTransferenciaExtratoProdutos;
		}

		public override RelTransferenciaExtratoProdutos fillJoin(SqlDataReader dr)
		{
			return fill(dr);
		}

		public override void buildIndex(SqlDataReader dr, string alias = null)
		{
			NomeProduto = SqlFunction.getIndex(() => this.ProdutoDR.Nome, dr, alias);
			CodigoProduto = SqlFunction.getIndex(() => this.ProdutoDR.Codigo, dr, alias);
			DataEfetivacao = SqlFunction.getIndex(() => this.TransferenciaDR.Efetivado_Data, dr, alias);
			DataRecebimento = SqlFunction.getIndex(() => this.TransferenciaDR.Recebido_Data, dr, alias);
			Qtde = SqlFunction.getIndex(() => this.Transferencia_ProdutoDR.Qtde, dr, alias);
			Valor = SqlFunction.getIndex(() => this.Transferencia_ProdutoDR.Valor_Unit, dr, alias);
		}

		public override void buildIndexJoin(SqlDataReader dr, string alias = null)
		{
			buildIndex(dr, alias);
		}

		public override string allFields(string alias = null)
		{
			// Each member is qualified with the given alias. The line breaks and spaces only lay
			// out the generated SQL.
			return "\r\n                "
				+ SqlField.get(() => CodigoProduto, alias) + ",\r\n                "
				+ SqlField.get(() => DataEfetivacao, alias) + ",\r\n                "
				+ SqlField.get(() => DataRecebimento, alias) + ",\r\n                "
				+ SqlField.get(() => Qtde, alias) + ",\r\n                "
				+ SqlField.get(() => Valor, alias) + "\r\n                ";
		}

		public override string allInsert()
		{
			// The same members as allFields, in the same order, but without an alias, as
			// SqlField.onlyField gives them.
			return "\r\n                    "
				+ SqlField.onlyField(() => CodigoProduto) + ",\r\n                    "
				+ SqlField.onlyField(() => DataEfetivacao) + ",\r\n                    "
				+ SqlField.onlyField(() => DataRecebimento) + ",\r\n                    "
				+ SqlField.onlyField(() => Qtde) + ",\r\n                    "
				+ SqlField.onlyField(() => Valor) + "\r\n                    ";
		}

		public override string allInsertValues()
		{
			// Builds each value with SqlFilter.get and null arguments, the same call getParameters
			// uses for parameter names. This keeps every value placeholder matched to a parameter.
			return "\r\n                    "
				+ SqlFilter.get(() => CodigoProduto, null, null) + ",\r\n                    "
				+ SqlFilter.get(() => DataEfetivacao, null, null) + ",\r\n                    "
				+ SqlFilter.get(() => DataRecebimento, null, null) + ",\r\n                    "
				+ SqlFilter.get(() => Qtde, null, null) + ",\r\n                    "
				+ SqlFilter.get(() => Valor, null, null) + "\r\n                    ";
		}

		public override string allUpdateValues()
		{
			// Each member becomes an equality from SqlFilter.equalOnlyField, the helper that PK
			// also uses for CodigoProduto.
			return "\r\n                    "
				+ SqlFilter.equalOnlyField(() => CodigoProduto, null) + ",\r\n                    "
				+ SqlFilter.equalOnlyField(() => DataEfetivacao, null) + ",\r\n                    "
				+ SqlFilter.equalOnlyField(() => DataRecebimento, null) + ",\r\n                    "
				+ SqlFilter.equalOnlyField(() => Qtde, null) + ",\r\n                    "
				+ SqlFilter.equalOnlyField(() => Valor, null) + "\r\n                    ";
		}

		public override SqlParameter[] getParameters(RelTransferenciaExtratoProdutos obj)
		{
			// obj.Produto must not be null, because the first parameter reads its Codigo. The code
			// is sent as VarChar, the two dates as DateTime and the amounts as Decimal, in the
			// same order as allInsert.
			SqlParameter[] parameters = new SqlParameter[]
			{
				SqlDbParameter.create(SqlFilter.get(() => CodigoProduto, null, null), SqlDbType.VarChar, obj.Produto.Codigo),
				SqlDbParameter.create(SqlFilter.get(() => DataEfetivacao, null, null), SqlDbType.DateTime, obj.DataEfetivacao),
				SqlDbParameter.create(SqlFilter.get(() => DataRecebimento, null, null), SqlDbType.DateTime, obj.DataRecebimento),
				SqlDbParameter.create(SqlFilter.get(() => Qtde, null, null), SqlDbType.Decimal, obj.Qtde),
				SqlDbParameter.create(SqlFilter.get(() => Valor, null, null), SqlDbType.Decimal, obj.Valor)
			};
			return parameters;
		}
	}
}
