/*
 * Builds the SQL fragments and parameters for writing Favorito_Produto rows and maps reader rows
 * back to Favorito_Produto objects. All five columns take part in insert, update and select alike.
 * Each list is produced from the same field lambdas, so the names agree across them. Reads need
 * allFields in the SELECT, then buildIndex to record the ordinals, then fill for each row; the
 * join variants add nothing.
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
    /// Maps Favorito_Produto rows to objects. The int fields hold reader column ordinals, set by buildIndex
    /// before fill; their names are the column names.
    /// </summary>
    public class Favorito_ProdutoCoreDR : DataRecord<Favorito_Produto>
    {
        /// <summary>
        /// All fields hold 0 until buildIndex runs, so calling fill before it would read column 0
        /// into each property.
        /// </summary>
        public int Ide, Setor__Ide, Ordem, Produto__Codigo, Produto__Ide;

        public override string TABLE_NAME { get; } = "Favorito_Produto";
        public override string TABLE_ALIAS { get; } = "Favorito_Produto AS Favorito_ProdutoCoreDR";

        /// <summary>
        /// The key condition uses Ide only; Setor__Ide and Produto__Ide are plain columns here and
        /// are not part of the key.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        public override SqlParameter[] getParameters(Favorito_Produto obj)
        {
            // Only Produto__Codigo gets a DBNull.Value fallback, cast to object so that ??
            // compiles with a string, and a null becomes SQL NULL. The two uniqueidentifier values
            // and Ordem are passed unchanged.
            return new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Setor__Ide), SqlDbType.UniqueIdentifier, obj.Setor__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Ordem), SqlDbType.Int, obj.Ordem),
                SqlDbParameter.create(SqlFilter.get(() => Produto__Codigo), SqlDbType.VarChar, (object)obj.Produto__Codigo ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Produto__Ide), SqlDbType.UniqueIdentifier, obj.Produto__Ide)
            };
        }

        /// <summary>
        /// This list is matched by position with allInsertValues; both lists have five entries in
        /// the same order.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Setor__Ide) + @",
                    " + SqlField.onlyField(() => Ordem) + @",
                    " + SqlField.onlyField(() => Produto__Codigo) + @",
                    " + SqlField.onlyField(() => Produto__Ide) + @"
                    ";
        }

        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Setor__Ide) + @",
                    " + SqlFilter.get(() => Ordem) + @",
                    " + SqlFilter.get(() => Produto__Codigo) + @",
                    " + SqlFilter.get(() => Produto__Ide) + @"
                    ";
        }

        /// <summary>
        /// Every column, Ide included, is rewritten from the object, so an update replaces Ordem
        /// and the Setor__Ide and Produto__Ide values in one statement.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Setor__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Ordem) + @",
                    " + SqlFilter.equalOnlyField(() => Produto__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Produto__Ide) + @"
                    ";
        }

        /// <summary>
        /// Converts the columns with the Util.Extensions reader helpers: three guids, an int and a
        /// string.
        /// </summary>
        public override Favorito_Produto fill(SqlDataReader dr)
        {
            Favorito_Produto obj = new Favorito_Produto();
            obj.Ide = dr.toGuid(Ide);
            obj.Setor__Ide = dr.toGuid(Setor__Ide);
            obj.Ordem = dr.toInt(Ordem);
            obj.Produto__Codigo = dr.toString(Produto__Codigo);
            obj.Produto__Ide = dr.toGuid(Produto__Ide);
            return obj;
        }

        public override Favorito_Produto fillJoin(SqlDataReader dr)
        {
            return fill(dr);
        }

        /// <summary>
        /// Stores each column's ordinal in its same-named field and passes alias to getIndex; rerun
        /// this for every reader whose column layout may differ.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Setor__Ide = SqlFunction.getIndex(() => Setor__Ide, dr, alias);
            Ordem = SqlFunction.getIndex(() => Ordem, dr, alias);
            Produto__Codigo = SqlFunction.getIndex(() => Produto__Codigo, dr, alias);
            Produto__Ide = SqlFunction.getIndex(() => Produto__Ide, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            buildIndex(dr, alias);
        }

        public override string allFields(String alias = null)
        {
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Setor__Ide, alias) + @",
                " + SqlField.get(() => Ordem, alias) + @",
                " + SqlField.get(() => Produto__Codigo, alias) + @",
                " + SqlField.get(() => Produto__Ide, alias) + @"
                ";
        }
    }
}
