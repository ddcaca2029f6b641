using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util;
using Util.Extensions;
using Entity;

namespace DALCore.DataRecords
{
    /* PermissaoCoreDR
     * Data Record class for inserting, removing, and updating into database.
     * Inherits from DataRecord.
     * Introduces TABLE_NAME and TABLE_ALIAS needed for queries.
     * Introduces fields and relative index, when querying from database.
     * Ideal for reuse.
     */
    public class PermissaoCoreDR : DataRecord<Permissao>
    {
        // Table's full name including schema.
        public override string TABLE_NAME { get; } = "Permissao";

        // Table's full name including schema and alias for query.
        public override string TABLE_ALIAS { get; } = "Permissao AS PermissaoCoreDR";

        // Fields: comented below is the field's description on database.
        public int Ide;  //uniqueidentifier  //Ide da Permissao
        /// <summary>
        /// Each field stores a column position in the current reader, not a column value, so every
        /// field is an int whatever the database type.
        /// </summary>
        public int Id;  //int  //Id da Permissao
        /// <summary>
        /// These positions are valid only after buildIndex has run against the same reader that
        /// fill reads from.
        /// </summary>
        public int Grupo__Ide;  //uniqueidentifier  //Ide do Grupo de Permissao
        public int Permissao_Id;  //int  //Id da Permissao do Grupo
        public int Permissao_Tipo;  //int  //Tipo de Permissao do Grupo
        public int Data_Alteracao;  //datetime  //Data de Alteracao
        public int Status;  //int  //Status do Regsitro

        // Primary key build by index, when querying from database.
        public override String PK { get => SqlFilter.equalOnlyField(() => Ide); }

        /* Although it's possible to reuse getParameters, it also can be set as you need it.
         */
        public override SqlParameter[] getParameters(Permissao obj)
        {

            // Id is left out of the parameters, so inserts and updates never write it and the
            // database keeps its own value.
            SqlParameter[] prm = new SqlParameter[] {
                         SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                         SqlDbParameter.create(SqlFilter.get(() => Grupo__Ide), SqlDbType.UniqueIdentifier, obj.Grupo__Ide),
                         SqlDbParameter.create(SqlFilter.get(() => Permissao_Id), SqlDbType.Int, obj.Permissao_Id),
                         SqlDbParameter.create(SqlFilter.get(() => Permissao_Tipo), SqlDbType.Int, obj.Permissao_Tipo),
                         SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                         SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status)
            };

            // Parameter names come from SqlFilter.get on the same field selectors, so they match
            // the placeholders in allInsertValues and allUpdateValues.
            return prm;
        }

        /* Fields for sql insert query.
         * Although it's possible not to use some fields for inserting, it also can be set as you need it.
         */
        public override String allInsert()
        {
            // This column list and allInsertValues must keep the same fields in the same order, or
            // values land in the wrong columns.
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Grupo__Ide) + @",
                    " + SqlField.onlyField(() => Permissao_Id) + @",
                    " + SqlField.onlyField(() => Permissao_Tipo) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }

        /* Values for sql insert query.
         * Although it's possible not to use some values for inserting, it also can be set as you need it.
         */
        public override String allInsertValues()
        {
            // Each entry is the parameter name that getParameters creates for the same field, so
            // adding a column here needs a matching parameter there.
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Grupo__Ide) + @",
                    " + SqlFilter.get(() => Permissao_Id) + @",
                    " + SqlFilter.get(() => Permissao_Tipo) + @",
                    " + SqlFilter.get(() => Data_Alteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }

        /* Values for sql update query.
         * Although it's possible not to use some values for updating, it also can be set as you need it.
         */
        public override String allUpdateValues()
        {
            // Ide is assigned along with the other columns, so an update writes the key column
            // back from the supplied object.
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Grupo__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Permissao_Id) + @",
                    " + SqlFilter.equalOnlyField(() => Permissao_Tipo) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        /* Fill entity with objects from database query.
         */
        public override Permissao fill(SqlDataReader dr)
        {
            // Each value is read at the position buildIndex stored, so fill must not be called for
            // a reader whose columns were not indexed.
            Permissao obj = new Permissao();
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Grupo__Ide = dr.toGuid(Grupo__Ide);
            obj.Permissao_Id = dr.toInt(Permissao_Id);
            obj.Permissao_Tipo = dr.toInt(Permissao_Tipo);
            // Data_Alteracao is read from the database like every other column; fill itself never
            // stamps a new time.
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Status = dr.toInt(Status);

            return obj;
        }

        /* Fill entity that contains joins with objects from database query.
         */
        public override Permissao fillJoin(SqlDataReader dr)
        {
            // This record has no joined children, so filling with joins is the same as a plain
            // fill.
            Permissao obj = fill(dr);

            return obj;
        }

        /* Populate fields' index from reader, when querying from database.
         */
        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            // With an alias, positions are looked up under that alias, so the alias must match the
            // one passed to allFields for the same query.
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Grupo__Ide = SqlFunction.getIndex(() => Grupo__Ide, dr, alias);
            Permissao_Id = SqlFunction.getIndex(() => Permissao_Id, dr, alias);
            Permissao_Tipo = SqlFunction.getIndex(() => Permissao_Tipo, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        /* Populate fields' index from reader, when querying one entity with join.
         * For specific case, when querying and filling object.
         */
        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            // Without joins there are no extra columns to index, so the plain index is enough.
            buildIndex(dr, alias);
        }

        /* Fields with alias when querying from database.
         */
        public override String allFields(String alias = null)
        {
            // Id is selected here even though inserts and updates never write it, so objects read
            // back carry the value the database assigned.
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Grupo__Ide, alias) + @",
                " + SqlField.get(() => Permissao_Id, alias) + @",
                " + SqlField.get(() => Permissao_Tipo, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }
    }
}
