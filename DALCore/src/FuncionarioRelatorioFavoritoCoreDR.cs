/*
 * Maps rows of the FuncionarioRelatorioFavorito table to FuncionarioRelatorioFavorito entities and
 * back through the DataRecord overrides. The public int fields hold column positions found by
 * buildIndex and also serve as lambda targets for the SqlField, SqlFilter and SqlFunction helpers
 * that produce column names and placeholders. Reading needs buildIndex on the reader, using the
 * alias used in allFields, before fill runs per row. Writing pairs getParameters with the insert
 * or update text, all drawn from the same six fields.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;

namespace DALCore.DataRecords
{	
    public class FuncionarioRelatorioFavoritoCoreDR : DataRecord<FuncionarioRelatorioFavorito>
    {
        public override string TABLE_NAME { get; } = "FuncionarioRelatorioFavorito";
        /// <summary>
        /// Pairs the table with the alias FuncionarioRelatorioFavoritoCoreDR, the class's own name.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "FuncionarioRelatorioFavorito AS FuncionarioRelatorioFavoritoCoreDR";

        /// <summary>
        /// Column positions set by buildIndex; until it runs each is 0, and fill would read column
        /// 0 for every property.
        /// </summary>
        public int Ide;
        public int Id;
        /// <summary>
        /// Funcionario__Ide and CustomReport__Ide hold Guid values: they are sent as
        /// UniqueIdentifier and read back with toGuid.
        /// </summary>
        public int Funcionario__Ide;
        public int RelatorioId;
        public int CustomReport__Ide;
        public int DataAlteracao;
        public int Status;
        /// <summary>
        /// A row is identified by Ide alone.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        // Acoes de CRUD
        public override SqlParameter[] getParameters(FuncionarioRelatorioFavorito obj)
        {
            // Parameter names come from SqlFilter.get, the same call that writes the placeholders
            // in allInsertValues and allUpdateValues, so they match; RelatorioId is the only Int
            // key sent, the others are UniqueIdentifier.
            SqlParameter[] parameters = {

                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Funcionario__Ide), SqlDbType.UniqueIdentifier, obj.Funcionario__Ide),
                SqlDbParameter.create(SqlFilter.get(() => RelatorioId), SqlDbType.Int, obj.RelatorioId),
                SqlDbParameter.create(SqlFilter.get(() => CustomReport__Ide), SqlDbType.UniqueIdentifier, obj.CustomReport__Ide),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status)
            };
            return parameters;
        }

        /// <summary>
        /// Insert column list; its order must match allInsertValues entry for entry, and the final
        /// entry has no trailing comma.
        /// </summary>
        public override string allInsert() => @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Funcionario__Ide) + @",
                    " + SqlField.onlyField(() => RelatorioId) + @",
                    " + SqlField.onlyField(() => CustomReport__Ide) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";

        public override string allInsertValues() => @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Funcionario__Ide) + @",
                    " + SqlFilter.get(() => RelatorioId) + @",
                    " + SqlFilter.get(() => CustomReport__Ide) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";

        /// <summary>
        /// Update assignments for the same six columns, Ide included.
        /// </summary>
        public override string allUpdateValues() => @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Funcionario__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => RelatorioId) + @",
                    " + SqlFilter.equalOnlyField(() => CustomReport__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";

        /// <summary>
        /// Reads each column at the position buildIndex stored, so the reader must share the layout
        /// of the one indexed.
        /// </summary>
        public override FuncionarioRelatorioFavorito fill(SqlDataReader dr)
        {
            var obj = new FuncionarioRelatorioFavorito();
            obj.Ide = dr.toGuid(Ide);
            obj.Funcionario__Ide = dr.toGuid(Funcionario__Ide);
            obj.RelatorioId = dr.toInt(RelatorioId);
            obj.CustomReport__Ide = dr.toGuid(CustomReport__Ide);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);

            return obj;
        }

        /// <summary>
        /// No joined data is read; a join read returns the plain fill result.
        /// </summary>
        public override FuncionarioRelatorioFavorito fillJoin(SqlDataReader dr) => fill(dr);

        /// <summary>
        /// Finds each column's position in dr, with alias passed to getIndex; must run before fill
        /// on that reader.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Funcionario__Ide = SqlFunction.getIndex(() => Funcionario__Ide, dr, alias);
            RelatorioId = SqlFunction.getIndex(() => RelatorioId, dr, alias);
            CustomReport__Ide = SqlFunction.getIndex(() => CustomReport__Ide, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        /// <summary>
        /// Join indexing is the same as plain indexing with the given alias.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null) => buildIndex(dr, alias);

        /// <summary>
        /// Select list of the same six columns buildIndex looks up, each qualified through
        /// SqlField.get with alias.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Funcionario__Ide, alias) + @",
                " + SqlField.get(() => RelatorioId, alias) + @",
                " + SqlField.get(() => CustomReport__Ide, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }
    }
}
