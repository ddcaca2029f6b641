/*
 * Maps the Classe_Foto table, which holds a binary Foto for each CodigoClasse, to Classe_Foto
 * entities. It uses the same pattern as the other records: int fields act as column handles,
 * buildIndex stores their ordinals and fill reads them. CodigoClasse alone forms the key filter,
 * and the insert, update and parameter lists share one column order.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Data;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class Classe_FotoCoreDR : DataRecord<Classe_Foto>
    {
        // Tabela
        public override string TABLE_NAME { get; } = "Classe_Foto";
        public override string TABLE_ALIAS { get; } = "Classe_Foto AS " + nameof(Classe_FotoCoreDR);

        // Filtro
        public override string PK => SqlFilter.equalOnlyField<int>(() => CodigoClasse);

        // Parametros
        public override SqlParameter[] getParameters(Classe_Foto obj)
        {
            // Foto is sent as VarBinary, which matches fill reading it back with toByteArray.
            return new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => CodigoClasse), SqlDbType.Int, obj.CodigoClasse),
                SqlDbParameter.create(SqlFilter.get<int>(() => Foto), SqlDbType.VarBinary, obj.Foto)
            };
        }


        // Campos
		public int CodigoClasse;
		public int Foto;
		
		// Insert
		public override string allInsert()
        {
            // These columns pair by position with allInsertValues. The blank leading line only
            // adds whitespace to the SQL.
            return $@"

                    {SqlField.onlyField<int>(() => CodigoClasse)},
                    {SqlField.onlyField<int>(() => Foto)}
                    ";
        }

		public override string allInsertValues()
        {
            return $@"

                    {SqlFilter.get<int>(() => CodigoClasse)},
                    {SqlFilter.get<int>(() => Foto)}
                    ";
        }
		
		// Update
        public override string allUpdateValues()
        {
            // CodigoClasse is among the assigned columns and is also the key filter.
            return $@"

                    {SqlFilter.equalOnlyField<int>(() => CodigoClasse)},
                    {SqlFilter.equalOnlyField<int>(() => Foto)}
                    ";
        }

		
        // Select
        public override Classe_Foto fill(SqlDataReader dr)
        {
            var obj = new Classe_Foto();
            obj.CodigoClasse = dr.toInt(CodigoClasse);
            // Reads the column at the ordinal that buildIndex stored in Foto, so buildIndex must
            // run on this reader first.
            obj.Foto = dr.toByteArray(Foto);
            return obj;
        }

        public override Classe_Foto fillJoin(SqlDataReader dr)
        {
            Classe_Foto obj = this.fill(dr);
            return obj;
        }

        // Index
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            this.CodigoClasse = SqlFunction.getIndex<int>(() => CodigoClasse, dr, alias);
            this.Foto = SqlFunction.getIndex<int>(() => Foto, dr, alias);
        }

        /// <summary>
        /// Delegating here lets join queries resolve the same two ordinals as plain selects.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
        }

        // allFields
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get<int>(() => CodigoClasse, alias)},
                {SqlField.get<int>(() => Foto, alias)}
                ";
        }
    }
}
