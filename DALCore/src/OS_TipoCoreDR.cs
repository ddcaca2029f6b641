/*
 * Maps rows of the OS_Tipo table to OS_Tipo objects and back by overriding the DataRecord<OS_Tipo>
 * hooks. Reading takes two steps in order: buildIndex stores each column's position from the
 * reader into the int fields, then fill uses those positions to build one object per row. Writing
 * combines the column list from allInsert with the placeholders from allInsertValues, or the
 * assignments from allUpdateValues, and the matching values from getParameters.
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
    public class OS_TipoCoreDR : DataRecord<OS_Tipo>
    {
        /// <summary>
        /// Each int field holds a column ordinal in the current reader, not a row value. Only
        /// buildIndex assigns these fields, so calling fill before buildIndex passes 0 as every
        /// column position.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is selected and read but appears in none of the parameter, insert or update lists, so
        /// this record never writes it.
        /// </summary>
        public int Id;
        public int Nome;
        public int Data_Alteracao;
        public int Status;
        /// <summary>
        /// Primary key filter on Ide, the column that getParameters sends as a UniqueIdentifier.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        public override string TABLE_NAME { get; } = "OS_Tipo";
        public override string TABLE_ALIAS { get; } = "OS_Tipo AS OS_TipoCoreDR";

        /// <summary>
        /// Supplies one parameter for each written column, in the same order as allInsert and
        /// allInsertValues. A column added to those lists also needs an entry here with its
        /// SqlDbType.
        /// </summary>
        public override SqlParameter[] getParameters(OS_Tipo obj)
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, obj.Nome),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status)
            };
            return parameters;
        }

        public override string allInsert()
        {
            return @"

                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }
        public override string allInsertValues()
        {
            return @"

                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => Data_Alteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }
        /// <summary>
        /// Builds the update assignments with equalOnlyField, the same helper PK uses. Ide is
        /// included along with the other three written columns.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"

                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Builds one OS_Tipo from the reader's current row using the ordinals saved by buildIndex.
        /// The toGuid, toInt, toString and toDateTime extensions handle the conversion of each
        /// column.
        /// </summary>
        public override OS_Tipo fill(SqlDataReader dr)
        {
            OS_Tipo obj = new OS_Tipo();
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Nome = dr.toString(Nome);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Status = dr.toInt(Status);
            return obj;
        }

        /// <summary>
        /// Reads no related tables: the join variant returns exactly what fill returns.
        /// </summary>
        public override OS_Tipo fillJoin(SqlDataReader dr)
        {
            OS_Tipo obj = fill(dr);
            return obj;
        }

        /// <summary>
        /// Looks up each column's position once per reader, passing alias unchanged to every
        /// lookup.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Select list of all five columns, including the read-only Id, each passed through
        /// SqlField.get with the optional alias.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }
    }
}
