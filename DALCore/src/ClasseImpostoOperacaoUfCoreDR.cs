/*
 * Maps rows of the ClasseImpostoOperacaoUf table to and from ClasseImpostoOperacaoUf entities
 * through SQL Server. The int fields named after columns do not hold row data: buildIndex stores
 * each column's ordinal in them, and fill uses those ordinals to read the current row, so
 * buildIndex must run on a reader before fill. The SQL-building methods pass lambdas over the same
 * fields to the SqlField, SqlFilter and SqlDbParameter helpers, so each field stands for one
 * column in every statement fragment and parameter.
 */
using System;
using System.Data.SqlClient;
using Entity;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Data Record da Tabela do Banco ClasseImpostoOperacaoUf
    /// </summary>
    public class ClasseImpostoOperacaoUfCoreDR : DataRecord<ClasseImpostoOperacaoUf>
    {
        public override string TABLE_NAME { get; } = "ClasseImpostoOperacaoUf";
        /// <summary>
        /// Table reference with an alias equal to the class name, for use in FROM clauses.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "ClasseImpostoOperacaoUf AS ClasseImpostoOperacaoUfCoreDR";
        /// <summary>
        /// Each int below is a reader column ordinal set by buildIndex; before that call every one
        /// is 0, the int default, so fill would read column 0 for all of them.
        /// </summary>
        public int ClasseImpostoOperacao__Ide;
        public int Uf;
        public int DataAlteracao;
        public int Status;
        public int Ide;
        public int Id;
        /// <summary>
        /// Primary-key condition: an equality fragment on Ide, not on the int Id.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => this.Ide);
        /// <summary>
        /// Builds one parameter per written column from the entity, with Ide values as
        /// UniqueIdentifier and Uf as VarChar; Id gets no parameter, so it is only ever read back.
        /// </summary>
        public override SqlParameter[] getParameters(ClasseImpostoOperacaoUf obj)
        {
            SqlParameter[] p =
            {
                SqlDbParameter.create(SqlFilter.get(() => this.ClasseImpostoOperacao__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.ClasseImpostoOperacao__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.Uf), System.Data.SqlDbType.VarChar, obj.Uf),
                SqlDbParameter.create(SqlFilter.get(() => this.DataAlteracao), System.Data.SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => this.Status), System.Data.SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get(() => this.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
            };
            return p;
        }
        /// <summary>
        /// Column list for INSERT; it must keep the same five columns in the same order as
        /// allInsertValues, or values land in the wrong columns.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => this.ClasseImpostoOperacao__Ide) + @",
                    " + SqlField.onlyField(() => this.Uf) + @",
                    " + SqlField.onlyField(() => this.DataAlteracao) + @",
                    " + SqlField.onlyField(() => this.Status) + @",
                    " + SqlField.onlyField(() => this.Ide) + @"
                    ";
        }
        /// <summary>
        /// Parameter placeholders matching allInsert one for one and the names created in
        /// getParameters.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => this.ClasseImpostoOperacao__Ide) + @",
                    " + SqlFilter.get(() => this.Uf) + @",
                    " + SqlFilter.get(() => this.DataAlteracao) + @",
                    " + SqlFilter.get(() => this.Status) + @",
                    " + SqlFilter.get(() => this.Ide) + @"
                    ";
        }
        /// <summary>
        /// SET list of column-equals-parameter pairs for all five written columns, Ide included.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => this.ClasseImpostoOperacao__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => this.Uf) + @",
                    " + SqlFilter.equalOnlyField(() => this.DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => this.Status) + @",
                    " + SqlFilter.equalOnlyField(() => this.Ide) + @"
                    ";
        }
        /// <summary>
        /// Builds a new entity from the current reader row, converting each column found at the
        /// stored ordinal to the entity's type; the six reads here match the six ordinals set in
        /// buildIndex.
        /// </summary>
        public override ClasseImpostoOperacaoUf fill(SqlDataReader dr)
        {
            ClasseImpostoOperacaoUf classeimpostooperacaouf = new ClasseImpostoOperacaoUf();
            classeimpostooperacaouf.ClasseImpostoOperacao__Ide = dr.toGuid(this.ClasseImpostoOperacao__Ide);
            classeimpostooperacaouf.Uf = dr.toString(this.Uf);
            classeimpostooperacaouf.DataAlteracao = dr.toDateTime(this.DataAlteracao);
            classeimpostooperacaouf.Status = dr.toInt(this.Status);
            classeimpostooperacaouf.Ide = dr.toGuid(this.Ide);
            classeimpostooperacaouf.Id = dr.toInt(this.Id);
            return classeimpostooperacaouf;
        }
        /// <summary>
        /// No joined tables here, so the join variant returns exactly what fill returns.
        /// </summary>
        public override ClasseImpostoOperacaoUf fillJoin(SqlDataReader dr)
        {
            ClasseImpostoOperacaoUf classeimpostooperacaouf = fill(dr);
            return classeimpostooperacaouf;
        }
        /// <summary>
        /// The alias is passed to every lookup so columns selected with an alias prefix still
        /// resolve; call once per reader, before any fill.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            this.ClasseImpostoOperacao__Ide = SqlFunction.getIndex(() => this.ClasseImpostoOperacao__Ide, dr, alias);
            this.Uf = SqlFunction.getIndex(() => this.Uf, dr, alias);
            this.DataAlteracao = SqlFunction.getIndex(() => this.DataAlteracao, dr, alias);
            this.Status = SqlFunction.getIndex(() => this.Status, dr, alias);
            this.Ide = SqlFunction.getIndex(() => this.Ide, dr, alias);
            this.Id = SqlFunction.getIndex(() => this.Id, dr, alias);
        }
        /// <summary>
        /// Nothing to join, so only this record's own ordinals are resolved.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
        }
        /// <summary>
        /// SELECT list of all six columns, Id included, each qualified by the optional alias.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => this.ClasseImpostoOperacao__Ide, alias) + @",
                " + SqlField.get(() => this.Uf, alias) + @",
                " + SqlField.get(() => this.DataAlteracao, alias) + @",
                " + SqlField.get(() => this.Status, alias) + @",
                " + SqlField.get(() => this.Ide, alias) + @",
                " + SqlField.get(() => this.Id, alias) + @"
                ";
        }
    }
}
