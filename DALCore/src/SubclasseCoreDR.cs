/*
 * Maps rows of the Subclasses table to Subclasse entities and back. Each int field serves two
 * roles: it holds a column ordinal in the current reader, and the lambdas pass it in to name the
 * SQL column or parameter. Call buildIndex or buildIndexJoin on a reader first, then call fill or
 * fillJoin once per row; the join path also reads the photo columns through the nested
 * Subclasse_FotoCoreDR.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class SubclasseCoreDR : DataRecord<Subclasse>
    {
        #region Fields
        /// <summary>
        /// Ordinals stay zero until buildIndex runs, so calling fill first would read column 0 into
        /// every property.
        /// </summary>
        public int Codigo;
        public int Nome;
        public int DataAlteracao;
        public int Status;
        public int IdNuvemShop;
        public Classificacao_MercadologicaCoreDR Classificacao_MercadologicaCoreDR;
        /// <summary>
        /// Created here, so fillJoin and buildIndexJoin need no setup; it keeps its own ordinals,
        /// separate from this instance's.
        /// </summary>
        public Subclasse_FotoCoreDR Subclasse_FotoDR = new Subclasse_FotoCoreDR();
        #endregion
        public override string TABLE_NAME { get; } = "Subclasses";
        /// <summary>
        /// nameof yields the class name, so the text is "Subclasses AS SubclasseCoreDR".
        /// </summary>
        public override string TABLE_ALIAS { get; } = $"Subclasses AS {nameof(SubclasseCoreDR)}";
        public override string PK => SqlFilter.equalOnlyField(() => Codigo);
        /// <summary>
        /// The SQL types match the readers in fill: Nome is VarChar for toString, and DataAlteracao
        /// is DateTime for toDateTime.
        /// </summary>
        public override SqlParameter[] getParameters(Subclasse obj) => new SqlParameter[]
        {
            SqlDbParameter.create(SqlFilter.get(() => Codigo), System.Data.SqlDbType.Int, obj.Codigo),
            SqlDbParameter.create(SqlFilter.get(() => Nome), System.Data.SqlDbType.VarChar, obj.Nome),
            SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), System.Data.SqlDbType.DateTime, obj.DataAlteracao),
            SqlDbParameter.create(SqlFilter.get(() => Status), System.Data.SqlDbType.Int, obj.Status),
            SqlDbParameter.create(SqlFilter.get(() => IdNuvemShop), System.Data.SqlDbType.Int, obj.IdNuvemShop)
        };
        public override string allInsert() => $@"
                    {SqlField.onlyField(() => Codigo)},
                    {SqlField.onlyField(() => Nome)},
                    {SqlField.onlyField(() => DataAlteracao)},
                    {SqlField.onlyField(() => Status)},
                    {SqlField.onlyField(() => IdNuvemShop)}
                    ";
        public override string allInsertValues() => $@"

                    {SqlFilter.get(() => Codigo)},
                    {SqlFilter.get(() => Nome)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => Status)},
                    {SqlFilter.get(() => IdNuvemShop)}
                    ";
        /// <summary>
        /// The key Codigo is among the assignments, so it is written along with the other columns.
        /// </summary>
        public override string allUpdateValues() => $@"

                    {SqlFilter.equalOnlyField(() => Codigo)},
                    {SqlFilter.equalOnlyField(() => Nome)},
                    {SqlFilter.equalOnlyField(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField(() => Status)},
                    {SqlFilter.equalOnlyField(() => IdNuvemShop)}
                    ";
        public override Subclasse fill(SqlDataReader dr) => new Subclasse
        {
            Codigo = dr.toInt(Codigo),
            Nome = dr.toString(Nome),
            DataAlteracao = dr.toDateTime(DataAlteracao),
            Status = dr.toInt(Status),
            IdNuvemShop = dr.toInt(IdNuvemShop)
        };
        /// <summary>
        /// The subclass and its photo come from the same row, so the query must select both tables'
        /// columns, and buildIndexJoin must have run on this reader.
        /// </summary>
        public override Subclasse fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            obj.Subclasse_Foto = Subclasse_FotoDR.fill(dr);
            return obj;
        }
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            IdNuvemShop = SqlFunction.getIndex(() => IdNuvemShop, dr, alias);
        }
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            // No alias is passed, so the photo columns are looked up as getIndex resolves them
            // with a null alias, whatever alias the subclass columns use.
            Subclasse_FotoDR.buildIndex(dr);
        }
        public override string allFields(string alias = null) => $@"
                {SqlField.get(() => Codigo, alias)},
                {SqlField.get(() => Nome, alias)},
                {SqlField.get(() => DataAlteracao, alias)},
                {SqlField.get(() => Status, alias)},
                {SqlField.get(() => IdNuvemShop, alias)}
                ";
    }
}
