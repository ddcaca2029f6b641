/*
 * Supplies the ClasseCoreDR pieces that shape SQL for Classe rows and map reader rows back to
 * Classe objects. Inserts write six columns including Codigo, while updates set five and leave
 * Codigo to the key condition. Reads run allFields, then buildIndex or buildIndexJoin to record
 * the ordinals, then fill or fillJoin for each row. The join path adds the class photo through
 * FotoDR, read from the same row.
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
    public partial class ClasseCoreDR
    {
        /// <summary>
        /// One parameter set serves both statements: allInsertValues uses all six names, and an
        /// update uses five in SET while Codigo still has a parameter for the key.
        /// </summary>
        public override SqlParameter[] getParameters(Classe obj)
        {
            var parameters = new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Codigo),SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Nome),SqlDbType.VarChar, obj.Nome),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao),SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status),SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get(() => IdMercos),SqlDbType.Int, obj.IdMercos),
                SqlDbParameter.create(SqlFilter.get(() => IdNuvemShop),SqlDbType.Int, obj.IdNuvemShop)
            };

            return parameters;
        }

        public override string allInsert()
        {
            // The columns here must line up with the values in allInsertValues.
            return $@"
                    {SqlField.onlyField<int>(() => @Codigo)},
                    {SqlField.onlyField<int>(() => @Nome)},
                    {SqlField.onlyField<int>(() => @DataAlteracao)},
                    {SqlField.onlyField<int>(() => @Status)},
                    {SqlField.onlyField<int>(() => @IdMercos)},
                    {SqlField.onlyField<int>(() => @IdNuvemShop)}
                    ";
        }

        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get(() => Codigo)},
                    {SqlFilter.get(() => Nome)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => Status)},
                    {SqlFilter.get(() => IdMercos)},
                    {SqlFilter.get(() => IdNuvemShop)}
                    ";
        }

        public override string allUpdateValues()
        {
            // Codigo is the key used by PK and is kept out of the SET list, so an update never
            // changes the class code.
            return $@"
                    {SqlFilter.equalOnlyField<int>(() => Nome)},
                    {SqlFilter.equalOnlyField<int>(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField<int>(() => Status)},
                    {SqlFilter.equalOnlyField<int>(() => IdMercos)},
                    {SqlFilter.equalOnlyField<int>(() => IdNuvemShop)}
                    ";
        }

        /// <summary>
        /// Fills the six scalar properties only and leaves Classe_Foto unset, so callers that need
        /// the photo must use fillJoin after buildIndexJoin.
        /// </summary>
        public override Classe fill(SqlDataReader dr)
        {
            var obj = new Classe();
            obj.Codigo = dr.toInt(Codigo);
            obj.Nome = dr.toString(Nome);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            obj.IdMercos = dr.toInt(IdMercos);
            obj.IdNuvemShop = dr.toInt(IdNuvemShop);

            return obj;
        }

        public override Classe fillJoin(SqlDataReader dr)
        {
            // fill is reused first, so joined rows get exactly the same scalar values as plain
            // ones.
            var obj = fill(dr);
            // The photo columns come from the same joined row and are read by FotoDR, which needs
            // buildIndexJoin to have run first.
            obj.Classe_Foto = FotoDR.fill(dr);
            return obj;
        }

        /// <summary>
        /// This indexes only Classe's six columns and leaves FotoDR's ordinals untouched, so
        /// fillJoin must not follow a plain buildIndex.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // The @ prefix is C# verbatim-identifier syntax, so @Codigo names the same field as
            // Codigo and the column looked up is the plain name.
            Codigo = SqlFunction.getIndex<int>(() => @Codigo, dr, alias);
            Nome = SqlFunction.getIndex<int>(() => @Nome, dr, alias);
            DataAlteracao = SqlFunction.getIndex<int>(() => @DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex<int>(() => @Status, dr, alias);
            IdMercos = SqlFunction.getIndex<int>(() => @IdMercos, dr, alias);
            IdNuvemShop = SqlFunction.getIndex<int>(() => @IdNuvemShop, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            // The photo table is indexed without the alias, so its columns must be findable under
            // their unaliased names.
            FotoDR.buildIndex(dr);
        }

        /// <summary>
        /// These are the six columns that fill reads, each passed through SqlField.get with the
        /// optional alias. The photo columns are not added, so a joined query has to select those
        /// separately.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                    {SqlField.get(() => @Codigo, alias)},
                    {SqlField.get(() => @Nome, alias)},
                    {SqlField.get(() => @DataAlteracao, alias)},
                    {SqlField.get(() => @Status, alias)},
                    {SqlField.get(() => @IdMercos, alias)},
                    {SqlField.get(() => @IdNuvemShop, alias)}
                    ";
        }
    }
}
