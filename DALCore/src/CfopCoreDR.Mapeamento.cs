/*
 * Maps Cfop entities to and from SQL Server for the DataRecord<Cfop> base class. It builds the
 * SqlParameter array, the column, value and assignment lists, and the select list, and it reads
 * result rows back into Cfop objects. Reading takes two steps: buildIndex stores each column's
 * reader ordinal in the int field of the same name, and fill then reads values at those ordinals.
 * buildIndex must therefore run against a reader before fill does. The join variants carry both
 * steps over to ClasseImpostoDR, so one row yields a Cfop together with its ClasseImposto.
 */
namespace DALCore.DataRecords
{
    using System;

    using DALCore.Databases;
    using Entity;
    using System.Data.SqlClient;
    using System.Data;
    using DALCore.Databases.SqlRecords;
    using Util.Extensions;
    using System.Linq.Expressions;
    public partial class CfopCoreDR
    {
        /// <summary>
        /// The lambdas point at the ordinal fields, but each parameter's SQL type and value come
        /// from the Cfop passed in. Nome is the only VarChar and DataAlteracao the only DateTime.
        /// </summary>
        public override SqlParameter[] getParameters(Cfop obj)
        {
            var parameters = new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Codigo),SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Nome),SqlDbType.VarChar, obj.Nome),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao),SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => ClasseImposto__Codigo),SqlDbType.Int, obj.ClasseImposto__Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Status),SqlDbType.Int, obj.Status)
            };

            return parameters;
        }

        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField<int>(() => @Codigo)},
                    {SqlField.onlyField<int>(() => @Nome)},
                    {SqlField.onlyField<int>(() => @DataAlteracao)},
                    {SqlField.onlyField<int>(() => @ClasseImposto__Codigo)},
                    {SqlField.onlyField<int>(() => @Status)}
                    ";
        }

        /// <summary>
        /// Keep the same five members in the same order as allInsert, so each column lines up with
        /// its value.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get(() => Codigo)},
                    {SqlFilter.get(() => Nome)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => ClasseImposto__Codigo)},
                    {SqlFilter.get(() => Status)}
                    ";
        }

        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField<int>(() => Codigo)},
                    {SqlFilter.equalOnlyField<int>(() => Nome)},
                    {SqlFilter.equalOnlyField<int>(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField<int>(() => ClasseImposto__Codigo)},
                    {SqlFilter.equalOnlyField<int>(() => Status)}
                    ";
        }

        /// <summary>
        /// Every read uses an ordinal stored by buildIndex. On a reader where buildIndex never ran,
        /// all five fields are still 0, so every value would come from the first column.
        /// </summary>
        public override Cfop fill(SqlDataReader dr)
        {
            var obj = new Cfop();
            obj.Codigo = dr.toInt(Codigo);
            obj.Nome = dr.toString(Nome);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.ClasseImposto__Codigo = dr.toInt(ClasseImposto__Codigo);
            obj.Status = dr.toInt(Status);

            return obj;
        }

        public override Cfop fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            // The ClasseImposto record reads from the same reader row using its own ordinals,
            // which buildIndexJoin sets.
            obj.ClasseImposto = ClasseImpostoDR.fill(dr);
            return obj;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Codigo = SqlFunction.getIndex<int>(() => @Codigo, dr, alias);
            Nome = SqlFunction.getIndex<int>(() => @Nome, dr, alias);
            DataAlteracao = SqlFunction.getIndex<int>(() => @DataAlteracao, dr, alias);
            ClasseImposto__Codigo = SqlFunction.getIndex<int>(() => @ClasseImposto__Codigo, dr, alias);
            Status = SqlFunction.getIndex<int>(() => @Status, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            // The alias is not passed on. ClasseImposto columns are looked up with a null alias
            // whatever alias this record was given.
            ClasseImpostoDR.buildIndex(dr);
        }

        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get(() => @Codigo, alias)},
                {SqlField.get(() => @Nome, alias)},
                {SqlField.get(() => @DataAlteracao, alias)},
                {SqlField.get(() => @ClasseImposto__Codigo, alias)},
                {SqlField.get(() => @Status, alias)}
                ";
        }
    }
}
