/*
 * Converts Setor objects to SQL parameters and column lists, and reads them back from reader rows,
 * over six columns. A caller builds query text from the list methods and binds getParameters. It
 * then calls buildIndex once per reader before calling fill on each row. The ordinals live in
 * instance fields, so indexing a second reader overwrites the first one's positions.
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
    /// Maps Setor rows to objects. The int fields hold reader column ordinals, set by buildIndex
    /// before fill; their names are the column names.
    /// </summary>
    public class SetorCoreDR : DataRecord<Setor>
    {
        /// <summary>
        /// Every method below names all six columns, so a new column has to be added to each of
        /// them to keep the parameter set and every list the same size.
        /// </summary>
        public int Ide, Codigo, Nome, Data_Alteracao, Ordem, Status;

        public override string TABLE_NAME { get; } = "Setor";
        public override string TABLE_ALIAS { get; } = "Setor AS SetorCoreDR";

        /// <summary>
        /// The key condition is on Ide alone. It is built with the same equalOnlyField helper as
        /// each update assignment.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        public override SqlParameter[] getParameters(Setor obj)
        {
            // Nome and Ordem are cast to object so that ?? can fall back to DBNull.Value: a null
            // Nome binds as SQL NULL, and "abc" binds unchanged. Parameter names come from the
            // same SqlFilter.get calls used in allInsertValues, so each placeholder has a
            // parameter.
            return new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, (object)obj.Nome ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => Ordem), SqlDbType.VarChar, (object)obj.Ordem ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status)
            };
        }

        /// <summary>
        /// Keep this in the same order as allInsertValues, because each column pairs with its
        /// placeholder by position.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @",
                    " + SqlField.onlyField(() => Ordem) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }

        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => Data_Alteracao) + @",
                    " + SqlFilter.get(() => Ordem) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Assigns all six columns through equalOnlyField, Ide included.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Ordem) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        public override Setor fill(SqlDataReader dr)
        {
            // Each read uses an ordinal stored by buildIndex. If buildIndex has not run, every
            // field is still 0 and all six reads target the first column.
            Setor obj = new Setor();
            obj.Ide = dr.toGuid(Ide);
            obj.Codigo = dr.toInt(Codigo);
            obj.Nome = dr.toString(Nome);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Ordem = dr.toString(Ordem);
            obj.Status = dr.toInt(Status);
            return obj;
        }

        public override Setor fillJoin(SqlDataReader dr)
        {
            // Join rows are read exactly like plain rows, so buildIndexJoin must first set the
            // ordinals against the joined reader.
            return fill(dr);
        }

        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            // Replaces all six ordinals and passes the optional alias to each lookup.
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Ordem = SqlFunction.getIndex(() => Ordem, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            buildIndex(dr, alias);
        }

        public override string allFields(String alias = null)
        {
            // Lists the same six columns, in the same order, that buildIndex looks up.
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @",
                " + SqlField.get(() => Ordem, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }
    }
}
