/*
 * Maps the ClasseImposto table to ClasseImposto entities for the DataRecord base. Each int field
 * does two jobs. The lambdas passed to the SqlField, SqlFilter and SqlFunction helpers point at a
 * field to name its column, and buildIndex stores that column's ordinal in the same field. The
 * insert column list, insert placeholders, update list and parameter array all use one column
 * order. fill reads the ordinals that buildIndex left for the current reader, so buildIndex has to
 * run first.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Data;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class ClasseImpostoCoreDR : DataRecord<ClasseImposto>
    {
        // Tabela
        public override string TABLE_NAME { get; } = "ClasseImposto";
        /// <summary>
        /// With nameof, this reads "ClasseImposto AS ClasseImpostoCoreDR", so the alias is the
        /// class name.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "ClasseImposto AS " + nameof(ClasseImpostoCoreDR);

        // Filtro
        public override string PK => SqlFilter.equalOnlyField<int>(() => Ide);

        // Parametros
        public override SqlParameter[] getParameters(ClasseImposto obj)
        {
            // Parameter names come from the same SqlFilter.get calls that allInsertValues uses,
            // which is what ties each value to its placeholder.
            return new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => Codigo), SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get<int>(() => Nome), SqlDbType.VarChar, obj.Nome),
                SqlDbParameter.create(SqlFilter.get<int>(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get<int>(() => Status), SqlDbType.Int, obj.Status)
            };
        }


        // Campos
		public int Ide;
		/// <summary>
		/// Id is read in fill, buildIndex and allFields, but it is not part of the insert, update
		/// or parameter lists.
		/// </summary>
		public int Id;
		public int Codigo;
		public int Nome;
		public int DataAlteracao;
		public int Status;
		
		// Insert
		public override string allInsert()
        {
            // These columns pair by position with the placeholders from allInsertValues, so both
            // lists must keep the same order.
            return $@"
                    {SqlField.onlyField<int>(() => Ide)},
                    {SqlField.onlyField<int>(() => Codigo)},
                    {SqlField.onlyField<int>(() => Nome)},
                    {SqlField.onlyField<int>(() => DataAlteracao)},
                    {SqlField.onlyField<int>(() => Status)}
                    ";
        }

		public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get<int>(() => Ide)},
                    {SqlFilter.get<int>(() => Codigo)},
                    {SqlFilter.get<int>(() => Nome)},
                    {SqlFilter.get<int>(() => DataAlteracao)},
                    {SqlFilter.get<int>(() => Status)}
                    ";
        }
		
		// Update
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField<int>(() => Ide)},
                    {SqlFilter.equalOnlyField<int>(() => Codigo)},
                    {SqlFilter.equalOnlyField<int>(() => Nome)},
                    {SqlFilter.equalOnlyField<int>(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField<int>(() => Status)}
                    ";
        }

		
        // Select
        public override ClasseImposto fill(SqlDataReader dr)
        {
            // Each read uses the ordinal that buildIndex stored in the matching field. The fields
            // start at 0, so buildIndex must run on this reader before fill.
            var obj = new ClasseImposto();
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Codigo = dr.toInt(Codigo);
            obj.Codigo = dr.toInt(Codigo);
            obj.Nome = dr.toString(Nome);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            return obj;
        }

        /// <summary>
        /// This record adds no join columns, so the joined result is just the fill result.
        /// </summary>
        public override ClasseImposto fillJoin(SqlDataReader dr)
        {
            ClasseImposto obj = this.fill(dr);
            return obj;
        }

        // Index
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Each ordinal is looked up by the field's column and the optional alias. It is
            // overwritten on every call, so each new reader needs its own call.
            this.Ide = SqlFunction.getIndex<int>(() => Ide, dr, alias);
            this.Id = SqlFunction.getIndex<int>(() => Id, dr, alias);
            this.Codigo = SqlFunction.getIndex<int>(() => Codigo, dr, alias);
            this.Nome = SqlFunction.getIndex<int>(() => Nome, dr, alias);
            this.DataAlteracao = SqlFunction.getIndex<int>(() => DataAlteracao, dr, alias);
            this.Status = SqlFunction.getIndex<int>(() => Status, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
        }

        // allFields
        public override string allFields(string alias = null)
        {
            // Unlike allInsert, this list includes Id, and every column is qualified with the
            // optional alias.
            return $@"
                {SqlField.get<int>(() => Ide, alias)},
                {SqlField.get<int>(() => Id, alias)},
                {SqlField.get<int>(() => Codigo, alias)},
                {SqlField.get<int>(() => Nome, alias)},
                {SqlField.get<int>(() => DataAlteracao, alias)},
                {SqlField.get<int>(() => Status, alias)}
                ";
        }
    }
}
