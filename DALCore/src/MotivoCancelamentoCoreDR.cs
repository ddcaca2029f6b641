/*
 * Maps rows of the MotivoCancelamento table to and from Entity.MotivoCancelamento objects through
 * the DataRecord base. The int fields are passed as lambdas to the SQL helpers to stand for
 * columns, and buildIndex overwrites them with reader ordinals that fill then uses. Reads need
 * buildIndex before fill; writes use getParameters, allInsert, allInsertValues and
 * allUpdateValues, which list seven columns, all but Id, in matching order.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System;
using System.Data;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Gerado rallenormente pelo Framework
    /// Representa o registro da tabela do banco de dados
    /// (Default Columns ou Core)
    /// </summary>
    public class MotivoCancelamentoCoreDR : DataRecord<Entity.MotivoCancelamento>
    {
        /// <summary>
        /// Each field is a column ordinal set by buildIndex; until then all are 0 and fill would
        /// convert column 0 for every property.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is selected and filled but written nowhere in this class, unlike Ide.
        /// </summary>
        public int Id;
        public int Codigo;
        public int Nome;
        public int Tipo;
        public int DataAlteracao;
        public int Status;
        public int Inativo;

        public override string TABLE_NAME => "MotivoCancelamento";
        public override string TABLE_ALIAS => "MotivoCancelamento AS MotivoCancelamentoCoreDR";
        /// <summary>
        /// The key condition is built on Ide, the uniqueidentifier column.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        public override SqlParameter[] getParameters(Entity.MotivoCancelamento obj)
        {
            // Codigo and Tipo go as Int, Nome as VarChar and Inativo as Bit, matching the toInt,
            // toString and toBool reads in fill; a type changed here must change there too.
            return new[]
                {
                    SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
				    SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
				    SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, obj.Nome),
				    SqlDbParameter.create(SqlFilter.get(() => Tipo), SqlDbType.Int, obj.Tipo),
                    SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                    SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
                    SqlDbParameter.create(SqlFilter.get(() => Inativo), SqlDbType.Bit, obj.Inativo) 
                };
        }

        /// <summary>
        /// Order here must match allInsertValues position by position, or values land in the wrong
        /// columns.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField(()=> Ide)},
                    {SqlField.onlyField(()=> Codigo)},
                    {SqlField.onlyField(()=> Nome)},
                    {SqlField.onlyField(()=> Tipo)},
                    {SqlField.onlyField(()=> DataAlteracao)},
                    {SqlField.onlyField(()=> Status)},
                    {SqlField.onlyField(()=> Inativo)}
                    ";
        }

        public override string allInsertValues()
        {
            // Uses the same SqlFilter.get names as getParameters, so each placeholder binds to its
            // parameter.
            return $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Codigo)},
                    {SqlFilter.get(() => Nome)},
                    {SqlFilter.get(() => Tipo)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => Status)},
                    {SqlFilter.get(() => Inativo)}
                    ";
        }

        public override string allUpdateValues()
        {
            // Assigns every written column, Ide among them, while PK builds the row condition on
            // Ide.
            return $@"
                    {SqlFilter.equalOnlyField(()=> Ide)},
                    {SqlFilter.equalOnlyField(()=> Codigo)},
                    {SqlFilter.equalOnlyField(()=> Nome)},
                    {SqlFilter.equalOnlyField(()=> Tipo)},
                    {SqlFilter.equalOnlyField(()=> DataAlteracao)},
                    {SqlFilter.equalOnlyField(()=> Status)},
                    {SqlFilter.equalOnlyField(()=> Inativo)}
                    ";
        }

        /// <summary>
        /// Builds one entity from the current row using ordinals from buildIndex; Inativo comes
        /// back through toBool from the Bit column.
        /// </summary>
        public override Entity.MotivoCancelamento fill(SqlDataReader dr)
        {
            Entity.MotivoCancelamento obj = new Entity.MotivoCancelamento();
            obj.Ide = dr.toGuid(this.Ide);
            obj.Id = dr.toInt(this.Id);
            obj.Codigo = dr.toInt(this.Codigo);
            obj.Nome = dr.toString(this.Nome);
            obj.Tipo = dr.toInt(this.Tipo);
            obj.DataAlteracao = dr.toDateTime(this.DataAlteracao);
            obj.Status = dr.toInt(this.Status);
            obj.Inativo = dr.toBool(this.Inativo);
            return obj;
        }

        /// <summary>
        /// With no joined record, join reads reuse fill unchanged.
        /// </summary>
        public override Entity.MotivoCancelamento fillJoin(SqlDataReader dr)
        {
            Entity.MotivoCancelamento obj = this.fill(dr);
            return obj;
        }

        /// <summary>
        /// Ordinals belong to one reader's column layout, so rerun this for each reader before
        /// filling its rows.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            this.Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            this.Id = SqlFunction.getIndex(() => Id, dr, alias);
            this.Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            this.Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            this.Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            this.DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            this.Status = SqlFunction.getIndex(() => Status, dr, alias);
            this.Inativo = SqlFunction.getIndex(() => Inativo, dr, alias);
        }

        /// <summary>
        /// Join indexing is the plain indexing, with the alias passed through.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
        }

        /// <summary>
        /// Select list of eight columns, one more than the write lists because Id is included; pass
        /// the same alias to buildIndex.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Id, alias)},
                {SqlField.get(() => Codigo, alias)},
                {SqlField.get(() => Nome, alias)},
                {SqlField.get(() => Tipo, alias)},
                {SqlField.get(() => DataAlteracao, alias)},
                {SqlField.get(() => Status, alias)},
                {SqlField.get(() => Inativo, alias)}
                ";
        }
    }


}
