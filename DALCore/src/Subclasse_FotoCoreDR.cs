/*
 * Maps the Subclasse_Foto table, a subclass code plus a binary photo, to Subclasse_Foto entities.
 * buildIndex sets the two column ordinals and fill reads them, and SubclasseCoreDR holds an
 * instance of this class for its joined reads.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class Subclasse_FotoCoreDR : DataRecord<Subclasse_Foto>
    {
        #region Fields
        /// <summary>
        /// These are column ordinals, zero until buildIndex runs; CodigoSubclasse also forms the
        /// key condition in PK.
        /// </summary>
        public int CodigoSubclasse;
        public int Foto;
        #endregion
        public override string TABLE_NAME { get; } = "Subclasse_Foto";
        public override string TABLE_ALIAS { get; } = $"Subclasse_Foto AS {nameof(Subclasse_FotoCoreDR)}";
        public override string PK => SqlFilter.equalOnlyField(() => CodigoSubclasse);
        /// <summary>
        /// Foto is sent as VarBinary, to match toByteArray in fill.
        /// </summary>
        public override SqlParameter[] getParameters(Subclasse_Foto obj) => new SqlParameter[]
        {
            SqlDbParameter.create(SqlFilter.get(() => CodigoSubclasse), System.Data.SqlDbType.Int, obj.CodigoSubclasse),
            SqlDbParameter.create(SqlFilter.get(() => Foto), System.Data.SqlDbType.VarBinary, obj.Foto)
        };
        public override string allInsert() => $@"

                    {SqlField.onlyField(() => CodigoSubclasse)},
                    {SqlField.onlyField(() => Foto)}
                    ";
        public override string allInsertValues() => $@"

                    {SqlFilter.get(() => CodigoSubclasse)},
                    {SqlFilter.get(() => Foto)}
                    ";
        public override string allUpdateValues() => $@"

                    {SqlFilter.equalOnlyField(() => CodigoSubclasse)},
                    {SqlFilter.equalOnlyField(() => Foto)}
                    ";
        public override Subclasse_Foto fill(SqlDataReader dr) => new Subclasse_Foto
        {
            CodigoSubclasse = dr.toInt(CodigoSubclasse),
            Foto = dr.toByteArray(Foto)
        };
        /// <summary>
        /// There are no related records, so the joined read is the same as fill.
        /// </summary>
        public override Subclasse_Foto fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            return obj;
        }
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            CodigoSubclasse = SqlFunction.getIndex(() => CodigoSubclasse, dr, alias);
            Foto = SqlFunction.getIndex(() => Foto, dr, alias);
        }
        /// <summary>
        /// Nothing is nested here, so this sets the same two ordinals as buildIndex and forwards
        /// the alias.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }
        public override string allFields(string alias = null) => $@"
                {SqlField.get(() => CodigoSubclasse, alias)},
                {SqlField.get(() => Foto, alias)}
                ";
    }
}
