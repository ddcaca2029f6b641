/*
 * Maps rows of the Pais table to Pais objects and back by overriding the DataRecord<Pais> hooks.
 * The int fields hold column positions that buildIndex reads from a SqlDataReader, and fill then
 * uses them to turn the current row into a Pais. For writes, allInsert lists the columns,
 * allInsertValues or allUpdateValues pairs them with placeholders, and getParameters supplies the
 * values. All of these lists must name the same six written columns in the same order.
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
    public class PaisCoreDR : DataRecord<Pais>
    {
        /// <summary>
        /// These fields are column ordinals set by buildIndex, not country data. Until buildIndex
        /// runs, each is 0, and fill would pass 0 as every column position.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is only read: it is in allFields, buildIndex and fill, but in no parameter, insert or
        /// update list.
        /// </summary>
        public int Id;
        public int Codigo;
        /// <summary>
        /// Codigo__Pais is sent as VarChar and read with toString, while Codigo is sent as Int and
        /// read with toInt.
        /// </summary>
        public int Codigo__Pais;
        public int Nome;
        public int Data_Alteracao;
        public int Status;
        /// <summary>
        /// Primary key filter on Ide, the column that getParameters sends as a UniqueIdentifier.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        public override string TABLE_NAME { get; } = "Pais";
        public override string TABLE_ALIAS { get; } = "Pais AS PaisCoreDR";

        /// <summary>
        /// Builds six parameters, one per written column, in the order used by allInsert and
        /// allInsertValues. Adding a column means adding it here with its SqlDbType as well as in
        /// those lists.
        /// </summary>
        public override SqlParameter[] getParameters(Pais obj)
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Codigo__Pais), SqlDbType.VarChar, obj.Codigo__Pais),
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
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => Codigo__Pais) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }
        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => Codigo__Pais) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => Data_Alteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }
        /// <summary>
        /// Update assignments use equalOnlyField, the helper that PK also uses. Ide appears here
        /// too, so the key column sits in the SET list with the five data columns.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Codigo__Pais) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Creates a Pais from the reader's current row by reading each property at the ordinal
        /// buildIndex stored. Type conversion is left to the reader extensions: toGuid for Ide,
        /// toInt for Id, Codigo and Status, toString for the two text columns, and toDateTime for
        /// Data_Alteracao.
        /// </summary>
        public override Pais fill(SqlDataReader dr)
        {
            Pais obj = new Pais();
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Codigo = dr.toInt(Codigo);
            obj.Codigo__Pais = dr.toString(Codigo__Pais);
            obj.Nome = dr.toString(Nome);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Status = dr.toInt(Status);
            return obj;
        }

        /// <summary>
        /// Reads no joined tables: the join variant returns exactly what fill returns.
        /// </summary>
        public override Pais fillJoin(SqlDataReader dr)
        {
            Pais obj = fill(dr);
            return obj;
        }

        /// <summary>
        /// Resolves all seven column positions for this reader, passing alias unchanged to each
        /// lookup. It must run before the first fill on that reader.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Codigo__Pais = SqlFunction.getIndex(() => Codigo__Pais, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        /// <summary>
        /// The join variant resolves the same seven columns, because no related tables are mapped.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Select list of all seven columns, including Id, which is read but never written. Each
        /// column goes through SqlField.get with the optional alias.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => Codigo__Pais, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }
    }
}
