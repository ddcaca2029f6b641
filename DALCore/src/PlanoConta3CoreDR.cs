/*
 * Maps PlanoConta3 rows to objects and back. It is the last level of the PlanoConta1 to
 * PlanoConta2 to PlanoConta3 chain, so it owns no child mapper and its join methods reduce to the
 * plain ones. Writes use six columns, listed in the same order by the insert, values and update
 * builders and named to match getParameters. Reads need buildIndex, or buildIndexJoin, on a reader
 * before fill turns each row into a new PlanoConta3.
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
    /// Maps PlanoConta3 rows to objects. The int fields hold reader column ordinals, set by buildIndex
    /// before fill; their names are the column names.
    /// </summary>
    public class PlanoConta3CoreDR : DataRecord<PlanoConta3>
    {
        /// <summary>
        /// Ordinals of the six columns, all zero until buildIndex runs.
        /// </summary>
        public int Codigo, Nome, Tipo, Fixo, DataAlteracao, Status;

        public override string TABLE_NAME { get; } = "PlanoConta3";
        public override string TABLE_ALIAS { get; } = "PlanoConta3 AS PlanoConta3CoreDR";

        /// <summary>
        /// Codigo alone identifies a row and is supplied by the caller on insert.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Codigo);

        /// <summary>
        /// Nome falls back to DBNull.Value when null. Tipo and Status go as Int and Fixo as Bit,
        /// passed unchanged since these value types can't be null.
        /// </summary>
        public override SqlParameter[] getParameters(PlanoConta3 obj)
        {
            return new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, (object)obj.Nome ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Tipo), SqlDbType.Int, obj.Tipo),
                SqlDbParameter.create(SqlFilter.get(() => Fixo), SqlDbType.Bit, obj.Fixo),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status)
            };
        }

        /// <summary>
        /// Must keep the same column order as allInsertValues.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => Tipo) + @",
                    " + SqlField.onlyField(() => Fixo) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Placeholders in allInsert's order, each named after its field so it meets the parameter
        /// of that name from getParameters.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => Tipo) + @",
                    " + SqlFilter.get(() => Fixo) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }

        /// <summary>
        /// SET list covering all six columns, Codigo included.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => Tipo) + @",
                    " + SqlFilter.equalOnlyField(() => Fixo) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Builds a new object per row from the stored ordinals. A field that buildIndex never set
        /// would read column 0.
        /// </summary>
        public override PlanoConta3 fill(SqlDataReader dr)
        {
            PlanoConta3 obj = new PlanoConta3();
            obj.Codigo = dr.toInt(Codigo);
            obj.Nome = dr.toString(Nome);
            obj.Tipo = dr.toInt(Tipo);
            obj.Fixo = dr.toBool(Fixo);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            return obj;
        }

        /// <summary>
        /// No nested record at this level; PlanoConta2CoreDR.fillJoin ends the chain here.
        /// </summary>
        public override PlanoConta3 fillJoin(SqlDataReader dr)
        {
            return fill(dr);
        }

        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            Fixo = SqlFunction.getIndex(() => Fixo, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        /// <summary>
        /// Same as buildIndex, and this is the call PlanoConta2CoreDR.buildIndexJoin reaches.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Select list under the optional alias, which must match the alias given to buildIndex.
        /// </summary>
        public override string allFields(String alias = null)
        {
            return @"
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => Tipo, alias) + @",
                " + SqlField.get(() => Fixo, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }
    }
}
