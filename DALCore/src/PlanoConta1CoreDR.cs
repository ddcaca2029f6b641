/*
 * Maps PlanoConta1 rows to objects and back, and can also read the linked PlanoConta2 and, through
 * it, PlanoConta3 from the same row. Writes cover nine columns through the three text builders and
 * getParameters, with PlanoConta2__Codigo stored as a plain integer. Reads pair buildIndex with
 * fill, or buildIndexJoin with fillJoin for the nested form. The join pair walks down the owned
 * PlanoConta2CoreDR, which walks to its own PlanoConta3CoreDR, so each level keeps its ordinals in
 * its own instance. Calling fillJoin after only buildIndex reads the nested records with ordinals
 * still at zero.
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
    /// Maps PlanoConta1 rows to objects. The int fields hold reader column ordinals, set by buildIndex
    /// before fill; their names are the column names.
    /// </summary>
    public class PlanoConta1CoreDR : DataRecord<PlanoConta1>
    {
        /// <summary>
        /// PlanoConta2__Codigo is the ordinal of the column holding the linked PlanoConta2 key.
        /// fill copies that number, while the linked object itself comes only from fillJoin.
        /// </summary>
        public int Codigo, Nome, Fixo, Inativo, DataAlteracao, Status, Cor, NaoConsiderarDre, PlanoConta2__Codigo;

        /// <summary>
        /// Child mapper created with this instance and kept for its lifetime. buildIndexJoin sets
        /// its ordinals and fillJoin reads them, so both calls must go through the same instance
        /// and reader.
        /// </summary>
        public PlanoConta2CoreDR PlanoConta2DR = new PlanoConta2CoreDR();

        public override string TABLE_NAME { get; } = "PlanoConta1";
        public override string TABLE_ALIAS { get; } = "PlanoConta1 AS PlanoConta1CoreDR";

        /// <summary>
        /// Codigo is the key, and allInsert writes it, so callers supply it on insert.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Codigo);

        /// <summary>
        /// Nome and Cor fall back to DBNull.Value when null, and the bools go out as Bit. The
        /// foreign key goes out as a plain Int; nothing here checks that the PlanoConta2 row
        /// exists.
        /// </summary>
        public override SqlParameter[] getParameters(PlanoConta1 obj)
        {
            return new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, (object)obj.Nome ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Fixo), SqlDbType.Bit, obj.Fixo),
                SqlDbParameter.create(SqlFilter.get(() => Inativo), SqlDbType.Bit, obj.Inativo),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get(() => Cor), SqlDbType.VarChar, (object)obj.Cor ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => NaoConsiderarDre), SqlDbType.Bit, obj.NaoConsiderarDre),
                SqlDbParameter.create(SqlFilter.get(() => PlanoConta2__Codigo), SqlDbType.Int, obj.PlanoConta2__Codigo)
            };
        }

        /// <summary>
        /// INSERT column list. Its order must match allInsertValues position by position.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => Fixo) + @",
                    " + SqlField.onlyField(() => Inativo) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @",
                    " + SqlField.onlyField(() => Cor) + @",
                    " + SqlField.onlyField(() => NaoConsiderarDre) + @",
                    " + SqlField.onlyField(() => PlanoConta2__Codigo) + @"
                    ";
        }

        /// <summary>
        /// VALUES placeholders in the same order as allInsert, each named after its field so it
        /// meets the parameter of that name from getParameters.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => Fixo) + @",
                    " + SqlFilter.get(() => Inativo) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @",
                    " + SqlFilter.get(() => Cor) + @",
                    " + SqlFilter.get(() => NaoConsiderarDre) + @",
                    " + SqlFilter.get(() => PlanoConta2__Codigo) + @"
                    ";
        }

        /// <summary>
        /// UPDATE SET list over all nine columns, Codigo and the PlanoConta2 key included.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => Fixo) + @",
                    " + SqlFilter.equalOnlyField(() => Inativo) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @",
                    " + SqlFilter.equalOnlyField(() => Cor) + @",
                    " + SqlFilter.equalOnlyField(() => NaoConsiderarDre) + @",
                    " + SqlFilter.equalOnlyField(() => PlanoConta2__Codigo) + @"
                    ";
        }

        /// <summary>
        /// Flat read: fills only this table's stored columns and leaves PlanoConta2 unset. It needs
        /// buildIndex first.
        /// </summary>
        public override PlanoConta1 fill(SqlDataReader dr)
        {
            PlanoConta1 obj = new PlanoConta1();
            obj.Codigo = dr.toInt(Codigo);
            obj.Nome = dr.toString(Nome);
            obj.Fixo = dr.toBool(Fixo);
            obj.Inativo = dr.toBool(Inativo);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            obj.Cor = dr.toString(Cor);
            obj.NaoConsiderarDre = dr.toBool(NaoConsiderarDre);
            obj.PlanoConta2__Codigo = dr.toInt(PlanoConta2__Codigo);
            return obj;
        }

        /// <summary>
        /// Fills the flat fields, then asks the child mapper for the PlanoConta2 read from the same
        /// row, which in turn reads its PlanoConta3. The row must hold the columns of all three
        /// tables, indexed by buildIndexJoin.
        /// </summary>
        public override PlanoConta1 fillJoin(SqlDataReader dr)
        {
            PlanoConta1 obj = fill(dr);
            obj.PlanoConta2 = PlanoConta2DR.fillJoin(dr);
            return obj;
        }

        /// <summary>
        /// Resolves the nine ordinals against the reader under the given alias, overwriting any
        /// left from an earlier reader.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Fixo = SqlFunction.getIndex(() => Fixo, dr, alias);
            Inativo = SqlFunction.getIndex(() => Inativo, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Cor = SqlFunction.getIndex(() => Cor, dr, alias);
            NaoConsiderarDre = SqlFunction.getIndex(() => NaoConsiderarDre, dr, alias);
            PlanoConta2__Codigo = SqlFunction.getIndex(() => PlanoConta2__Codigo, dr, alias);
        }

        /// <summary>
        /// Indexes this table's columns, then the child chain's, passing the same alias down so
        /// every level resolves its names under that one alias.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            buildIndex(dr, alias);
            PlanoConta2DR.buildIndexJoin(dr, alias);
        }

        /// <summary>
        /// Select list for this table's nine columns, each qualified through SqlField.get with the
        /// alias that buildIndex should also receive.
        /// </summary>
        public override string allFields(String alias = null)
        {
            return @"
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => Fixo, alias) + @",
                " + SqlField.get(() => Inativo, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @",
                " + SqlField.get(() => Cor, alias) + @",
                " + SqlField.get(() => NaoConsiderarDre, alias) + @",
                " + SqlField.get(() => PlanoConta2__Codigo, alias) + @"
                ";
        }
    }
}
