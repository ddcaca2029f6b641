/*
 * Maps rows of the Keys table to Keys objects and back. Writes use getParameters, whose named
 * parameters fill the placeholders that allInsertValues and allUpdateValues produce alongside the
 * column list from allInsert. Reads use allFields for the select list. buildIndex then stores each
 * column's ordinal in the matching int field, and fill runs once per row. A row is identified by
 * the three-column key in PK.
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
    /// Maps Keys rows to objects. The int fields hold reader column ordinals, set by buildIndex
    /// before fill; their names are the column names.
    /// </summary>
    public class KeysCoreDR : DataRecord<Keys>
    {
        /// <summary>
        /// Each field starts at 0, so calling fill before buildIndex would read every property from
        /// ordinal 0.
        /// </summary>
        public int Serie, Data, Tipo, Data_Alteracao, Filial;

        public override string TABLE_NAME { get; } = "Keys";
        public override string TABLE_ALIAS { get; } = "Keys AS KeysCoreDR";

        /// <summary>
        /// The key is made of Tipo, Serie and Filial joined by AND. Data and Data_Alteracao are not
        /// part of it, so a row is matched only by those three columns.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Tipo) + " AND " + SqlFilter.equalOnlyField(() => Serie) + " AND " + SqlFilter.equalOnlyField(() => Filial);

        public override SqlParameter[] getParameters(Keys obj)
        {
            // Serie is the only reference-typed value. The cast to object lets ?? fall back to
            // DBNull.Value when it is null, because string and DBNull have no other common type.
            return new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Serie), SqlDbType.VarChar, (object)obj.Serie ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Data), SqlDbType.DateTime, obj.Data),
                SqlDbParameter.create(SqlFilter.get(() => Tipo), SqlDbType.SmallInt, obj.Tipo),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => Filial), SqlDbType.Int, obj.Filial)
            };
        }

        public override string allInsert()
        {
            // Keep this list in the same order as allInsertValues, because an INSERT pairs columns
            // with values by position. getParameters binds by name, so its order does not matter.
            return @"
                    " + SqlField.onlyField(() => Serie) + @",
                    " + SqlField.onlyField(() => Data) + @",
                    " + SqlField.onlyField(() => Tipo) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @",
                    " + SqlField.onlyField(() => Filial) + @"
                    ";
        }

        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Serie) + @",
                    " + SqlFilter.get(() => Data) + @",
                    " + SqlFilter.get(() => Tipo) + @",
                    " + SqlFilter.get(() => Data_Alteracao) + @",
                    " + SqlFilter.get(() => Filial) + @"
                    ";
        }

        public override string allUpdateValues()
        {
            // The key columns Tipo, Serie and Filial are included, so an update writes them back
            // from the same parameters that PK compares against.
            return @"
                    " + SqlFilter.equalOnlyField(() => Serie) + @",
                    " + SqlFilter.equalOnlyField(() => Data) + @",
                    " + SqlFilter.equalOnlyField(() => Tipo) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Filial) + @"
                    ";
        }

        public override Keys fill(SqlDataReader dr)
        {
            Keys obj = new Keys();
            obj.Serie = dr.toString(Serie);
            obj.Data = dr.toDateTime(Data);
            // Tipo is read as a short to match the SmallInt type used when it is written.
            obj.Tipo = dr.toShort(Tipo);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Filial = dr.toInt(Filial);
            return obj;
        }

        public override Keys fillJoin(SqlDataReader dr)
        {
            // Keys has no joined records, so the join variant reads the same columns as fill.
            return fill(dr);
        }

        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            Serie = SqlFunction.getIndex(() => Serie, dr, alias);
            Data = SqlFunction.getIndex(() => Data, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Filial = SqlFunction.getIndex(() => Filial, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            // Delegates to buildIndex, so a joined read resolves the same five ordinals under the
            // given alias.
            buildIndex(dr, alias);
        }

        public override string allFields(String alias = null)
        {
            // Lists every column that fill reads, so buildIndex can find an ordinal for each one.
            // The alias passed here should match the one passed to buildIndex.
            return @"
                " + SqlField.get(() => Serie, alias) + @",
                " + SqlField.get(() => Data, alias) + @",
                " + SqlField.get(() => Tipo, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @",
                " + SqlField.get(() => Filial, alias) + @"
                ";
        }
    }
}
