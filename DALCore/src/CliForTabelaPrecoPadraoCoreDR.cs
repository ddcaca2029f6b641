/*
 * Maps rows of the CliForTabelaPrecoPadrao table to CliForTabelaPrecoPadrao entities and back, and
 * can also read a joined TabelaPreco row in the same pass. Its int fields hold reader column
 * ordinals: buildIndex resolves them, then fill reads the row through them. For joined reads,
 * buildIndexJoin resolves ordinals for this record and for the nested TabelaPrecoCoreDR, and
 * fillJoin builds the entity with fill and attaches the TabelaPreco read by that nested record.
 * The INSERT, VALUES and SET fragments cover six columns and leave out Id.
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
    /// Data Record da Tabela do Banco CliForTabelaPrecoPadrao
    /// </summary>
    public class CliForTabelaPrecoPadraoCoreDR : DataRecord<CliForTabelaPrecoPadrao>
    {
        public override string TABLE_NAME { get; } = "CliForTabelaPrecoPadrao";
        /// <summary>
        /// Table reference aliased to the class name for FROM clauses.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "CliForTabelaPrecoPadrao AS CliForTabelaPrecoPadraoCoreDR";
        /// <summary>
        /// These ints are column ordinals, not values; each stays 0 until buildIndex runs.
        /// </summary>
        public int Ide;
        public int Id;
        public int CliFor__Ide;
        /// <summary>
        /// Nested record holding the joined price table's ordinals; one instance per record, so its
        /// ordinals serve every row read from the same reader.
        /// </summary>
        public TabelaPrecoCoreDR TabelaPrecoDR = new TabelaPrecoCoreDR();
        public int TabelaPreco__Ide;
        public int Margem;
        public int DataAlteracao;
        public int Status;
        /// <summary>
        /// Primary-key condition: equality on Ide.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => this.Ide);
        /// <summary>
        /// Creates parameters from the entity's values, with Margem as Decimal and the Ide keys as
        /// UniqueIdentifier; Id gets a parameter too, though none of the insert or update fragments
        /// below names it.
        /// </summary>
        public override SqlParameter[] getParameters(CliForTabelaPrecoPadrao obj)
        {
            SqlParameter[] p =
            {
                SqlDbParameter.create(SqlFilter.get(() => this.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.Id), System.Data.SqlDbType.Int, obj.Id),
                SqlDbParameter.create(SqlFilter.get(() => this.CliFor__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.CliFor__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.TabelaPreco__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.TabelaPreco__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.Margem), System.Data.SqlDbType.Decimal, obj.Margem),
                SqlDbParameter.create(SqlFilter.get(() => this.DataAlteracao), System.Data.SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => this.Status), System.Data.SqlDbType.Int, obj.Status),
            };
            return p;
        }
        /// <summary>
        /// INSERT column list of six columns without Id; its order must match allInsertValues one
        /// for one.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => this.Ide) + @",
                    " + SqlField.onlyField(() => this.CliFor__Ide) + @",
                    " + SqlField.onlyField(() => this.TabelaPreco__Ide) + @",
                    " + SqlField.onlyField(() => this.Margem) + @",
                    " + SqlField.onlyField(() => this.DataAlteracao) + @",
                    " + SqlField.onlyField(() => this.Status) + @"
                    ";
        }
        /// <summary>
        /// Placeholders in the same order as allInsert.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => this.Ide) + @",
                    " + SqlFilter.get(() => this.CliFor__Ide) + @",
                    " + SqlFilter.get(() => this.TabelaPreco__Ide) + @",
                    " + SqlFilter.get(() => this.Margem) + @",
                    " + SqlFilter.get(() => this.DataAlteracao) + @",
                    " + SqlFilter.get(() => this.Status) + @"
                    ";
        }
        /// <summary>
        /// SET pairs for the six written columns, Ide among them.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => this.Ide) + @",
                    " + SqlFilter.equalOnlyField(() => this.CliFor__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => this.TabelaPreco__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => this.Margem) + @",
                    " + SqlFilter.equalOnlyField(() => this.DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => this.Status) + @"
                    ";
        }
        /// <summary>
        /// Reads the current row through the ordinals from buildIndex; Margem is converted as
        /// decimal and DataAlteracao as DateTime.
        /// </summary>
        public override CliForTabelaPrecoPadrao fill(SqlDataReader dr)
        {
            CliForTabelaPrecoPadrao cliFortabelaprecopadrao = new CliForTabelaPrecoPadrao();
            cliFortabelaprecopadrao.Ide = dr.toGuid(this.Ide);
            cliFortabelaprecopadrao.Id = dr.toInt(this.Id);
            cliFortabelaprecopadrao.CliFor__Ide = dr.toGuid(this.CliFor__Ide);
            cliFortabelaprecopadrao.TabelaPreco__Ide = dr.toGuid(this.TabelaPreco__Ide);
            cliFortabelaprecopadrao.Margem = dr.toDecimal(this.Margem);
            cliFortabelaprecopadrao.DataAlteracao = dr.toDateTime(this.DataAlteracao);
            cliFortabelaprecopadrao.Status = dr.toInt(this.Status);
            return cliFortabelaprecopadrao;
        }
        /// <summary>
        /// Requires buildIndexJoin on this reader first; if only buildIndex ran, the nested
        /// record's ordinals are still 0 and TabelaPreco is read from column 0.
        /// </summary>
        public override CliForTabelaPrecoPadrao fillJoin(SqlDataReader dr)
        {
            CliForTabelaPrecoPadrao cliFortabelaprecopadrao = fill(dr);
            // The nested record reads its columns from the same row, so the query must select the
            // price table's columns alongside this table's.
            cliFortabelaprecopadrao.TabelaPreco = TabelaPrecoDR.fill(dr);
            return cliFortabelaprecopadrao;
        }
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            this.Ide = SqlFunction.getIndex(() => this.Ide, dr, alias);
            this.Id = SqlFunction.getIndex(() => this.Id, dr, alias);
            this.CliFor__Ide = SqlFunction.getIndex(() => this.CliFor__Ide, dr, alias);
            this.TabelaPreco__Ide = SqlFunction.getIndex(() => this.TabelaPreco__Ide, dr, alias);
            this.Margem = SqlFunction.getIndex(() => this.Margem, dr, alias);
            this.DataAlteracao = SqlFunction.getIndex(() => this.DataAlteracao, dr, alias);
            this.Status = SqlFunction.getIndex(() => this.Status, dr, alias);
        }
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // This record's ordinals use the given alias.
            this.buildIndex(dr, alias);
            // The nested lookup gets no alias, so the joined columns are found by plain name
            // whatever alias was passed for this record.
            TabelaPrecoDR.buildIndex(dr);
        }
        /// <summary>
        /// Lists only this table's seven columns; the joined price table's columns are not added
        /// here and have to come from elsewhere in the query.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => this.Ide, alias) + @",
                " + SqlField.get(() => this.Id, alias) + @",
                " + SqlField.get(() => this.CliFor__Ide, alias) + @",
                " + SqlField.get(() => this.TabelaPreco__Ide, alias) + @",
                " + SqlField.get(() => this.Margem, alias) + @",
                " + SqlField.get(() => this.DataAlteracao, alias) + @",
                " + SqlField.get(() => this.Status, alias) + @"
                ";
        }
    }
}
