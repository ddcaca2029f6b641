/*
 * Maps the FilialSocio entity to and from its SQL table. One record object holds, for each column,
 * a reader ordinal in an int field. A caller first runs buildIndex (or buildIndexJoin) against an
 * open SqlDataReader so those fields hold column positions, then calls fill (or fillJoin) once per
 * row to build entities. The allFields, allInsert, allInsertValues and allUpdateValues methods
 * emit comma-separated SQL fragments, and getParameters supplies the matching SqlParameter values
 * when an entity is saved.
 */
using Util.Extensions;
namespace DALCore.DataRecords {
	using System;
	using DALCore.Databases;
	using DALCore.Databases.SqlRecords;
	using System.Data.SqlClient;
	using System.Linq.Expressions;
	using System.Data;
	using Entity;
	
	/// <summary>
	/// Each column is named through a lambda such as () =&gt; Ide that is handed to the SqlField,
	/// SqlFilter and SqlFunction helpers; the generic argument is int because every one of these
	/// fields is an int. Adding a column therefore means adding a field here and one entry in each
	/// of getParameters, allInsert, allInsertValues, allUpdateValues, fill, buildIndex and
	/// allFields.
	/// </summary>
	public class FilialSocioCoreDR : DataRecord<FilialSocio> {
		#region Atributos 
		/// <summary>
		/// These ints are not entity values. buildIndex stores in each one the ordinal of the
		/// same-named column in the current reader, and fill uses them to read each row. Until
		/// buildIndex runs they all keep the int default of 0.
		/// </summary>
		public int Ide;
		/// <summary>
		/// Id is selected by allFields, indexed by buildIndex and read by fill, but it is absent
		/// from getParameters, allInsert, allInsertValues and allUpdateValues, so inserts and
		/// updates never write it.
		/// </summary>
		public int Id;
		public int Filial__Codigo;
		public int Pessoa__Ide;
		public int DataAlteracao;
		public int Status;
		public int TipoSocio;
		public int Administrador;
		public int ResponsavelCnpj;
		public int PercentualCapital;
		public int ValorCapital;
		public int ValorProLabore;
		public int Entrada;
		public int Exclusao;
		public int ProcuradorNome;
		public int ProcuradorFisicaJuridica;
		public int ProcuradorTipoIe;
		public int ProcuradorCpfCnpj;
		public int ProcuradorRgIe;
		public int ProcuradorRgOrgaoExpeditor;
		public int ProcuradorRgUfExpeditor;
		public int ProcuradorRgEmissao;
		#endregion
	
		#region Propriedades
		/// <summary>
		/// TABLE_NAME is the bare table name, while TABLE_ALIAS gives the same table with
		/// FilialSocioCoreDR as its SQL alias.
		/// </summary>
		public override string TABLE_NAME { get; } = "FilialSocio";
		public override string TABLE_ALIAS { get; } = "FilialSocio AS FilialSocioCoreDR";
		/// <summary>
		/// Built with the same helper and arguments as the Ide entry in allUpdateValues, so the key
		/// fragment matches the shape of the update assignments.
		/// </summary>
		public override string PK {
			get { return SqlFilter.equalOnlyField<int>(() => Ide, null); }
		}
		#endregion
	
		/// <summary>
		/// Returns one parameter per column written by allInsertValues and allUpdateValues, 21 in
		/// all. Each name comes from SqlFilter.get with the same lambda and null arguments used in
		/// allInsertValues, so the names match the placeholders in those fragments.
		/// </summary>
		public override SqlParameter[] getParameters(FilialSocio obj) {
			// The SqlDbType must fit the entity property's type. Ide and Pessoa__Ide are Guids,
			// which is why fill reads them with toGuid. Administrador and ResponsavelCnpj are
			// bools sent as Bit. The money and percentage columns go as Decimal, and the date
			// columns go as DateTime.
			SqlParameter[] parametros = {
	SqlDbParameter.create(SqlFilter.get<int>(() => Ide, null, null), SqlDbType.UniqueIdentifier, obj.Ide),
	SqlDbParameter.create(SqlFilter.get<int>(() => Filial__Codigo, null, null), SqlDbType.Int, obj.Filial__Codigo),
	SqlDbParameter.create(SqlFilter.get<int>(() => Pessoa__Ide, null, null), SqlDbType.UniqueIdentifier, obj.Pessoa__Ide),
	SqlDbParameter.create(SqlFilter.get<int>(() => DataAlteracao, null, null), SqlDbType.DateTime, obj.DataAlteracao),
	SqlDbParameter.create(SqlFilter.get<int>(() => Status, null, null), SqlDbType.Int, obj.Status),
	SqlDbParameter.create(SqlFilter.get<int>(() => TipoSocio, null, null), SqlDbType.Int, obj.TipoSocio),
	SqlDbParameter.create(SqlFilter.get<int>(() => Administrador, null, null), SqlDbType.Bit, obj.Administrador),
	SqlDbParameter.create(SqlFilter.get<int>(() => ResponsavelCnpj, null, null), SqlDbType.Bit, obj.ResponsavelCnpj),
	SqlDbParameter.create(SqlFilter.get<int>(() => PercentualCapital, null, null), SqlDbType.Decimal, obj.PercentualCapital),
	SqlDbParameter.create(SqlFilter.get<int>(() => ValorCapital, null, null), SqlDbType.Decimal, obj.ValorCapital),
	SqlDbParameter.create(SqlFilter.get<int>(() => ValorProLabore, null, null), SqlDbType.Decimal, obj.ValorProLabore),
	SqlDbParameter.create(SqlFilter.get<int>(() => Entrada, null, null), SqlDbType.DateTime, obj.Entrada),
	SqlDbParameter.create(SqlFilter.get<int>(() => Exclusao, null, null), SqlDbType.DateTime, obj.Exclusao),
	SqlDbParameter.create(SqlFilter.get<int>(() => ProcuradorNome, null, null), SqlDbType.VarChar, obj.ProcuradorNome),
	SqlDbParameter.create(SqlFilter.get<int>(() => ProcuradorFisicaJuridica, null, null), SqlDbType.Int, obj.ProcuradorFisicaJuridica),
	SqlDbParameter.create(SqlFilter.get<int>(() => ProcuradorTipoIe, null, null), SqlDbType.VarChar, obj.ProcuradorTipoIe),
	SqlDbParameter.create(SqlFilter.get<int>(() => ProcuradorCpfCnpj, null, null), SqlDbType.VarChar, obj.ProcuradorCpfCnpj),
	SqlDbParameter.create(SqlFilter.get<int>(() => ProcuradorRgIe, null, null), SqlDbType.VarChar, obj.ProcuradorRgIe),
	SqlDbParameter.create(SqlFilter.get<int>(() => ProcuradorRgOrgaoExpeditor, null, null), SqlDbType.VarChar, obj.ProcuradorRgOrgaoExpeditor),
	SqlDbParameter.create(SqlFilter.get<int>(() => ProcuradorRgUfExpeditor, null, null), SqlDbType.VarChar, obj.ProcuradorRgUfExpeditor),
	SqlDbParameter.create(SqlFilter.get<int>(() => ProcuradorRgEmissao, null, null), SqlDbType.DateTime, obj.ProcuradorRgEmissao)
	                             };
			
			return parametros;
		}

		/// <summary>
		/// Emits the column list for an INSERT. Each verbatim piece starts a new indented line, and
		/// a comma joins one entry to the next, with none after the last. Its order must match
		/// allInsertValues entry for entry, since the database pairs columns and values by
		/// position. Id is left out.
		/// </summary>
		public override string allInsert() {
			return @"
                    "
                    + SqlField.onlyField<int>(() => Ide) + @",
                    "
                    + SqlField.onlyField<int>(() => Filial__Codigo) + @",
                    "
                    + SqlField.onlyField<int>(() => Pessoa__Ide) + @",
                    "
                    + SqlField.onlyField<int>(() => DataAlteracao) + @",
                    "
                    + SqlField.onlyField<int>(() => Status) + @",
                    "
                    + SqlField.onlyField<int>(() => TipoSocio) + @",
                    "
                    + SqlField.onlyField<int>(() => Administrador) + @",
                    "
                    + SqlField.onlyField<int>(() => ResponsavelCnpj) + @",
                    "
                    + SqlField.onlyField<int>(() => PercentualCapital) + @",
                    "
                    + SqlField.onlyField<int>(() => ValorCapital) + @",
                    "
                    + SqlField.onlyField<int>(() => ValorProLabore) + @",
                    "
                    + SqlField.onlyField<int>(() => Entrada) + @",
                    "
                    + SqlField.onlyField<int>(() => Exclusao) + @",
                    "
                    + SqlField.onlyField<int>(() => ProcuradorNome) + @",
                    "
                    + SqlField.onlyField<int>(() => ProcuradorFisicaJuridica) + @",
                    "
                    + SqlField.onlyField<int>(() => ProcuradorTipoIe) + @",
                    "
                    + SqlField.onlyField<int>(() => ProcuradorCpfCnpj) + @",
                    "
                    + SqlField.onlyField<int>(() => ProcuradorRgIe) + @",
                    "
                    + SqlField.onlyField<int>(() => ProcuradorRgOrgaoExpeditor) + @",
                    "
                    + SqlField.onlyField<int>(() => ProcuradorRgUfExpeditor) + @",
                    "
                    + SqlField.onlyField<int>(() => ProcuradorRgEmissao) + @"
                    ";
		}
		
		/// <summary>
		/// Emits the values list for an INSERT, in the same order as allInsert, with one
		/// SqlFilter.get entry per column. Those entries are built with the same arguments that
		/// getParameters uses for parameter names, so each value resolves to a parameter that
		/// getParameters provides.
		/// </summary>
		public override string allInsertValues() {
			return @"
                    "
                    + SqlFilter.get<int>(() => Ide, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => Filial__Codigo, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => Pessoa__Ide, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => DataAlteracao, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => Status, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => TipoSocio, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => Administrador, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => ResponsavelCnpj, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => PercentualCapital, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => ValorCapital, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => ValorProLabore, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => Entrada, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => Exclusao, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => ProcuradorNome, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => ProcuradorFisicaJuridica, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => ProcuradorTipoIe, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => ProcuradorCpfCnpj, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => ProcuradorRgIe, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => ProcuradorRgOrgaoExpeditor, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => ProcuradorRgUfExpeditor, null, null) + @",
                    "
                    + SqlFilter.get<int>(() => ProcuradorRgEmissao, null, null) + @"
                    ";
		}
		
		/// <summary>
		/// Emits the SET part of an UPDATE, one equalOnlyField entry per written column. Ide itself
		/// is included, so the key column is assigned its own parameter value as well. Like the
		/// insert lists, it omits Id.
		/// </summary>
		public override string allUpdateValues() {
			return @"
                    "
                    + SqlFilter.equalOnlyField<int>(() => Ide, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => Filial__Codigo, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => Pessoa__Ide, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => DataAlteracao, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => Status, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => TipoSocio, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => Administrador, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => ResponsavelCnpj, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => PercentualCapital, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => ValorCapital, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => ValorProLabore, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => Entrada, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => Exclusao, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => ProcuradorNome, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => ProcuradorFisicaJuridica, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => ProcuradorTipoIe, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => ProcuradorCpfCnpj, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => ProcuradorRgIe, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => ProcuradorRgOrgaoExpeditor, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => ProcuradorRgUfExpeditor, null) + @",
                    "
                    + SqlFilter.equalOnlyField<int>(() => ProcuradorRgEmissao, null) + @"
                    ";
		}
		
		/// <summary>
		/// Builds one entity from the reader's current row. The caller must already have advanced
		/// the reader to a row and run buildIndex against the same result shape. If buildIndex was
		/// skipped, every field is still 0, so each property would be read from column 0.
		/// </summary>
		public override FilialSocio fill(SqlDataReader dr) {
			FilialSocio obj = new FilialSocio();
			
			// Each extension call reads the column at the ordinal stored in the field. If
			// buildIndex found Ide as the third selected column, Ide holds 2 and this reads column
			// 2 as a Guid.
			obj.Ide = dr.toGuid(Ide);
			obj.Id = dr.toInt(Id);
			obj.Filial__Codigo = dr.toInt(Filial__Codigo);
			obj.Pessoa__Ide = dr.toGuid(Pessoa__Ide);
			obj.DataAlteracao = dr.toDateTime(DataAlteracao);
			obj.Status = dr.toInt(Status);
			obj.TipoSocio = dr.toInt(TipoSocio);
			obj.Administrador = dr.toBool(Administrador);
			obj.ResponsavelCnpj = dr.toBool(ResponsavelCnpj);
			obj.PercentualCapital = dr.toDecimal(PercentualCapital);
			obj.ValorCapital = dr.toDecimal(ValorCapital);
			obj.ValorProLabore = dr.toDecimal(ValorProLabore);
			obj.Entrada = dr.toDateTime(Entrada);
			obj.Exclusao = dr.toDateTime(Exclusao);
			obj.ProcuradorNome = dr.toString(ProcuradorNome);
			obj.ProcuradorFisicaJuridica = dr.toInt(ProcuradorFisicaJuridica);
			obj.ProcuradorTipoIe = dr.toString(ProcuradorTipoIe);
			obj.ProcuradorCpfCnpj = dr.toString(ProcuradorCpfCnpj);
			obj.ProcuradorRgIe = dr.toString(ProcuradorRgIe);
			obj.ProcuradorRgOrgaoExpeditor = dr.toString(ProcuradorRgOrgaoExpeditor);
			obj.ProcuradorRgUfExpeditor = dr.toString(ProcuradorRgUfExpeditor);
			obj.ProcuradorRgEmissao = dr.toDateTime(ProcuradorRgEmissao);
						
			return obj;
		}
		
		/// <summary>
		/// Fills the base entity, then fills obj.Pessoa from the same row through PessoaDR. This
		/// only works when the query selected that entity's columns as well and buildIndexJoin was
		/// run, so that PessoaDR's own ordinals are set.
		/// </summary>
		public override FilialSocio fillJoin(SqlDataReader dr) {
			FilialSocio obj = fill(dr);
			obj.Pessoa = PessoaDR.fill(dr);
			return obj;
		}
		
		/// <summary>
		/// Looks up each column's position in the reader once, so that fill can read every row by
		/// ordinal. The optional alias goes to each lookup unchanged; it should match the alias
		/// used when the SELECT list was built with allFields. Id is indexed here even though it is
		/// never written.
		/// </summary>
		public override void buildIndex(SqlDataReader dr, string alias = null) {
			Ide = SqlFunction.getIndex<int>(() => Ide, dr, alias);
			Id = SqlFunction.getIndex<int>(() => Id, dr, alias);
			Filial__Codigo = SqlFunction.getIndex<int>(() => Filial__Codigo, dr, alias);
			Pessoa__Ide = SqlFunction.getIndex<int>(() => Pessoa__Ide, dr, alias);
			DataAlteracao = SqlFunction.getIndex<int>(() => DataAlteracao, dr, alias);
			Status = SqlFunction.getIndex<int>(() => Status, dr, alias);
			TipoSocio = SqlFunction.getIndex<int>(() => TipoSocio, dr, alias);
			Administrador = SqlFunction.getIndex<int>(() => Administrador, dr, alias);
			ResponsavelCnpj = SqlFunction.getIndex<int>(() => ResponsavelCnpj, dr, alias);
			PercentualCapital = SqlFunction.getIndex<int>(() => PercentualCapital, dr, alias);
			ValorCapital = SqlFunction.getIndex<int>(() => ValorCapital, dr, alias);
			ValorProLabore = SqlFunction.getIndex<int>(() => ValorProLabore, dr, alias);
			Entrada = SqlFunction.getIndex<int>(() => Entrada, dr, alias);
			Exclusao = SqlFunction.getIndex<int>(() => Exclusao, dr, alias);
			ProcuradorNome = SqlFunction.getIndex<int>(() => ProcuradorNome, dr, alias);
			ProcuradorFisicaJuridica = SqlFunction.getIndex<int>(() => ProcuradorFisicaJuridica, dr, alias);
			ProcuradorTipoIe = SqlFunction.getIndex<int>(() => ProcuradorTipoIe, dr, alias);
			ProcuradorCpfCnpj = SqlFunction.getIndex<int>(() => ProcuradorCpfCnpj, dr, alias);
			ProcuradorRgIe = SqlFunction.getIndex<int>(() => ProcuradorRgIe, dr, alias);
			ProcuradorRgOrgaoExpeditor = SqlFunction.getIndex<int>(() => ProcuradorRgOrgaoExpeditor, dr, alias);
			ProcuradorRgUfExpeditor = SqlFunction.getIndex<int>(() => ProcuradorRgUfExpeditor, dr, alias);
			ProcuradorRgEmissao = SqlFunction.getIndex<int>(() => ProcuradorRgEmissao, dr, alias);
		}
		
		/// <summary>
		/// Indexes this record's columns with the given alias, then PessoaDR's columns with no
		/// alias. The joined columns must therefore be findable under PessoaDR's default naming,
		/// whatever alias the caller passes for FilialSocio.
		/// </summary>
		public override void buildIndexJoin(SqlDataReader dr, string alias = null) {
			buildIndex(dr, alias);
			PessoaDR.buildIndex(dr);
		}
		
		/// <summary>
		/// A separate record instance that keeps its own column ordinals for the joined entity.
		/// Because it is reused on every fillJoin call, it must be re-indexed whenever the reader's
		/// column layout changes.
		/// </summary>
		public Cli_ForCoreDR PessoaDR = new Cli_ForCoreDR();

		/// <summary>
		/// Emits the SELECT list for all 22 columns, Id included, each built with the given alias.
		/// A query built from this list gives buildIndex the columns it looks up, as long as the
		/// same alias is used for both.
		/// </summary>
		public override string allFields(string alias = null) {
			return @"
                "
                + SqlField.get<int>(() => Ide, alias) + @",
                "
                + SqlField.get<int>(() => Id, alias) + @",
                "
                + SqlField.get<int>(() => Filial__Codigo, alias) + @",
                "
                + SqlField.get<int>(() => Pessoa__Ide, alias) + @",
                "
                + SqlField.get<int>(() => DataAlteracao, alias) + @",
                "
                + SqlField.get<int>(() => Status, alias) + @",
                "
                + SqlField.get<int>(() => TipoSocio, alias) + @",
                "
                + SqlField.get<int>(() => Administrador, alias) + @",
                "
                + SqlField.get<int>(() => ResponsavelCnpj, alias) + @",
                "
                + SqlField.get<int>(() => PercentualCapital, alias) + @",
                "
                + SqlField.get<int>(() => ValorCapital, alias) + @",
                "
                + SqlField.get<int>(() => ValorProLabore, alias) + @",
                "
                + SqlField.get<int>(() => Entrada, alias) + @",
                "
                + SqlField.get<int>(() => Exclusao, alias) + @",
                "
                + SqlField.get<int>(() => ProcuradorNome, alias) + @",
                "
                + SqlField.get<int>(() => ProcuradorFisicaJuridica, alias) + @",
                "
                + SqlField.get<int>(() => ProcuradorTipoIe, alias) + @",
                "
                + SqlField.get<int>(() => ProcuradorCpfCnpj, alias) + @",
                "
                + SqlField.get<int>(() => ProcuradorRgIe, alias) + @",
                "
                + SqlField.get<int>(() => ProcuradorRgOrgaoExpeditor, alias) + @",
                "
                + SqlField.get<int>(() => ProcuradorRgUfExpeditor, alias) + @",
                "
                + SqlField.get<int>(() => ProcuradorRgEmissao, alias) + @"
                ";
		}
	}
	
}
