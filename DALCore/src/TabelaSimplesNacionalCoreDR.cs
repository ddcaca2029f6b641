/*
 * Maps the TabelaSimplesNacional entity to and from its database table. The int fields hold no row
 * data: buildIndex stores each column's ordinal in them, and fill then uses those ordinals to read
 * a row, so buildIndex must run on a reader before fill is called on it. The same fields are also
 * handed to the SQL helpers as lambdas, which build column lists, parameter lists and assignment
 * text from them. Id is read back but never written: it appears only in the select list, the index
 * and fill.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DALCore.Databases;
using Util;
using Util.Extensions;
using System.Linq.Expressions;
using DALCore.Databases.SqlRecords;
using Entity;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Each field holds the ordinal of the matching column in the current SqlDataReader, and is
    /// only valid after buildIndex has run for that reader.
    /// </summary>
    public class TabelaSimplesNacionalCoreDR : DataRecord<TabelaSimplesNacional>
    {
        public int Ide;
        public int Id;
        public int Anexo;
        public int LimiteInferior;
        public int LimiteSuperior;
        public int AliquotaNormal;
        public int ValorReduzir;
        public int DataAlteracao;
        public int Status;

        /// <summary>
        /// Equality condition on Ide alone, so Ide, not Id, identifies a row for this record.
        /// </summary>
        public override string PK
        {
            get { return SqlFilter.equalOnlyField(() => Ide); }
        }

        /// <summary>
        /// Binds eight values from the entity; Id is left out, so it is never sent on insert or
        /// update. Ide is bound as UniqueIdentifier, and the limits, rate and reduction value are
        /// bound as Decimal.
        /// </summary>
        public override SqlParameter[] getParameters(TabelaSimplesNacional obj)
        {
            SqlParameter[] result = new[]
                    {
                        SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                        SqlDbParameter.create(SqlFilter.get(() => Anexo), SqlDbType.Int, obj.Anexo),
                        SqlDbParameter.create(SqlFilter.get(() => LimiteInferior), SqlDbType.Decimal, obj.LimiteInferior),
                        SqlDbParameter.create(SqlFilter.get(() => LimiteSuperior), SqlDbType.Decimal, obj.LimiteSuperior),
                        SqlDbParameter.create(SqlFilter.get(() => AliquotaNormal), SqlDbType.Decimal, obj.AliquotaNormal),
                        SqlDbParameter.create(SqlFilter.get(() => ValorReduzir), SqlDbType.Decimal, obj.ValorReduzir),
                        SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                        SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status)
                    };
            return result;
        }

        /// <summary>
        /// Column list for INSERT; its order must match allInsertValues, because columns and value
        /// placeholders are paired by position.
        /// </summary>
        public override String allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Anexo) + @",
                    " + SqlField.onlyField(() => LimiteInferior) + @",
                    " + SqlField.onlyField(() => LimiteSuperior) + @",
                    " + SqlField.onlyField(() => AliquotaNormal) + @",
                    " + SqlField.onlyField(() => ValorReduzir) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Value list for INSERT, in the same eight-entry order as allInsert.
        /// </summary>
        public override String allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Anexo) + @",
                    " + SqlFilter.get(() => LimiteInferior) + @",
                    " + SqlFilter.get(() => LimiteSuperior) + @",
                    " + SqlFilter.get(() => AliquotaNormal) + @",
                    " + SqlFilter.get(() => ValorReduzir) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }

        /// <summary>
        /// SET list for UPDATE, pairing each column with its parameter; Ide is included, and Id is
        /// not.
        /// </summary>
        public override String allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Anexo) + @",
                    " + SqlFilter.equalOnlyField(() => LimiteInferior) + @",
                    " + SqlFilter.equalOnlyField(() => LimiteSuperior) + @",
                    " + SqlFilter.equalOnlyField(() => AliquotaNormal) + @",
                    " + SqlFilter.equalOnlyField(() => ValorReduzir) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Reads one row through the ordinals stored by buildIndex, converting each column to its
        /// entity type (Guid, int, decimal or DateTime).
        /// </summary>
        public override TabelaSimplesNacional fill(SqlDataReader dr)
        {
            TabelaSimplesNacional obj = new TabelaSimplesNacional();
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Anexo = dr.toInt(Anexo);
            obj.LimiteInferior = dr.toDecimal(LimiteInferior);
            obj.LimiteSuperior = dr.toDecimal(LimiteSuperior);
            obj.AliquotaNormal = dr.toDecimal(AliquotaNormal);
            obj.ValorReduzir = dr.toDecimal(ValorReduzir);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            return obj;
        }

        /// <summary>
        /// Join reads use the same mapping as plain reads.
        /// </summary>
        public override TabelaSimplesNacional fillJoin(SqlDataReader dr){ return fill(dr);}

        /// <summary>
        /// Records each column's position in dr, qualified by alias when one is given, so later
        /// fill calls can read by ordinal instead of by name.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Anexo = SqlFunction.getIndex(() => Anexo, dr, alias);
            LimiteInferior = SqlFunction.getIndex(() => LimiteInferior, dr, alias);
            LimiteSuperior = SqlFunction.getIndex(() => LimiteSuperior, dr, alias);
            AliquotaNormal = SqlFunction.getIndex(() => AliquotaNormal, dr, alias);
            ValorReduzir = SqlFunction.getIndex(() => ValorReduzir, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        /// <summary>
        /// Delegates to buildIndex without passing alias on, so the default alias is used.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null) { buildIndex(dr); }

        public override String TABLE_NAME
        {
            get;
        } = "TabelaSimplesNacional";

        /// <summary>
        /// FROM-clause form of the table, with the class name as its alias.
        /// </summary>
        public override String TABLE_ALIAS
        {
            get;
        } = @"TabelaSimplesNacional AS TabelaSimplesNacionalCoreDR";

        /// <summary>
        /// Select list of all nine columns, Id included, each qualified by alias when one is given;
        /// its columns are the ones buildIndex looks up.
        /// </summary>
        public override String allFields(String alias = null)
        {
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Anexo, alias) + @",
                " + SqlField.get(() => LimiteInferior, alias) + @",
                " + SqlField.get(() => LimiteSuperior, alias) + @",
                " + SqlField.get(() => AliquotaNormal, alias) + @",
                " + SqlField.get(() => ValorReduzir, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }

    }


}
