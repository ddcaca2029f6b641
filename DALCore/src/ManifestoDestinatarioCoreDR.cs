/*
 * Maps ManifestoDestinatario entities to and from the ManifestoDestinatario table by supplying the
 * column lists, SQL parameters and row readers that the DataRecord base works with. Each public
 * int field serves two roles: the lambdas passed to get, onlyField, equalOnlyField and getIndex
 * identify a column through the field, and the field's value holds that column's reader index once
 * buildIndex has run. Writes use getParameters together with allInsert, allInsertValues or
 * allUpdateValues. Reads need buildIndex on a reader before fill is called for its rows. Id is
 * read back but left out of every parameter and write list.
 */
using DALCore.Databases;
using Entity;
using System;
using System.Data;
using System.Linq.Expressions;
using Util.Extensions;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlFunction;

namespace DALCore.DataRecords
{
    /// <summary>
    /// The index fields are per instance and are overwritten on each buildIndex call, so an
    /// instance reflects the column layout of the last reader it indexed.
    /// </summary>
    public class ManifestoDestinatarioCoreDR : DataRecord<ManifestoDestinatario>
    {
		public override string TABLE_NAME { get; } = "ManifestoDestinatario";
		/// <summary>
		/// Pairs the table with an alias spelled like this class's name.
		/// </summary>
		public override string TABLE_ALIAS { get; } = "ManifestoDestinatario AS ManifestoDestinatarioCoreDR";
		
        public override string PK
        {
            get
            {
                // The key condition is built from Ide alone, so rows are matched by that value and
                // not by Id.
                return equalOnlyField(() => Ide); 
            }
        }
		/// <summary>
		/// Builds one parameter for each of the 21 written columns, named by the same get call that
		/// allInsertValues emits, so placeholders and parameters match by name. Adding a column
		/// means adding it here with a matching SqlDbType, and also to allInsert, allInsertValues
		/// and allUpdateValues. Id gets no parameter.
		/// </summary>
		public override SqlParameter[] getParameters(ManifestoDestinatario obj)
            => new SqlParameter[]
            {
				SqlDbParameter.create(get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
				SqlDbParameter.create(get(() => TipoAmbiente), SqlDbType.Int, obj.TipoAmbiente),
				SqlDbParameter.create(get(() => Nsu), SqlDbType.VarChar, obj.Nsu),
				SqlDbParameter.create(get(() => ChaveAcesso), SqlDbType.VarChar, obj.ChaveAcesso),
				SqlDbParameter.create(get(() => Cnpj), SqlDbType.VarChar, obj.Cnpj),
				SqlDbParameter.create(get(() => Nome), SqlDbType.VarChar, obj.Nome),
				SqlDbParameter.create(get(() => Inscricao), SqlDbType.VarChar, obj.Inscricao),
				SqlDbParameter.create(get(() => DataEmissao), SqlDbType.DateTime, obj.DataEmissao),
				SqlDbParameter.create(get(() => TipoOperacao), SqlDbType.Int, obj.TipoOperacao),
				SqlDbParameter.create(get(() => ValorNf), SqlDbType.Decimal, obj.ValorNf),
				SqlDbParameter.create(get(() => DigestValue), SqlDbType.VarChar, obj.DigestValue),
				SqlDbParameter.create(get(() => DataAutorizacao), SqlDbType.DateTime, obj.DataAutorizacao),
				SqlDbParameter.create(get(() => DataCancelamento), SqlDbType.DateTime, obj.DataCancelamento),
				SqlDbParameter.create(get(() => Situacao), SqlDbType.Int, obj.Situacao),
				SqlDbParameter.create(get(() => SituacaoManifesto), SqlDbType.Int, obj.SituacaoManifesto),
				SqlDbParameter.create(get(() => XmlAutorizacao), SqlDbType.VarChar, obj.XmlAutorizacao),
				SqlDbParameter.create(get(() => XmlCancelamento), SqlDbType.VarChar, obj.XmlCancelamento),
				SqlDbParameter.create(get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
				SqlDbParameter.create(get(() => Status), SqlDbType.Int, obj.Status),
				SqlDbParameter.create(get(() => Filial__Codigo), SqlDbType.Int, obj.Filial__Codigo),
				SqlDbParameter.create(get(() => XmlDocumento), SqlDbType.VarChar, obj.XmlDocumento),

            };
			
 		
		/// <summary>
		/// Column list for INSERT. It must keep the same 21 columns in the same order as
		/// allInsertValues, because SQL pairs the two lists by position.
		/// </summary>
		public override string allInsert()
            => $@"
                    {onlyField(() => Ide)},
                    {onlyField(() => TipoAmbiente)},
                    {onlyField(() => Nsu)},
                    {onlyField(() => ChaveAcesso)},
                    {onlyField(() => Cnpj)},
                    {onlyField(() => Nome)},
                    {onlyField(() => Inscricao)},
                    {onlyField(() => DataEmissao)},
                    {onlyField(() => TipoOperacao)},
                    {onlyField(() => ValorNf)},
                    {onlyField(() => DigestValue)},
                    {onlyField(() => DataAutorizacao)},
                    {onlyField(() => DataCancelamento)},
                    {onlyField(() => Situacao)},
                    {onlyField(() => SituacaoManifesto)},
                    {onlyField(() => XmlAutorizacao)},
                    {onlyField(() => XmlCancelamento)},
                    {onlyField(() => DataAlteracao)},
                    {onlyField(() => Status)},
                    {onlyField(() => Filial__Codigo)},
                    {onlyField(() => XmlDocumento)}
                    ";

		/// <summary>
		/// Value list for INSERT, one entry per column in allInsert order, each being the same get
		/// text that getParameters uses as a parameter name.
		/// </summary>
		public override string allInsertValues()
            => $@"
                    {get(() => Ide)},
                    {get(() => TipoAmbiente)},
                    {get(() => Nsu)},
                    {get(() => ChaveAcesso)},
                    {get(() => Cnpj)},
                    {get(() => Nome)},
                    {get(() => Inscricao)},
                    {get(() => DataEmissao)},
                    {get(() => TipoOperacao)},
                    {get(() => ValorNf)},
                    {get(() => DigestValue)},
                    {get(() => DataAutorizacao)},
                    {get(() => DataCancelamento)},
                    {get(() => Situacao)},
                    {get(() => SituacaoManifesto)},
                    {get(() => XmlAutorizacao)},
                    {get(() => XmlCancelamento)},
                    {get(() => DataAlteracao)},
                    {get(() => Status)},
                    {get(() => Filial__Codigo)},
                    {get(() => XmlDocumento)}
                    ";
		/// <summary>
		/// Assignment list for UPDATE, built with equalOnlyField (the helper PK uses) over all 21
		/// written columns, Ide included; Id is not assigned.
		/// </summary>
		public override string allUpdateValues()
            => $@"
                    {equalOnlyField(() => Ide)},
                    {equalOnlyField(() => TipoAmbiente)},
                    {equalOnlyField(() => Nsu)},
                    {equalOnlyField(() => ChaveAcesso)},
                    {equalOnlyField(() => Cnpj)},
                    {equalOnlyField(() => Nome)},
                    {equalOnlyField(() => Inscricao)},
                    {equalOnlyField(() => DataEmissao)},
                    {equalOnlyField(() => TipoOperacao)},
                    {equalOnlyField(() => ValorNf)},
                    {equalOnlyField(() => DigestValue)},
                    {equalOnlyField(() => DataAutorizacao)},
                    {equalOnlyField(() => DataCancelamento)},
                    {equalOnlyField(() => Situacao)},
                    {equalOnlyField(() => SituacaoManifesto)},
                    {equalOnlyField(() => XmlAutorizacao)},
                    {equalOnlyField(() => XmlCancelamento)},
                    {equalOnlyField(() => DataAlteracao)},
                    {equalOnlyField(() => Status)},
                    {equalOnlyField(() => Filial__Codigo)},
                    {equalOnlyField(() => XmlDocumento)}
                    ";

		
		#region Componentes
				/// <summary>
				/// Companion mapper created with every instance; nothing in this class reads it,
				/// and fillJoin does not use it.
				/// </summary>
				public ManifestoDestinatarioEventoCoreDR ManifestoDestinatarioEventoDR = new ManifestoDestinatarioEventoCoreDR();
		#endregion		
		/// <summary>
		/// Creates a new entity for the reader's current row, reading each column at the index that
		/// buildIndex stored in the matching field. If buildIndex has not run, every field is still
		/// 0, so every read targets column 0.
		/// </summary>
		public override ManifestoDestinatario fill(SqlDataReader dr)
		{
			var model = new ManifestoDestinatario();
			
				model.Ide = dr.toGuid(Ide);
				// Id is read here, although no write method sends it.
				model.Id = dr.toInt(Id);
				model.TipoAmbiente = dr.toInt(TipoAmbiente);
				model.Nsu = dr.toString(Nsu);
				model.ChaveAcesso = dr.toString(ChaveAcesso);
				model.Cnpj = dr.toString(Cnpj);
				model.Nome = dr.toString(Nome);
				model.Inscricao = dr.toString(Inscricao);
				model.DataEmissao = dr.toDateTime(DataEmissao);
				model.TipoOperacao = dr.toInt(TipoOperacao);
				model.ValorNf = dr.toDecimal(ValorNf);
				model.DigestValue = dr.toString(DigestValue);
				model.DataAutorizacao = dr.toDateTime(DataAutorizacao);
				model.DataCancelamento = dr.toDateTime(DataCancelamento);
				model.Situacao = dr.toInt(Situacao);
				model.SituacaoManifesto = dr.toInt(SituacaoManifesto);
				model.XmlAutorizacao = dr.toString(XmlAutorizacao);
				model.XmlCancelamento = dr.toString(XmlCancelamento);
				model.DataAlteracao = dr.toDateTime(DataAlteracao);
				model.Status = dr.toInt(Status);
				model.Filial__Codigo = dr.toInt(Filial__Codigo);
				model.XmlDocumento = dr.toString(XmlDocumento);

#region Virtuals

#endregion
			return model;
		}

		/// <summary>
		/// A joined read adds nothing beyond fill, so a joined row yields the same entity as a
		/// plain one.
		/// </summary>
		public override ManifestoDestinatario fillJoin(SqlDataReader dr)
		{
			var model = fill(dr);
			return model;
		}
		
		/// <summary>
		/// Resolves each column's index in the reader and stores it in the field of the same name.
		/// Call it once per reader before fill. Pass the same alias that was given to allFields for
		/// that query, since both methods hand the alias to their helpers together with the same
		/// field.
		/// </summary>
		public override void buildIndex(SqlDataReader dr, string alias = null)
		{
			Ide = getIndex(() => Ide, dr, alias);
			Id = getIndex(() => Id, dr, alias);
			TipoAmbiente = getIndex(() => TipoAmbiente, dr, alias);
			Nsu = getIndex(() => Nsu, dr, alias);
			ChaveAcesso = getIndex(() => ChaveAcesso, dr, alias);
			Cnpj = getIndex(() => Cnpj, dr, alias);
			Nome = getIndex(() => Nome, dr, alias);
			Inscricao = getIndex(() => Inscricao, dr, alias);
			DataEmissao = getIndex(() => DataEmissao, dr, alias);
			TipoOperacao = getIndex(() => TipoOperacao, dr, alias);
			ValorNf = getIndex(() => ValorNf, dr, alias);
			DigestValue = getIndex(() => DigestValue, dr, alias);
			DataAutorizacao = getIndex(() => DataAutorizacao, dr, alias);
			DataCancelamento = getIndex(() => DataCancelamento, dr, alias);
			Situacao = getIndex(() => Situacao, dr, alias);
			SituacaoManifesto = getIndex(() => SituacaoManifesto, dr, alias);
			XmlAutorizacao = getIndex(() => XmlAutorizacao, dr, alias);
			XmlCancelamento = getIndex(() => XmlCancelamento, dr, alias);
			DataAlteracao = getIndex(() => DataAlteracao, dr, alias);
			Status = getIndex(() => Status, dr, alias);
			Filial__Codigo = getIndex(() => Filial__Codigo, dr, alias);
			XmlDocumento = getIndex(() => XmlDocumento, dr, alias);
		}
		
		/// <summary>
		/// Delegates to buildIndex, matching fillJoin, which also reads only this table's columns.
		/// </summary>
		public override void buildIndexJoin(SqlDataReader dr, string alias = null)
		{
			buildIndex(dr, alias);
		}
		
		/// <summary>
		/// Column index fields, set by buildIndex and read by fill. Their values are reader
		/// indexes, not row data. The lambdas over them elsewhere identify the column rather than
		/// use the stored number.
		/// </summary>
		public int Ide;
		public int Id;
		public int TipoAmbiente;
		public int Nsu;
		public int ChaveAcesso;
		public int Cnpj;
		public int Nome;
		public int Inscricao;
		public int DataEmissao;
		public int TipoOperacao;
		public int ValorNf;
		public int DigestValue;
		public int DataAutorizacao;
		public int DataCancelamento;
		public int Situacao;
		public int SituacaoManifesto;
		public int XmlAutorizacao;
		public int XmlCancelamento;
		public int DataAlteracao;
		public int Status;
		public int Filial__Codigo;
		public int XmlDocumento;

		/// <summary>
		/// Select list of all 22 columns, Id included, each passed through get with the optional
		/// alias. A query built from it can be read back with buildIndex and fill using the same
		/// alias.
		/// </summary>
		public override string allFields(string alias = null)
            => $@"
                {get(() => Ide, alias)},
                {get(() => Id, alias)},
                {get(() => TipoAmbiente, alias)},
                {get(() => Nsu, alias)},
                {get(() => ChaveAcesso, alias)},
                {get(() => Cnpj, alias)},
                {get(() => Nome, alias)},
                {get(() => Inscricao, alias)},
                {get(() => DataEmissao, alias)},
                {get(() => TipoOperacao, alias)},
                {get(() => ValorNf, alias)},
                {get(() => DigestValue, alias)},
                {get(() => DataAutorizacao, alias)},
                {get(() => DataCancelamento, alias)},
                {get(() => Situacao, alias)},
                {get(() => SituacaoManifesto, alias)},
                {get(() => XmlAutorizacao, alias)},
                {get(() => XmlCancelamento, alias)},
                {get(() => DataAlteracao, alias)},
                {get(() => Status, alias)},
                {get(() => Filial__Codigo, alias)},
                {get(() => XmlDocumento, alias)}
                ";
    }
}
