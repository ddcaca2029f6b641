/*
 * Maps Filial_Foto entities to and from rows of the Filial_Foto table for the generic DataRecord
 * base. The three int fields hold column positions in a SqlDataReader, not row values. buildIndex
 * sets them from the reader, and fill then reads each row through those positions, so buildIndex
 * must run first for a given reader. The SQL fragments and getParameters each name the same three
 * columns in the same order, so column lists, placeholders and parameters line up.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Util.Extensions;

using Entity;

namespace DALCore.DataRecords
{
    public class Filial_FotoCoreDR : DataRecord<Filial_Foto>
    {
        /// <summary>
        /// Each field is the reader ordinal of its column once buildIndex has run, and zero before
        /// that.
        /// </summary>
        public int Filial;
        public int Foto;
        public int Data_Alteracao;

        /// <summary>
        /// Only Filial forms the key filter; Foto and Data_Alteracao take no part in it.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Filial);

        public override string TABLE_NAME { get; } = "Filial_Foto";

        public override string TABLE_ALIAS { get; } = "Filial_Foto AS Filial_FotoCoreDR";

        public override SqlParameter[] getParameters(Filial_Foto obj)
        {
            // The SQL types follow the entity's values, so the photo goes as VarBinary and
            // Data_Alteracao as DateTime, even though the field with that name here is an int
            // ordinal.
            SqlParameter[] retorno = new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Filial), SqlDbType.Int, obj.Filial),
                SqlDbParameter.create(SqlFilter.get(() => Foto), SqlDbType.VarBinary, obj.Foto),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao)
            };

            return retorno;
        }

        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Filial) + @",
                    " + SqlField.onlyField(() => Foto) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @"
                    ";
        }

        /// <summary>
        /// These placeholders must keep the column order of allInsert, or values would land in the
        /// wrong columns.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Filial) + @",
                    " + SqlFilter.get(() => Foto) + @",
                    " + SqlFilter.get(() => Data_Alteracao) + @"
                    ";
        }

        /// <summary>
        /// All three columns are set, Filial included.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Filial) + @",
                    " + SqlFilter.equalOnlyField(() => Foto) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @"
                    ";
        }

        public override Filial_Foto fill(SqlDataReader dr)
        {
            Filial_Foto obj = new Filial_Foto();

            obj.Filial = dr.toInt(Filial);
            obj.Foto = dr.toByteArray(Foto);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);

            return obj;
        }

        /// <summary>
        /// This record has no joined tables, so a join read is just the plain fill.
        /// </summary>
        public override Filial_Foto fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);

            return obj;
        }

        /// <summary>
        /// The alias lets getIndex find columns that were selected under a table alias, such as
        /// those allFields produces with the same alias.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Filial = SqlFunction.getIndex(() => Filial, dr, alias);
            Foto = SqlFunction.getIndex(() => Foto, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => Filial, alias) + @",
                " + SqlField.get(() => Foto, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @"
                ";
        }
    }
}
