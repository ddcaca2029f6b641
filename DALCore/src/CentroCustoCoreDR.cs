/*
 * Builds the SQL fragments and parameters for writing CentroCusto rows and maps reader rows back
 * to CentroCusto objects. Writes cover six columns and reads cover seven; the extra column read is
 * Id. Reads must run in order: allFields goes into the SELECT, buildIndex records the ordinals,
 * then fill runs for each row. The join variants reuse the plain ones, because no other table is
 * read.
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
    /// Maps CentroCusto rows to objects. The int fields hold reader column ordinals, set by buildIndex
    /// before fill; their names are the column names.
    /// </summary>
    public class CentroCustoCoreDR : DataRecord<CentroCusto>
    {
        /// <summary>
        /// Before buildIndex runs, all fields are 0, so a premature fill would read column 0 into
        /// every property.
        /// </summary>
        public int Ide, Id, Codigo, Nome, Inativo, DataAlteracao, Status;

        public override string TABLE_NAME { get; } = "CentroCusto";
        public override string TABLE_ALIAS { get; } = "CentroCusto AS CentroCustoCoreDR";

        /// <summary>
        /// The key condition uses Ide, not Id, so the caller's obj.Ide must be set for it to match
        /// the row.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        /// <summary>
        /// Id is read back only; the database sets it.
        /// </summary>
        public override SqlParameter[] getParameters(CentroCusto obj)
        {
            // Parameter names match the allInsertValues placeholders because both come from
            // SqlFilter.get on the same field. Nome is cast to object so that ?? can substitute
            // DBNull.Value, which sends a null name as SQL NULL; Inativo goes out as a bit.
            return new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, (object)obj.Nome ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Inativo), SqlDbType.Bit, obj.Inativo),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status)
            };
        }

        /// <summary>
        /// This list is matched by position with allInsertValues, six entries each; adding a line
        /// to only one list would shift every later value into the wrong column.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => Inativo) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }

        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => Inativo) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }

        /// <summary>
        /// The SET list repeats Ide, so the row keeps the object's Ide, and it omits Id, so an
        /// update never writes that column.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => Inativo) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// This also reads Id, which getParameters never sends; Inativo is read through toBool,
        /// matching the bit it is written as.
        /// </summary>
        public override CentroCusto fill(SqlDataReader dr)
        {
            CentroCusto obj = new CentroCusto();
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Codigo = dr.toInt(Codigo);
            obj.Nome = dr.toString(Nome);
            obj.Inativo = dr.toBool(Inativo);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            return obj;
        }

        public override CentroCusto fillJoin(SqlDataReader dr)
        {
            return fill(dr);
        }

        /// <summary>
        /// Records each column's ordinal in its same-named field and passes alias to getIndex. Id
        /// is looked up like the rest, so the SELECT has to include it, as allFields does.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Inativo = SqlFunction.getIndex(() => Inativo, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Lists all seven columns that fill reads, Id included.
        /// </summary>
        public override string allFields(String alias = null)
        {
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => Inativo, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }
    }
}
