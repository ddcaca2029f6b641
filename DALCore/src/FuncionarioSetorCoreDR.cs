/*
 * Maps FuncionarioSetor entities to one SQL table. The write members emit the column list,
 * placeholders, update assignments and typed parameters for Ide, Codigo, Nome, DataAlteracao and
 * Status. buildIndex stores each column's reader ordinal in the matching int field, and fill reads
 * by those ordinals. Id is read but never written, and buildIndex must run on a reader before fill
 * uses it.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using DALCore.Databases;
using System.Linq.Expressions;
using DALCore.Databases.SqlRecords;

using Entity;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class FuncionarioSetorCoreDR : DataRecord<FuncionarioSetor> {
        /// <summary>
        /// Holds a column ordinal once buildIndex runs, not the key itself; all six int fields
        /// follow this rule and default to 0.
        /// </summary>
        public int Ide;

        public int Id;

        public int Codigo;

        public int Nome;

        public int DataAlteracao;

        public int Status;

        /// <summary>
        /// Rows are keyed by Ide only.
        /// </summary>
        public override string PK {
            get {
                return SqlFilter.equalOnlyField(() => Ide);
            }
        }

        /// <summary>
        /// Five parameters, one per written column, with Nome sent as VarChar and Ide as
        /// UniqueIdentifier; their names match the placeholders in allInsertValues.
        /// </summary>
        public override SqlParameter[] getParameters(FuncionarioSetor obj) {
            SqlParameter[] result = new SqlParameter[]{
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, obj.Nome),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status)
            };

            return result;
        }

        /// <summary>
        /// Keep this column order in step with allInsertValues so each column gets its own
        /// placeholder.
        /// </summary>
        public override string allInsert() {
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }

        public override string allInsertValues() {
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }

        public override string allUpdateValues() {
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Reads each column at its stored ordinal: Nome with toString, and the rest as Guid, int
        /// and DateTime.
        /// </summary>
        public override FuncionarioSetor fill(SqlDataReader dr) {
            FuncionarioSetor result = new FuncionarioSetor();

            result.Ide = dr.toGuid(Ide);

            result.Id = dr.toInt(Id);

            result.Codigo = dr.toInt(Codigo);

            result.Nome = dr.toString(Nome);

            result.DataAlteracao = dr.toDateTime(DataAlteracao);

            result.Status = dr.toInt(Status);

            return result;
        }

        /// <summary>
        /// No joined tables, so this gives the same result as fill.
        /// </summary>
        public override FuncionarioSetor fillJoin(SqlDataReader dr) {
            FuncionarioSetor result = fill(dr);

            return result;
        }

        /// <summary>
        /// Resolves each column's ordinal by name, with the optional alias, before rows are read.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null) {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);

            Id = SqlFunction.getIndex(() => Id, dr, alias);

            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);

            Nome = SqlFunction.getIndex(() => Nome, dr, alias);

            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);

            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null) {
            this.buildIndex(dr, alias);
        }

        /// <summary>
        /// Selects all six columns, Id included, each passed the optional alias.
        /// </summary>
        public override string allFields(string alias = null) {
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }

        public override string TABLE_NAME { get; } = "FuncionarioSetor";

        public override string TABLE_ALIAS { get; } = "FuncionarioSetor AS FuncionarioSetorCoreDR";
    }
}
