/*
 * Maps the PessoaReceituario entity to its SQL table by keeping one int field per column and
 * building SQL fragments and parameters from those fields. allFields builds the select list, and
 * buildIndex looks up each column in an open reader and stores the result in the matching field.
 * fill then reads one row through those stored values, so buildIndex must run on a reader before
 * fill is called on it. For writes, getParameters supplies one typed parameter per column, and
 * allInsert, allInsertValues and allUpdateValues build the column and value lists that go with
 * them.
 */
using Entity;
using System;
using System.Data.SqlClient;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlFunction;
using DALCore.Databases;
using Util.Extensions;
using System.Data;
using DALCore.Databases.SqlRecords;

namespace DALCore.DataRecords{
	public class PessoaReceituarioCoreDR : DataRecord<PessoaReceituario>{

		/// <summary>
		/// Each field holds the value that buildIndex gets from getIndex for one column, and fill
		/// passes it back to the reader helpers; until buildIndex runs, each field stays at 0.
		/// </summary>
		public int Ide, Id, Pessoa__Ide, Num, Data, DataEntrega, DependenteTipo, DependenteNome, Obs, Imprimir, DataAlteracao, Status, Adicao, MedicoNome, AroHorizontal, AroVertical, MaiorDiagonalEd, Ponte, ArmacaoDetalhe, LenteDetalhe;
		public override string TABLE_NAME { get; } = "PessoaReceituario";
		/// <summary>
		/// The table name is followed by the alias PessoaReceituarioCoreDR, so SQL that uses this
		/// string can refer to the table's columns through the class name.
		/// </summary>
		public override string TABLE_ALIAS { get; } = "PessoaReceituario AS PessoaReceituarioCoreDR";

		/// <summary>
		/// The key is the Ide column, written as a comparison built by equalOnlyField.
		/// </summary>
		public override string PK => equalOnlyField(() => Ide);

		public override SqlParameter[] getParameters(PessoaReceituario obj) {
			var ps = new SqlParameter[]{
				SqlDbParameter.create(@get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
				SqlDbParameter.create(@get(() => Pessoa__Ide), SqlDbType.UniqueIdentifier, obj.Pessoa__Ide),
				SqlDbParameter.create(@get(() => Num), SqlDbType.Int, obj.Num),
				SqlDbParameter.create(@get(() => Data), SqlDbType.DateTime, obj.Data),
				SqlDbParameter.create(@get(() => DataEntrega), SqlDbType.DateTime, obj.DataEntrega),
				SqlDbParameter.create(@get(() => DependenteTipo), SqlDbType.Int, obj.DependenteTipo),
				SqlDbParameter.create(@get(() => DependenteNome), SqlDbType.VarChar, obj.DependenteNome),
				SqlDbParameter.create(@get(() => Obs), SqlDbType.VarChar, obj.Obs),
				SqlDbParameter.create(@get(() => Imprimir), SqlDbType.Bit, obj.Imprimir),
				SqlDbParameter.create(@get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
				SqlDbParameter.create(@get(() => Status), SqlDbType.Int, obj.Status),
				SqlDbParameter.create(@get(() => Adicao), SqlDbType.VarChar, obj.Adicao),
				SqlDbParameter.create(@get(() => MedicoNome), SqlDbType.VarChar, obj.MedicoNome),
				SqlDbParameter.create(@get(() => AroHorizontal), SqlDbType.VarChar, obj.AroHorizontal),
				SqlDbParameter.create(@get(() => AroVertical), SqlDbType.VarChar, obj.AroVertical),
				SqlDbParameter.create(@get(() => MaiorDiagonalEd), SqlDbType.VarChar, obj.MaiorDiagonalEd),
				SqlDbParameter.create(@get(() => Ponte), SqlDbType.VarChar, obj.Ponte),
				SqlDbParameter.create(@get(() => ArmacaoDetalhe), SqlDbType.VarChar, obj.ArmacaoDetalhe),
				SqlDbParameter.create(@get(() => LenteDetalhe), SqlDbType.VarChar, obj.LenteDetalhe),
			};
			return ps;
		}
		/// <summary>
		/// Lists the column names in the same order as allInsertValues, so the Nth name pairs with
		/// the Nth value. Adding a column means adding it at the same position in both lists and in
		/// getParameters.
		/// </summary>
		public override string allInsert(){
			return $@"
                    {onlyField(() => Ide)},
                    {onlyField(() => Pessoa__Ide)},
                    {onlyField(() => Num)},
                    {onlyField(() => Data)},
                    {onlyField(() => DataEntrega)},
                    {onlyField(() => DependenteTipo)},
                    {onlyField(() => DependenteNome)},
                    {onlyField(() => Obs)},
                    {onlyField(() => Imprimir)},
                    {onlyField(() => DataAlteracao)},
                    {onlyField(() => Status)},
                    {onlyField(() => Adicao)},
                    {onlyField(() => MedicoNome)},
                    {onlyField(() => AroHorizontal)},
                    {onlyField(() => AroVertical)},
                    {onlyField(() => MaiorDiagonalEd)},
                    {onlyField(() => Ponte)},
                    {onlyField(() => ArmacaoDetalhe)},
                    {onlyField(() => LenteDetalhe)}
                    ";
		}
		public override string allInsertValues(){
			return $@"
                    {@get(() => Ide)},
                    {@get(() => Pessoa__Ide)},
                    {@get(() => Num)},
                    {@get(() => Data)},
                    {@get(() => DataEntrega)},
                    {@get(() => DependenteTipo)},
                    {@get(() => DependenteNome)},
                    {@get(() => Obs)},
                    {@get(() => Imprimir)},
                    {@get(() => DataAlteracao)},
                    {@get(() => Status)},
                    {@get(() => Adicao)},
                    {@get(() => MedicoNome)},
                    {@get(() => AroHorizontal)},
                    {@get(() => AroVertical)},
                    {@get(() => MaiorDiagonalEd)},
                    {@get(() => Ponte)},
                    {@get(() => ArmacaoDetalhe)},
                    {@get(() => LenteDetalhe)}
                    ";
		}
		/// <summary>
		/// Each entry pairs a column with its value through equalOnlyField, the same form PK uses
		/// for Ide. Ide appears here as well, so the update list covers the same nineteen columns
		/// that getParameters supplies.
		/// </summary>
		public override string allUpdateValues(){
			return $@"
                    {equalOnlyField(() => Ide)},
                    {equalOnlyField(() => Pessoa__Ide)},
                    {equalOnlyField(() => Num)},
                    {equalOnlyField(() => Data)},
                    {equalOnlyField(() => DataEntrega)},
                    {equalOnlyField(() => DependenteTipo)},
                    {equalOnlyField(() => DependenteNome)},
                    {equalOnlyField(() => Obs)},
                    {equalOnlyField(() => Imprimir)},
                    {equalOnlyField(() => DataAlteracao)},
                    {equalOnlyField(() => Status)},
                    {equalOnlyField(() => Adicao)},
                    {equalOnlyField(() => MedicoNome)},
                    {equalOnlyField(() => AroHorizontal)},
                    {equalOnlyField(() => AroVertical)},
                    {equalOnlyField(() => MaiorDiagonalEd)},
                    {equalOnlyField(() => Ponte)},
                    {equalOnlyField(() => ArmacaoDetalhe)},
                    {equalOnlyField(() => LenteDetalhe)}
                    ";
		}
		/// <summary>
		/// Must run once per reader before fill, because fill reads each column through the value
		/// stored here. The alias is passed to getIndex for each column, so it should match the
		/// alias used when allFields built the select list for that reader.
		/// </summary>
		public override void buildIndex(SqlDataReader dr, string alias = null){
			Ide = getIndex(() => Ide, dr, alias);
			Pessoa__Ide = getIndex(() => Pessoa__Ide, dr, alias);
			Num = getIndex(() => Num, dr, alias);
			Data = getIndex(() => Data, dr, alias);
			DataEntrega = getIndex(() => DataEntrega, dr, alias);
			DependenteTipo = getIndex(() => DependenteTipo, dr, alias);
			DependenteNome = getIndex(() => DependenteNome, dr, alias);
			Obs = getIndex(() => Obs, dr, alias);
			Imprimir = getIndex(() => Imprimir, dr, alias);
			DataAlteracao = getIndex(() => DataAlteracao, dr, alias);
			Status = getIndex(() => Status, dr, alias);
			Adicao = getIndex(() => Adicao, dr, alias);
			MedicoNome = getIndex(() => MedicoNome, dr, alias);
			AroHorizontal = getIndex(() => AroHorizontal, dr, alias);
			AroVertical = getIndex(() => AroVertical, dr, alias);
			MaiorDiagonalEd = getIndex(() => MaiorDiagonalEd, dr, alias);
			Ponte = getIndex(() => Ponte, dr, alias);
			ArmacaoDetalhe = getIndex(() => ArmacaoDetalhe, dr, alias);
			LenteDetalhe = getIndex(() => LenteDetalhe, dr, alias);
		}
		/// <summary>
		/// No joined tables are mapped, so the join path reads the same columns in the same way as
		/// buildIndex.
		/// </summary>
		public override void buildIndexJoin(SqlDataReader dr, string alias = null){
			buildIndex(dr, alias);
		}
		/// <summary>
		/// Builds a new entity from the reader's current row, so the caller moves the reader
		/// forward and calls this once per row. It relies on the stored values from buildIndex; if
		/// those point at the wrong columns, the helpers read the wrong data.
		/// </summary>
		public override PessoaReceituario fill(SqlDataReader dr){
			var obj = new PessoaReceituario();
			obj.Ide = dr.toGuid(Ide);
			obj.Pessoa__Ide = dr.toGuid(Pessoa__Ide);
			obj.Num = dr.toInt(Num);
			obj.Data = dr.toDateTime(Data);
			obj.DataEntrega = dr.toDateTime(DataEntrega);
			obj.DependenteTipo = dr.toInt(DependenteTipo);
			obj.DependenteNome = dr.toString(DependenteNome);
			obj.Obs = dr.toString(Obs);
			obj.Imprimir = dr.toBool(Imprimir);
			obj.DataAlteracao = dr.toDateTime(DataAlteracao);
			obj.Status = dr.toInt(Status);
			obj.Adicao = dr.toString(Adicao);
			obj.MedicoNome = dr.toString(MedicoNome);
			obj.AroHorizontal = dr.toString(AroHorizontal);
			obj.AroVertical = dr.toString(AroVertical);
			obj.MaiorDiagonalEd = dr.toString(MaiorDiagonalEd);
			obj.Ponte = dr.toString(Ponte);
			obj.ArmacaoDetalhe = dr.toString(ArmacaoDetalhe);
			obj.LenteDetalhe = dr.toString(LenteDetalhe);
			return obj;
		}
		/// <summary>
		/// No related entities are filled, so this returns the same object fill would.
		/// </summary>
		public override PessoaReceituario fillJoin(SqlDataReader dr){
			var obj = fill(dr);
			return obj;
		}
		/// <summary>
		/// Builds the select list with the given alias on every column, in the same nineteen-column
		/// order as the insert lists. Passing the same alias to buildIndex lets it find the columns
		/// this list produces.
		/// </summary>
		public override string allFields(string alias = null){
			return $@"
                {@get(() => Ide, alias)},
                {@get(() => Pessoa__Ide, alias)},
                {@get(() => Num, alias)},
                {@get(() => Data, alias)},
                {@get(() => DataEntrega, alias)},
                {@get(() => DependenteTipo, alias)},
                {@get(() => DependenteNome, alias)},
                {@get(() => Obs, alias)},
                {@get(() => Imprimir, alias)},
                {@get(() => DataAlteracao, alias)},
                {@get(() => Status, alias)},
                {@get(() => Adicao, alias)},
                {@get(() => MedicoNome, alias)},
                {@get(() => AroHorizontal, alias)},
                {@get(() => AroVertical, alias)},
                {@get(() => MaiorDiagonalEd, alias)},
                {@get(() => Ponte, alias)},
                {@get(() => ArmacaoDetalhe, alias)},
                {@get(() => LenteDetalhe, alias)}
                ";
		}
	}
}
