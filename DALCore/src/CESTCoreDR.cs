/*
 * Maps the CEST table to CEST entities for SQL Server access. The int fields do not hold row data.
 * buildIndex fills them with column ordinals taken from a SqlDataReader, and fill then reads each
 * entity property at those ordinals. The insert, placeholder, update and field-list methods each
 * return a comma-separated fragment naming the same seven columns in one order. getParameters
 * supplies the matching typed parameters, so a caller joins a column list, its placeholders and
 * the parameter array into one command.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace DALCore.DataRecords
{

    /// <summary>
    /// Each int field does two jobs: it is passed by lambda to the SQL helpers, and it stores that
    /// column's ordinal. A new column must be added to every method below, in the same position.
    /// </summary>
    public class CESTCoreDR : DataRecord<CEST>
    {

        // Variaveis index

        public int Ide;

        // Fields

        public int Codigo;

        public int NCM;

        public int Nome;

        public int Inativo;

        public int Data_Alteracao;

        public int Status;


        // Properties

        public override string PK => SqlFilter.equalOnlyField<int>(() => Ide);
        public override string TABLE_NAME { get; } = "CEST";

        public override string TABLE_ALIAS { get; } =
            "CEST AS CESTCoreDR";


        // Methods

        public override SqlParameter[] getParameters(CEST obj)
        {
            // The SqlDbType follows the entity value, not the int field: Ide is sent as
            // UniqueIdentifier and Inativo as Bit. Parameter names come from the same
            // SqlFilter.get calls that allInsertValues uses, which keeps placeholders and
            // parameters matched.
            SqlParameter[] parameters =
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => Ide), SqlDbType.UniqueIdentifier,obj.Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => Codigo), SqlDbType.VarChar,obj.Codigo),
                SqlDbParameter.create(SqlFilter.get<int>(() => NCM), SqlDbType.VarChar,obj.NCM),
                SqlDbParameter.create(SqlFilter.get<int>(() => Nome), SqlDbType.VarChar,obj.Nome),
                SqlDbParameter.create(SqlFilter.get<int>(() => Inativo), SqlDbType.Bit,obj.Inativo),
                SqlDbParameter.create(SqlFilter.get<int>(() => Data_Alteracao), SqlDbType.DateTime,obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get<int>(() => Status), SqlDbType.Int,obj.Status)
            };
            return parameters;
        }

        public override string allInsert()
        {
            return
                $@"
                    {SqlField.onlyField<int>(() => Ide)},
                    {SqlField.onlyField<int>(() => Codigo)},
                    {SqlField.onlyField<int>(() => NCM)},
                    {SqlField.onlyField<int>(() => Nome)},
                    {SqlField.onlyField<int>(() => Inativo)},
                    {SqlField.onlyField<int>(() => Data_Alteracao)},
                    {SqlField.onlyField<int>(() => Status)}
                    ";
        }
        public override string allInsertValues()
        {
            return
                $@"
                    {SqlFilter.get<int>(() => Ide)},
                    {SqlFilter.get<int>(() => Codigo)},
                    {SqlFilter.get<int>(() => NCM)},
                    {SqlFilter.get<int>(() => Nome)},
                    {SqlFilter.get<int>(() => Inativo)},
                    {SqlFilter.get<int>(() => Data_Alteracao)},
                    {SqlFilter.get<int>(() => Status)}
                    ";
        }
        /// <summary>
        /// Lists every column, Ide included, as an equality assignment; the row to update is chosen
        /// separately through PK.
        /// </summary>
        public override string allUpdateValues()
        {
            return
                $@"
                    {SqlFilter.equalOnlyField<int>(() => Ide)},
                    {SqlFilter.equalOnlyField<int>(() => Codigo)},
                    {SqlFilter.equalOnlyField<int>(() => NCM)},
                    {SqlFilter.equalOnlyField<int>(() => Nome)},
                    {SqlFilter.equalOnlyField<int>(() => Inativo)},
                    {SqlFilter.equalOnlyField<int>(() => Data_Alteracao)},
                    {SqlFilter.equalOnlyField<int>(() => Status)}
                    ";
        }


        /// <summary>
        /// buildIndex must first run on a reader with the same column layout. The ordinal fields
        /// start at 0, so without it every property would be read from column 0.
        /// </summary>
        public override CEST fill(SqlDataReader dr)
        {
            CEST obj = new CEST();
            obj.Ide = dr.toGuid(Ide);
            obj.Codigo = dr.toString(Codigo);
            obj.NCM = dr.toString(NCM);
            obj.Nome = dr.toString(Nome);
            obj.Inativo = dr.toBool(Inativo);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Status = dr.toInt(Status);
            return obj;
        }
        /// <summary>
        /// No related tables are read, so the join path returns exactly what fill returns.
        /// </summary>
        public override CEST fillJoin(SqlDataReader dr)
        {
            CEST obj = fill(dr);
            return obj;
        }


        /// <summary>
        /// Stores each column's ordinal on this instance, forwarding the optional alias unchanged
        /// to getIndex for every column.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex<int>(() => Ide, dr, alias);
            Codigo = SqlFunction.getIndex<int>(() => Codigo, dr, alias);
            NCM = SqlFunction.getIndex<int>(() => NCM, dr, alias);
            Nome = SqlFunction.getIndex<int>(() => Nome, dr, alias);
            Inativo = SqlFunction.getIndex<int>(() => Inativo, dr, alias);
            Data_Alteracao = SqlFunction.getIndex<int>(() => Data_Alteracao, dr, alias);
            Status = SqlFunction.getIndex<int>(() => Status, dr, alias);
        }
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
        }


        /// <summary>
        /// Builds the select list in the same column order as buildIndex, passing alias to each
        /// SqlField.get call.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return
                $@"
                {SqlField.get<int>(() => Ide, alias)},
                {SqlField.get<int>(() => Codigo, alias)},
                {SqlField.get<int>(() => NCM, alias)},
                {SqlField.get<int>(() => Nome, alias)},
                {SqlField.get<int>(() => Inativo, alias)},
                {SqlField.get<int>(() => Data_Alteracao, alias)},
                {SqlField.get<int>(() => Status, alias)}
                ";
        }

    }
}
