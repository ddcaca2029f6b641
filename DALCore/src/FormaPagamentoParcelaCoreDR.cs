/*
 * Maps FormaPagamentoParcela entities to and from one SQL table. For writes it builds the column
 * list, value placeholders, update assignments and typed parameters. For reads it stores each
 * column's ordinal in the reader, then copies values by those ordinals into a new entity. The
 * lambdas such as () => Ide pass a field's name to the SqlField, SqlFilter and SqlFunction
 * helpers, which build the SQL text from it. buildIndex must run against a reader before fill,
 * because fill reads only the ordinals it stored.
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
    public class FormaPagamentoParcelaCoreDR : DataRecord<FormaPagamentoParcela> {
        /// <summary>
        /// After buildIndex this holds the ordinal of the Ide column, not a key value; every int
        /// field here works the same way and stays 0 until indexed.
        /// </summary>
        public int Ide;

        /// <summary>
        /// Id is indexed, selected and filled but appears in none of the write members, so inserts
        /// and updates never send it.
        /// </summary>
        public int Id;

        public int FormaPagamento__Ide;

        public int Parcela;

        public int JurosTipo;

        public int JurosPerc;

        public int JurosValor;

        public int ImprimirResumoTicket;

        public int DataAlteracao;

        public int Status;

        /// <summary>
        /// The row key condition is built on Ide alone, so Id plays no part in identifying a row.
        /// </summary>
        public override string PK {
            get {
                return SqlFilter.equalOnlyField(() => Ide);
            }
        }

        /// <summary>
        /// One typed parameter per written column, nine in all and none for Id, each named with the
        /// same SqlFilter.get text that allInsertValues places in the statement so names and
        /// placeholders match. Both Ide columns go as UniqueIdentifier, the juros amounts as
        /// Decimal and ImprimirResumoTicket as Bit.
        /// </summary>
        public override SqlParameter[] getParameters(FormaPagamentoParcela obj) {
            SqlParameter[] result = new SqlParameter[]{
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => FormaPagamento__Ide), SqlDbType.UniqueIdentifier, obj.FormaPagamento__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Parcela), SqlDbType.Int, obj.Parcela),
                SqlDbParameter.create(SqlFilter.get(() => JurosTipo), SqlDbType.Int, obj.JurosTipo),
                SqlDbParameter.create(SqlFilter.get(() => JurosPerc), SqlDbType.Decimal, obj.JurosPerc),
                SqlDbParameter.create(SqlFilter.get(() => JurosValor), SqlDbType.Decimal, obj.JurosValor),
                SqlDbParameter.create(SqlFilter.get(() => ImprimirResumoTicket), SqlDbType.Bit, obj.ImprimirResumoTicket),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status)
            };

            return result;
        }

        /// <summary>
        /// Same nine columns in the same order as allInsertValues, so each column pairs with its
        /// placeholder; a new column must be added to getParameters, allInsert, allInsertValues and
        /// allUpdateValues together.
        /// </summary>
        public override string allInsert() {
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => FormaPagamento__Ide) + @",
                    " + SqlField.onlyField(() => Parcela) + @",
                    " + SqlField.onlyField(() => JurosTipo) + @",
                    " + SqlField.onlyField(() => JurosPerc) + @",
                    " + SqlField.onlyField(() => JurosValor) + @",
                    " + SqlField.onlyField(() => ImprimirResumoTicket) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }

        public override string allInsertValues() {
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => FormaPagamento__Ide) + @",
                    " + SqlFilter.get(() => Parcela) + @",
                    " + SqlFilter.get(() => JurosTipo) + @",
                    " + SqlFilter.get(() => JurosPerc) + @",
                    " + SqlFilter.get(() => JurosValor) + @",
                    " + SqlFilter.get(() => ImprimirResumoTicket) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }

        /// <summary>
        /// One comma-separated assignment per written column, Ide included.
        /// </summary>
        public override string allUpdateValues() {
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => FormaPagamento__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Parcela) + @",
                    " + SqlFilter.equalOnlyField(() => JurosTipo) + @",
                    " + SqlFilter.equalOnlyField(() => JurosPerc) + @",
                    " + SqlFilter.equalOnlyField(() => JurosValor) + @",
                    " + SqlFilter.equalOnlyField(() => ImprimirResumoTicket) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Builds a fresh entity from the current row, reading each column at the ordinal
        /// buildIndex stored, with toGuid for the two Ide columns, toDecimal for the juros amounts
        /// and toBool for the bit flag.
        /// </summary>
        public override FormaPagamentoParcela fill(SqlDataReader dr) {
            FormaPagamentoParcela result = new FormaPagamentoParcela();

            result.Ide = dr.toGuid(Ide);

            result.Id = dr.toInt(Id);

            result.FormaPagamento__Ide = dr.toGuid(FormaPagamento__Ide);

            result.Parcela = dr.toInt(Parcela);

            result.JurosTipo = dr.toInt(JurosTipo);

            result.JurosPerc = dr.toDecimal(JurosPerc);

            result.JurosValor = dr.toDecimal(JurosValor);

            result.ImprimirResumoTicket = dr.toBool(ImprimirResumoTicket);

            result.DataAlteracao = dr.toDateTime(DataAlteracao);

            result.Status = dr.toInt(Status);

            return result;
        }

        /// <summary>
        /// No joined tables are read, so the join path gives the same entity as fill.
        /// </summary>
        public override FormaPagamentoParcela fillJoin(SqlDataReader dr) {
            FormaPagamentoParcela result = fill(dr);

            return result;
        }

        /// <summary>
        /// Looks up each column's ordinal by name, passing the optional alias, and stores it in the
        /// matching field; run once per result set before fill.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null) {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);

            Id = SqlFunction.getIndex(() => Id, dr, alias);

            FormaPagamento__Ide = SqlFunction.getIndex(() => FormaPagamento__Ide, dr, alias);

            Parcela = SqlFunction.getIndex(() => Parcela, dr, alias);

            JurosTipo = SqlFunction.getIndex(() => JurosTipo, dr, alias);

            JurosPerc = SqlFunction.getIndex(() => JurosPerc, dr, alias);

            JurosValor = SqlFunction.getIndex(() => JurosValor, dr, alias);

            ImprimirResumoTicket = SqlFunction.getIndex(() => ImprimirResumoTicket, dr, alias);

            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);

            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null) {
            this.buildIndex(dr, alias);
        }

        /// <summary>
        /// Unlike the write members this list includes Id, so selected rows can fill every entity
        /// property.
        /// </summary>
        public override string allFields(string alias = null) {
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => FormaPagamento__Ide, alias) + @",
                " + SqlField.get(() => Parcela, alias) + @",
                " + SqlField.get(() => JurosTipo, alias) + @",
                " + SqlField.get(() => JurosPerc, alias) + @",
                " + SqlField.get(() => JurosValor, alias) + @",
                " + SqlField.get(() => ImprimirResumoTicket, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }

        public override string TABLE_NAME { get; } = "FormaPagamentoParcela";

        public override string TABLE_ALIAS { get; } = "FormaPagamentoParcela AS FormaPagamentoParcelaCoreDR";
    }
}
