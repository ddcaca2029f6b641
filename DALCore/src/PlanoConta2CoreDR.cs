/*
 * Maps PlanoConta2 rows to objects and back, and reads the linked PlanoConta3 record when taken
 * through the join path. It is the middle level of a chain: PlanoConta1CoreDR owns one of these
 * and calls its buildIndexJoin and fillJoin, and this class does the same with its own
 * PlanoConta3CoreDR. Writes cover six columns, with PlanoConta3__Codigo kept as a plain integer
 * key. Reads need the matching index call first, since fill and fillJoin read only the ordinals
 * stored by buildIndex and buildIndexJoin.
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
    /// Maps PlanoConta2 rows to objects. The int fields hold reader column ordinals, set by buildIndex
    /// before fill; their names are the column names.
    /// </summary>
    public class PlanoConta2CoreDR : DataRecord<PlanoConta2>
    {
        /// <summary>
        /// PlanoConta3__Codigo is the ordinal of the stored PlanoConta3 key. fill copies that
        /// number, while the linked object comes only from fillJoin.
        /// </summary>
        public int Codigo, PlanoConta3__Codigo, Nome, Fixo, DataAlteracao, Status;

        /// <summary>
        /// Owned child mapper. Each PlanoConta2CoreDR has its own, so the ordinals for PlanoConta3
        /// columns live there and are set through buildIndexJoin.
        /// </summary>
        public PlanoConta3CoreDR PlanoConta3DR = new PlanoConta3CoreDR();

        public override string TABLE_NAME { get; } = "PlanoConta2";
        public override string TABLE_ALIAS { get; } = "PlanoConta2 AS PlanoConta2CoreDR";

        /// <summary>
        /// Codigo is the key and is written on insert, so callers supply it.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Codigo);

        /// <summary>
        /// Nome is the only value here that can be null, and it falls back to DBNull.Value. The
        /// foreign key and Status go as Int and Fixo as Bit, unchanged.
        /// </summary>
        public override SqlParameter[] getParameters(PlanoConta2 obj)
        {
            return new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => PlanoConta3__Codigo), SqlDbType.Int, obj.PlanoConta3__Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, (object)obj.Nome ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Fixo), SqlDbType.Bit, obj.Fixo),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status)
            };
        }

        /// <summary>
        /// Column order here must match allInsertValues, since an INSERT pairs columns and values
        /// by position.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => PlanoConta3__Codigo) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => Fixo) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }

        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => PlanoConta3__Codigo) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => Fixo) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }

        /// <summary>
        /// SET list for all six columns, the key included. Each name meets a parameter from
        /// getParameters.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => PlanoConta3__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => Fixo) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        public override PlanoConta2 fill(SqlDataReader dr)
        {
            PlanoConta2 obj = new PlanoConta2();
            obj.Codigo = dr.toInt(Codigo);
            obj.PlanoConta3__Codigo = dr.toInt(PlanoConta3__Codigo);
            obj.Nome = dr.toString(Nome);
            obj.Fixo = dr.toBool(Fixo);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            return obj;
        }

        /// <summary>
        /// Reads this level, then the PlanoConta3 from the same row. It needs buildIndexJoin, not
        /// just buildIndex, or the child reads with ordinals never set.
        /// </summary>
        public override PlanoConta2 fillJoin(SqlDataReader dr)
        {
            PlanoConta2 obj = fill(dr);
            obj.PlanoConta3 = PlanoConta3DR.fillJoin(dr);
            return obj;
        }

        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            PlanoConta3__Codigo = SqlFunction.getIndex(() => PlanoConta3__Codigo, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Fixo = SqlFunction.getIndex(() => Fixo, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        /// <summary>
        /// Indexes this table, then the child, under the same alias.
        /// PlanoConta1CoreDR.buildIndexJoin relies on this step to reach the third level.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            buildIndex(dr, alias);
            PlanoConta3DR.buildIndexJoin(dr, alias);
        }

        /// <summary>
        /// Select list for these six columns under the optional alias, which must also be the alias
        /// passed to buildIndex.
        /// </summary>
        public override string allFields(String alias = null)
        {
            return @"
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => PlanoConta3__Codigo, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => Fixo, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }
    }
}
