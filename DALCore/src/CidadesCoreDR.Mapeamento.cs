/*
 * Maps Cidades entities to and from SQL Server for the DataRecord<Cidades> base class. Writing
 * goes through getParameters, allInsert, allInsertValues and allUpdateValues. Reading goes through
 * buildIndex, which stores column ordinals in the int fields, and then fill, which reads at those
 * ordinals. The write and read lists differ on purpose. Id is selected, indexed and filled but is
 * never written. Ide is written on insert but left out of the update assignments, because PK
 * filters on it. No related record is joined, so the join methods behave the same as the plain
 * ones.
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
    public partial class CidadesCoreDR
    {
        /// <summary>
        /// Id has no parameter, so it is never sent on insert or update. Ide is the only
        /// UniqueIdentifier parameter and carries the key value that PK compares against.
        /// </summary>
        public override SqlParameter[] getParameters(Cidades obj)
        {
            var parameters = new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Cidade),SqlDbType.VarChar, obj.Cidade),
                SqlDbParameter.create(SqlFilter.get(() => UF),SqlDbType.VarChar, obj.UF),
                SqlDbParameter.create(SqlFilter.get(() => Cod_UF),SqlDbType.Int, obj.Cod_UF),
                SqlDbParameter.create(SqlFilter.get(() => Cod_Cidade),SqlDbType.Int, obj.Cod_Cidade),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao),SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => Ide),SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Status),SqlDbType.Int, obj.Status)
            };

            return parameters;
        }

        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField<int>(() => @Cidade)},
                    {SqlField.onlyField<int>(() => @UF)},
                    {SqlField.onlyField<int>(() => @Cod_UF)},
                    {SqlField.onlyField<int>(() => @Cod_Cidade)},
                    {SqlField.onlyField<int>(() => @Data_Alteracao)},
                    {SqlField.onlyField<int>(() => @Ide)},
                    {SqlField.onlyField<int>(() => @Status)}
                    ";
        }

        /// <summary>
        /// Same seven members in the same order as allInsert. Id is absent from both lists.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get(() => Cidade)},
                    {SqlFilter.get(() => UF)},
                    {SqlFilter.get(() => Cod_UF)},
                    {SqlFilter.get(() => Cod_Cidade)},
                    {SqlFilter.get(() => Data_Alteracao)},
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Status)}
                    ";
        }

        /// <summary>
        /// Six assignments where insert has seven. Ide is left out here because it identifies the
        /// row through PK rather than being changed.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField<int>(() => Cidade)},
                    {SqlFilter.equalOnlyField<int>(() => UF)},
                    {SqlFilter.equalOnlyField<int>(() => Cod_UF)},
                    {SqlFilter.equalOnlyField<int>(() => Cod_Cidade)},
                    {SqlFilter.equalOnlyField<int>(() => Data_Alteracao)},
                    {SqlFilter.equalOnlyField<int>(() => Status)}
                    ";
        }

        /// <summary>
        /// Id is read here even though nothing writes it, because buildIndex and allFields both
        /// include it. If buildIndex has not run, every ordinal is 0.
        /// </summary>
        public override Cidades fill(SqlDataReader dr)
        {
            var obj = new Cidades();
            obj.Cidade = dr.toString(Cidade);
            obj.UF = dr.toString(UF);
            obj.Id = dr.toInt(Id);
            obj.Cod_UF = dr.toInt(Cod_UF);
            obj.Cod_Cidade = dr.toInt(Cod_Cidade);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Ide = dr.toGuid(Ide);
            obj.Status = dr.toInt(Status);

            return obj;
        }

        /// <summary>
        /// Cidades has no related record, so the joined row maps exactly like a plain one.
        /// </summary>
        public override Cidades fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            return obj;
        }

        /// <summary>
        /// Ordinals are resolved with the same alias that allFields would qualify the columns with,
        /// so a caller should pass one alias to both.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Cidade = SqlFunction.getIndex<int>(() => @Cidade, dr, alias);
            UF = SqlFunction.getIndex<int>(() => @UF, dr, alias);
            Id = SqlFunction.getIndex<int>(() => @Id, dr, alias);
            Cod_UF = SqlFunction.getIndex<int>(() => @Cod_UF, dr, alias);
            Cod_Cidade = SqlFunction.getIndex<int>(() => @Cod_Cidade, dr, alias);
            Data_Alteracao = SqlFunction.getIndex<int>(() => @Data_Alteracao, dr, alias);
            Ide = SqlFunction.getIndex<int>(() => @Ide, dr, alias);
            Status = SqlFunction.getIndex<int>(() => @Status, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Eight columns, Id included, one more than the insert lists. This is the full set that
        /// buildIndex looks up.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get(() => @Cidade, alias)},
                {SqlField.get(() => @UF, alias)},
                {SqlField.get(() => @Id, alias)},
                {SqlField.get(() => @Cod_UF, alias)},
                {SqlField.get(() => @Cod_Cidade, alias)},
                {SqlField.get(() => @Data_Alteracao, alias)},
                {SqlField.get(() => @Ide, alias)},
                {SqlField.get(() => @Status, alias)}
                ";
        }
    }
}
