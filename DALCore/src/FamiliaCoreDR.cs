/*
 * Maps the Familias table to and from Familia entities in the same pattern as the other data
 * records. Public int fields name the five columns for the SQL string builders and, after
 * buildIndex, hold the reader lookup values that fill reads through. The join variants add a
 * Familia_Foto record that reads its columns from the same reader row, so buildIndexJoin must
 * precede fillJoin.
 */
namespace DALCore.DataRecords
{
    using System.Data.SqlClient;
    using Databases;
    using Databases.SqlRecords;
    using Entity;
    using System.Linq.Expressions;

    using static Util.Extensions.SqlDataReaderExtension;

    /// <summary>
    /// Lookup values are stored on the instance, so an instance is tied to the reader layout it
    /// last indexed.
    /// </summary>
    public class FamiliaCoreDR : DataRecord<Familia>
    {
        public override string TABLE_NAME { get; } = "Familias";
        public override string TABLE_ALIAS { get; } = "Familias AS FamiliaCoreDR";

        /// <summary>
        /// Rows are keyed by an equality filter on Codigo.
        /// </summary>
        public override string PK =>
            SqlFilter.equalOnlyField<int>(() => Codigo);

        #region SQLPARAMETER
        /// <summary>
        /// Returns five parameters, named by the same SqlFilter.get calls as the placeholders in
        /// allInsertValues and allUpdateValues. Nome goes as VarChar, DataAlteracao as DateTime,
        /// and the other three as Int.
        /// </summary>
        public override SqlParameter[] getParameters(Familia obj)
        {
            var values = new[] {        
                SqlDbParameter.create(SqlFilter.get<int>(() => Codigo),        System.Data.SqlDbType.Int, obj.Codigo)
                , SqlDbParameter.create(SqlFilter.get<int>(() => Nome),         System.Data.SqlDbType.VarChar, obj.Nome)
                , SqlDbParameter.create(SqlFilter.get<int>(() => DataAlteracao), System.Data.SqlDbType.DateTime, obj.DataAlteracao)
                , SqlDbParameter.create(SqlFilter.get<int>(() => Status),       System.Data.SqlDbType.Int, obj.Status)
                , SqlDbParameter.create(SqlFilter.get<int>(() => IdNuvemShop),  System.Data.SqlDbType.Int, obj.IdNuvemShop)
            };
            
            return values;
        }
        #endregion
        
        #region SQLSTRING
        /// <summary>
        /// The int type only reflects the stored lookup values. Nome and DataAlteracao are read as
        /// string and DateTime in fill.
        /// </summary>
        public int Codigo;
        public int Nome;
        public int DataAlteracao;
        public int Status;
        public int IdNuvemShop;
        public Classificacao_MercadologicaCoreDR Classificacao_MercadologicaCoreDR;
        
        /// <summary>
        /// Insert column list. Its order must match allInsertValues position by position; the
        /// leading blank line inside the string carries no meaning.
        /// </summary>
        public override string allInsert()
        {
            return $@"

                    {SqlField.onlyField<int>(()         => Codigo)},
                    {SqlField.onlyField<int>(()        => Nome)},
                    {SqlField.onlyField<int>(()        => DataAlteracao)},
                    {SqlField.onlyField<int>(()        => Status)},
                    {SqlField.onlyField<int>(()        => IdNuvemShop)}
                    ";
        }

        public override string allInsertValues()
        {
            return $@"

                    {SqlFilter.get<int>(()         => Codigo)},
                    {SqlFilter.get<int>(()        => Nome)},
                    {SqlFilter.get<int>(()        => DataAlteracao)},
                    {SqlFilter.get<int>(()        => Status)},
                    {SqlFilter.get<int>(()        => IdNuvemShop)}
                    ";
        }

        public override string allUpdateValues()
        {
            return $@"

                    {SqlFilter.equalOnlyField<int>(()         => Codigo)},
                    {SqlFilter.equalOnlyField<int>(()        => Nome)},
                    {SqlFilter.equalOnlyField<int>(()        => DataAlteracao)},
                    {SqlFilter.equalOnlyField<int>(()        => Status)},
                    {SqlFilter.equalOnlyField<int>(()        => IdNuvemShop)}
                    ";
        }
        #endregion

        #region FILL
        /// <summary>
        /// Builds a new Familia from the current row using the values buildIndex stored, so the
        /// five fields must already be indexed for this reader.
        /// </summary>
        public override Familia fill(SqlDataReader dr)
        {
            var obj = new Familia();
            
            obj.Codigo         = dr.toInt(Codigo);
            obj.Nome           = dr.toString(Nome);
            obj.DataAlteracao  = dr.toDateTime(DataAlteracao);
            obj.Status         = dr.toInt(Status);
            obj.IdNuvemShop    = dr.toInt(IdNuvemShop);
            
            return obj;
        }
        
        /// <summary>
        /// Fills the family columns, then sets Familia_Foto from the photo record reading the same
        /// row. The photo record must have been indexed by buildIndexJoin.
        /// </summary>
        public override Familia fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            obj.Familia_Foto = Familia_FotoDR.fill(dr);
            
            return obj;
        }
        #endregion
        
        #region BUILD INDEX
        /// <summary>
        /// Stores, for each of the five columns, the value getIndex finds in the reader under the
        /// optional alias.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Codigo         = SqlFunction.getIndex<int>(() => Codigo, dr, alias);
            Nome           = SqlFunction.getIndex<int>(() => Nome, dr, alias);
            DataAlteracao  = SqlFunction.getIndex<int>(() => DataAlteracao, dr, alias);
            Status         = SqlFunction.getIndex<int>(() => Status, dr, alias);
            IdNuvemShop    = SqlFunction.getIndex<int>(() => IdNuvemShop, dr, alias);
        }
        
        /// <summary>
        /// The photo record is indexed without the alias passed here.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);Familia_FotoDR.buildIndex(dr); 
        }
        #endregion
        
        #region ALLFIELDS
        /// <summary>
        /// Select list of the five columns qualified by the optional alias, in the same order as
        /// the insert list.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get<int>(()        => Codigo, alias)},
                {SqlField.get<int>(()       => Nome, alias)},
                {SqlField.get<int>(()       => DataAlteracao, alias)},
                {SqlField.get<int>(()       => Status, alias)},
                {SqlField.get<int>(()       => IdNuvemShop, alias)}
                ";
        }
        #endregion

        #region DataRecordJoin
        /// <summary>
        /// Child record created with each FamiliaCoreDR and used only by fillJoin and
        /// buildIndexJoin.
        /// </summary>
        public Familia_FotoCoreDR Familia_FotoDR = new Familia_FotoCoreDR();
        #endregion
    }
}
