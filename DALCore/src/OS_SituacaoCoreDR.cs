/*
 * Maps rows of the OS_Situacao table to OS_Situacao objects and back. Writes bind 7 named
 * parameters from getParameters into the placeholders of allInsertValues and allUpdateValues, in
 * the column order of allInsert. Reads cover 8 columns: allFields selects them, buildIndex caches
 * their ordinals, and fill builds one object per row. Id is read but never written, and PK
 * identifies a row by Ide.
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
    /// Maps OS_Situacao rows to objects. The int fields hold reader column ordinals, set by buildIndex
    /// before fill; their names are the column names.
    /// </summary>
    public class OS_SituacaoCoreDR : DataRecord<OS_Situacao>
    {
        /// <summary>
        /// Eight column ordinals, including Id for reading. They start at 0, so buildIndex must run
        /// on the reader before fill.
        /// </summary>
        public int Ide, Id, Nome, Ordem, Data_Alteracao, Status, Sigla, Cor;

        public override string TABLE_NAME { get; } = "OS_Situacao";
        public override string TABLE_ALIAS { get; } = "OS_Situacao AS OS_SituacaoCoreDR";

        /// <summary>
        /// The row is matched on Ide only. Id plays no part in the key.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        /// <summary>
        /// Id is read back only; the database sets it.
        /// </summary>
        public override SqlParameter[] getParameters(OS_Situacao obj)
        {
            // Seven parameters. Nome, Sigla and Cor become DBNull.Value when null, using the
            // object cast so that ?? can mix string and DBNull. Ide, Ordem, Data_Alteracao and
            // Status are passed unchanged.
            return new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, (object)obj.Nome ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Ordem), SqlDbType.Int, obj.Ordem),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get(() => Sigla), SqlDbType.VarChar, (object)obj.Sigla ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Cor), SqlDbType.VarChar, (object)obj.Cor ?? DBNull.Value)
            };
        }

        public override string allInsert()
        {
            // Seven columns without Id, in the same order as allInsertValues. For example, Sigla
            // is sixth in both lists, because an INSERT pairs columns and values by position.
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => Ordem) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @",
                    " + SqlField.onlyField(() => Status) + @",
                    " + SqlField.onlyField(() => Sigla) + @",
                    " + SqlField.onlyField(() => Cor) + @"
                    ";
        }

        public override string allInsertValues()
        {
            // Each placeholder here must have a parameter of the same name from getParameters.
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => Ordem) + @",
                    " + SqlFilter.get(() => Data_Alteracao) + @",
                    " + SqlFilter.get(() => Status) + @",
                    " + SqlFilter.get(() => Sigla) + @",
                    " + SqlFilter.get(() => Cor) + @"
                    ";
        }

        public override string allUpdateValues()
        {
            // Ide is included, so an update rewrites the key from its own parameter. Id is absent,
            // so updates leave it unchanged.
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => Ordem) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @",
                    " + SqlFilter.equalOnlyField(() => Sigla) + @",
                    " + SqlFilter.equalOnlyField(() => Cor) + @"
                    ";
        }

        public override OS_Situacao fill(SqlDataReader dr)
        {
            OS_Situacao obj = new OS_Situacao();
            obj.Ide = dr.toGuid(Ide);
            // Id is read here although no write path supplies it.
            obj.Id = dr.toInt(Id);
            obj.Nome = dr.toString(Nome);
            obj.Ordem = dr.toInt(Ordem);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Status = dr.toInt(Status);
            // Sigla and Cor come back as strings, the same type they are written as.
            obj.Sigla = dr.toString(Sigla);
            obj.Cor = dr.toString(Cor);
            return obj;
        }

        public override OS_Situacao fillJoin(SqlDataReader dr)
        {
            // OS_Situacao has no joined records, so this returns the result of fill.
            return fill(dr);
        }

        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            // Id needs an ordinal because fill reads it. Without one it would be read from ordinal
            // 0.
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Ordem = SqlFunction.getIndex(() => Ordem, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Sigla = SqlFunction.getIndex(() => Sigla, dr, alias);
            Cor = SqlFunction.getIndex(() => Cor, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            // Delegates to buildIndex, so joined reads use the same eight ordinals under the given
            // alias.
            buildIndex(dr, alias);
        }

        public override string allFields(String alias = null)
        {
            // Selects all eight columns, including Id, so buildIndex can resolve every ordinal
            // that fill uses.
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => Ordem, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @",
                " + SqlField.get(() => Sigla, alias) + @",
                " + SqlField.get(() => Cor, alias) + @"
                ";
        }
    }
}
