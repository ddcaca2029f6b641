/*
 * Maps rows of the MoedaCotacao table to and from Entity.MoedaCotacao objects through the
 * DataRecord base. Its int fields serve two roles: lambdas naming them stand for columns in the
 * SQL helpers, and buildIndex stores in them each column's ordinal in the current reader. So
 * buildIndex, or buildIndexJoin, must run on a reader before fill or fillJoin reads its rows.
 * getParameters and the insert and update lists name the same seven columns, Id excluded, in one
 * order.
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
    public class MoedaCotacaoCoreDR : DataRecord<Entity.MoedaCotacao>
    {
        /// <summary>
        /// Holds a column ordinal, not a row value; it defaults to 0, so calling fill before
        /// buildIndex would read every property from column 0.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Read by fill and selected by allFields, but absent from every parameter, insert and
        /// update list, so this class never writes Id.
        /// </summary>
        public int Id;
        public int Data;
        public int MoedaTo__Code;
        public int MoedaFrom__Code;
        public int Rate;
        public int DataAlteracao;
        public int Status;

        public override string TABLE_NAME => "MoedaCotacao";
        public override string TABLE_ALIAS => "MoedaCotacao AS MoedaCotacaoCoreDR";
        /// <summary>
        /// Rows are keyed by the Guid column Ide, not by Id.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        public override SqlParameter[] getParameters(Entity.MoedaCotacao obj)
        {
            // Each SqlDbType must suit its entity property, e.g. Decimal for Rate and VarChar for
            // both __Code columns; a new column goes here and in allInsert, allInsertValues and
            // allUpdateValues.
            return new[]
                {
                    SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
				    SqlDbParameter.create(SqlFilter.get(() => Data), SqlDbType.DateTime, obj.Data),
				    SqlDbParameter.create(SqlFilter.get(() => MoedaTo__Code), SqlDbType.VarChar, obj.MoedaTo__Code),
				    SqlDbParameter.create(SqlFilter.get(() => MoedaFrom__Code), SqlDbType.VarChar, obj.MoedaFrom__Code),
				    SqlDbParameter.create(SqlFilter.get(() => Rate), SqlDbType.Decimal, obj.Rate),
                    SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                    SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status) 
                };
        }

        /// <summary>
        /// INSERT column names, paired by position with allInsertValues, so both must keep the same
        /// order.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField(()=> Ide)},
                    {SqlField.onlyField(()=> Data)},
                    {SqlField.onlyField(()=> MoedaTo__Code)},
                    {SqlField.onlyField(()=> MoedaFrom__Code)},
                    {SqlField.onlyField(()=> Rate)},
                    {SqlField.onlyField(()=> DataAlteracao)},
                    {SqlField.onlyField(()=> Status)}
                    ";
        }

        /// <summary>
        /// Placeholders come from SqlFilter.get, the same call that names the parameters in
        /// getParameters, so each placeholder finds its value.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Data)},
                    {SqlFilter.get(() => MoedaTo__Code)},
                    {SqlFilter.get(() => MoedaFrom__Code)},
                    {SqlFilter.get(() => Rate)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => Status)}
                    ";
        }

        /// <summary>
        /// UPDATE assignments, Ide included; PK supplies the row condition on that same column.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField(()=> Ide)},
                    {SqlFilter.equalOnlyField(()=> Data)},
                    {SqlFilter.equalOnlyField(()=> MoedaTo__Code)},
                    {SqlFilter.equalOnlyField(()=> MoedaFrom__Code)},
                    {SqlFilter.equalOnlyField(()=> Rate)},
                    {SqlFilter.equalOnlyField(()=> DataAlteracao)},
                    {SqlFilter.equalOnlyField(()=> Status)}
                    ";
        }

        /// <summary>
        /// Reads the current row at the ordinals cached by buildIndex; each reader helper picks the
        /// conversion, such as toGuid for Ide and toDecimal for Rate.
        /// </summary>
        public override Entity.MoedaCotacao fill(SqlDataReader dr)
        {
            Entity.MoedaCotacao obj = new Entity.MoedaCotacao();
            obj.Ide = dr.toGuid(this.Ide);
            obj.Id = dr.toInt(this.Id);
            obj.Data = dr.toDateTime(this.Data);
            obj.MoedaTo__Code = dr.toString(this.MoedaTo__Code);
            obj.MoedaFrom__Code = dr.toString(this.MoedaFrom__Code);
            obj.Rate = dr.toDecimal(this.Rate);
            obj.DataAlteracao = dr.toDateTime(this.DataAlteracao);
            obj.Status = dr.toInt(this.Status);
            return obj;
        }

        public override Entity.MoedaCotacao fillJoin(SqlDataReader dr)
        {
            Entity.MoedaCotacao obj = this.fill(dr);
            return obj;
        }

        /// <summary>
        /// Resolves ordinals once per reader, optionally under an alias; a reader with a different
        /// select list needs a fresh call.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            this.Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            this.Id = SqlFunction.getIndex(() => Id, dr, alias);
            this.Data = SqlFunction.getIndex(() => Data, dr, alias);
            this.MoedaTo__Code = SqlFunction.getIndex(() => MoedaTo__Code, dr, alias);
            this.MoedaFrom__Code = SqlFunction.getIndex(() => MoedaFrom__Code, dr, alias);
            this.Rate = SqlFunction.getIndex(() => Rate, dr, alias);
            this.DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            this.Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
        }

        /// <summary>
        /// All eight columns, Id included, each qualified by the optional alias, which buildIndex
        /// should receive as well.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Id, alias)},
                {SqlField.get(() => Data, alias)},
                {SqlField.get(() => MoedaTo__Code, alias)},
                {SqlField.get(() => MoedaFrom__Code, alias)},
                {SqlField.get(() => Rate, alias)},
                {SqlField.get(() => DataAlteracao, alias)},
                {SqlField.get(() => Status, alias)}
                ";
        }
    }


}
