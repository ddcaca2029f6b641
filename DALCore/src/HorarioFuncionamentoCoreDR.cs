/*
 * Maps the HorarioFuncionamento entity to and from SQL text, parameters and data reader rows. The
 * int fields hold column ordinals, not data: buildIndex fills them from a reader, and fill then
 * reads each column at those positions. The same field lambdas give the column and parameter names
 * for the insert, update, select and key text, so one field list drives all of them. buildIndex
 * has to run on an instance before fill uses it for that reader's layout.
 */
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Each instance keeps the column positions of one result set, so it should not be shared
    /// between readers whose column layouts differ.
    /// </summary>
    public class HorarioFuncionamentoCoreDR : DALCore.Databases.DataRecord<HorarioFuncionamento>
    {
        /// <summary>
        /// Each field starts at 0 until buildIndex sets it, so calling fill before buildIndex reads
        /// column 0 for every property.
        /// </summary>
        public int Ide;
        public int Id;
        public int Filial__Codigo;
        public int DiaSemana;
        public int HorarioAbertura;
        public int HorarioFechamento;
        public int Modulo;
        public int Status;
        public int DataAlteracao;

        #region PK/PARAM/ALLINSERT/ALLUPDATE/
        /// <summary>
        /// Builds the key filter from Ide alone, with the same helper that allUpdateValues uses for
        /// its assignments.
        /// </summary>
        public override string PK
        {
            get { return SqlFilter.equalOnlyField(() => Ide); }
        }
        /// <summary>
        /// Builds one parameter per written column, named by SqlFilter.get. Those names match the
        /// placeholders that allInsertValues emits, so the two lists must change together. Id is
        /// left out here and in the insert and update lists, so it is only ever read.
        /// </summary>
        public override SqlParameter[] getParameters(HorarioFuncionamento obj)
        {
            SqlParameter[] parms = {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Filial__Codigo), SqlDbType.Int, obj.Filial__Codigo),
                SqlDbParameter.create(SqlFilter.get(() => DiaSemana), SqlDbType.Int, obj.DiaSemana),
                SqlDbParameter.create(SqlFilter.get(() => HorarioAbertura), SqlDbType.DateTime, obj.HorarioAbertura),
                SqlDbParameter.create(SqlFilter.get(() => HorarioFechamento), SqlDbType.DateTime, obj.HorarioFechamento),
                SqlDbParameter.create(SqlFilter.get(() => Modulo), SqlDbType.Int, obj.Modulo),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao)
                                          };
            return parms;
        }
        /// <summary>
        /// Column list for an INSERT. Its order must match allInsertValues position by position, or
        /// values land in the wrong columns.
        /// </summary>
        public override string allInsert() => "\r\n                    " +
                        SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Filial__Codigo) + @",
                    " + SqlField.onlyField(() => DiaSemana) + @",
                    " + SqlField.onlyField(() => HorarioAbertura) + @",
                    " + SqlField.onlyField(() => HorarioFechamento) + @",
                    " + SqlField.onlyField(() => Modulo) + @",
                    " + SqlField.onlyField(() => Status) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @"
                    ";
        /// <summary>
        /// Placeholder list in the same order as allInsert. The parameters come from getParameters.
        /// </summary>
        public override string allInsertValues() => "\r\n                    " +
                        SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Filial__Codigo) + @",
                    " + SqlFilter.get(() => DiaSemana) + @",
                    " + SqlFilter.get(() => HorarioAbertura) + @",
                    " + SqlFilter.get(() => HorarioFechamento) + @",
                    " + SqlFilter.get(() => Modulo) + @",
                    " + SqlFilter.get(() => Status) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @"
                    ";
        /// <summary>
        /// Assignment list for an UPDATE. It includes Ide, the same column that PK filters on.
        /// </summary>
        public override string allUpdateValues() => "\r\n                    " +
                        SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Filial__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => DiaSemana) + @",
                    " + SqlFilter.equalOnlyField(() => HorarioAbertura) + @",
                    " + SqlFilter.equalOnlyField(() => HorarioFechamento) + @",
                    " + SqlFilter.equalOnlyField(() => Modulo) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @"
                    ";
        #endregion
        #region FILL/BUILDINDEX/
        /// <summary>
        /// Reads one row using the positions stored by buildIndex. The converters take the ordinal,
        /// not a name, so a stale or unset position reads the wrong column.
        /// </summary>
        public override HorarioFuncionamento fill(SqlDataReader dr)
        {
            HorarioFuncionamento obj = new HorarioFuncionamento();
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Filial__Codigo = dr.toInt(Filial__Codigo);
            obj.DiaSemana = dr.toInt(DiaSemana);
            obj.HorarioAbertura = dr.toDateTime(HorarioAbertura);
            obj.HorarioFechamento = dr.toDateTime(HorarioFechamento);
            obj.Modulo = dr.toInt(Modulo);
            obj.Status = dr.toInt(Status);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            return obj;
        }
        /// <summary>
        /// This record has no joined data, so the join variant returns the plain mapping.
        /// </summary>
        public override HorarioFuncionamento fillJoin(SqlDataReader dr)
        {
            HorarioFuncionamento obj = fill(dr);

            return obj;
        }

        /// <summary>
        /// Looks up each column's position in the reader by its name, with the given alias, and
        /// stores it in the matching field for later fill calls on rows of the same reader.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Filial__Codigo = SqlFunction.getIndex(() => Filial__Codigo, dr, alias);
            DiaSemana = SqlFunction.getIndex(() => DiaSemana, dr, alias);
            HorarioAbertura = SqlFunction.getIndex(() => HorarioAbertura, dr, alias);
            HorarioFechamento = SqlFunction.getIndex(() => HorarioFechamento, dr, alias);
            Modulo = SqlFunction.getIndex(() => Modulo, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
        }
        /// <summary>
        /// Has no joined columns of its own, so it only indexes the base columns under the same
        /// alias.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }
        #endregion
        /// <summary>
        /// Select list of all nine columns, including Id, each qualified by the alias when one is
        /// given.
        /// </summary>
        public override string allFields(string alias = null) => "\r\n                " +
                  SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Filial__Codigo, alias) + @",
                " + SqlField.get(() => DiaSemana, alias) + @",
                " + SqlField.get(() => HorarioAbertura, alias) + @",
                " + SqlField.get(() => HorarioFechamento, alias) + @",
                " + SqlField.get(() => Modulo, alias) + @",
                " + SqlField.get(() => Status, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @"
                ";

        public override string TABLE_NAME { get; } = "HorarioFuncionamento";
        /// <summary>
        /// Gives the table the alias "HorarioFuncionamentoCoreDR" for use in FROM clauses.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "HorarioFuncionamento AS HorarioFuncionamentoCoreDR";
    }
}
