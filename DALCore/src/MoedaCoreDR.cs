/*
 * Maps the Moeda table to Moeda objects for the same DataRecord base. Writes combine getParameters
 * with the positional lists from allInsert, allInsertValues and allUpdateValues. Reads first run
 * buildIndex, which stores column ordinals for one SqlDataReader in the int fields, and then call
 * fill for each row.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class MoedaCoreDR : DataRecord<Moeda>
    {
        #region Fields 
        /// <summary>
        /// These ints hold reader column ordinals set by buildIndex, not data. They stay 0 until it
        /// runs, which would make fill read every column from ordinal 0.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is read in buildIndex, fill and allFields but has no parameter or insert/update
        /// entry, so it is never written from here.
        /// </summary>
        public int Id;
        public int Codigo;
        public int Nome;
        public int Currency__Code;
        public int DataAlteracao;
        public int Status;
        public override string TABLE_NAME { get; } = "Moeda";
        public override string TABLE_ALIAS { get; } = "Moeda AS MoedaCoreDR";
        #endregion Fields 

        #region Constructors 
        public MoedaCoreDR()
        {
        }
        #endregion Constructors 

        #region Properties 
        /// <summary>
        /// Rows are matched on Ide only.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        #endregion Properties 

        #region Methods 
        /// <summary>
        /// Builds six parameters, one per written column. Codigo, Nome and Currency__Code are sent
        /// as VarChar, matching the toString reads in fill. Parameter names come from
        /// SqlFilter.get, which also builds the placeholders in allInsertValues, so the two stay
        /// paired.
        /// </summary>
        public override SqlParameter[] getParameters(Moeda obj)
        {
            SqlParameter[] p = {
                 SqlDbParameter.create(SqlFilter.get(() => Ide),  System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                 SqlDbParameter.create(SqlFilter.get(() => Codigo),  System.Data.SqlDbType.VarChar, obj.Codigo),
                 SqlDbParameter.create(SqlFilter.get(() => Nome),  System.Data.SqlDbType.VarChar, obj.Nome),
                 SqlDbParameter.create(SqlFilter.get(() => Currency__Code),  System.Data.SqlDbType.VarChar, obj.Currency__Code),
                 SqlDbParameter.create(SqlFilter.get(() => DataAlteracao),  System.Data.SqlDbType.DateTime, obj.DataAlteracao),
                 SqlDbParameter.create(SqlFilter.get(() => Status),  System.Data.SqlDbType.Int, obj.Status)
            };
            return p;
        }

        /// <summary>
        /// Columns and values for an INSERT pair up by position, so this list and allInsertValues
        /// must keep the same count and order.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Codigo)},
                    {SqlField.onlyField(() => Nome)},
                    {SqlField.onlyField(() => Currency__Code)},
                    {SqlField.onlyField(() => DataAlteracao)},
                    {SqlField.onlyField(() => Status)}
                    ";
        }
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Codigo)},
                    {SqlFilter.get(() => Nome)},
                    {SqlFilter.get(() => Currency__Code)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => Status)}
                    ";
        }
        /// <summary>
        /// Produces one assignment per written column, including Ide itself, with row selection
        /// left to PK.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Codigo)},
                    {SqlFilter.equalOnlyField(() => Nome)},
                    {SqlFilter.equalOnlyField(() => Currency__Code)},
                    {SqlFilter.equalOnlyField(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField(() => Status)}
                    ";
        }

        /// <summary>
        /// Uses the ordinals from the last buildIndex call, so that call must have been made on
        /// this same reader. toGuid reads Ide, toInt reads Id and Status, toDateTime reads
        /// DataAlteracao and toString reads the text columns.
        /// </summary>
        public override Moeda fill(SqlDataReader dr)
        {
            Moeda obj = new Moeda();
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Codigo = dr.toString(Codigo);
            obj.Nome = dr.toString(Nome);
            obj.Currency__Code = dr.toString(Currency__Code);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            return obj;
        }
        public override Moeda fillJoin(SqlDataReader dr)
        {
            Moeda obj = fill(dr);
            return obj;
        }
        /// <summary>
        /// Resolves all seven ordinals, including Id. Use the same alias given to allFields so each
        /// lookup matches a selected column name.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Currency__Code = SqlFunction.getIndex(() => Currency__Code, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Select list of the seven columns in the same set as buildIndex. An alias given here must
        /// also be given to buildIndex.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Id, alias)},
                {SqlField.get(() => Codigo, alias)},
                {SqlField.get(() => Nome, alias)},
                {SqlField.get(() => Currency__Code, alias)},
                {SqlField.get(() => DataAlteracao, alias)},
                {SqlField.get(() => Status, alias)}
                ";
        }
        #endregion Methods 
    }
}
