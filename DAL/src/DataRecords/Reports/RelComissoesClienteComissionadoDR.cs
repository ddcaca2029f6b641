/*
 * Maps and writes rows of the RelComissoesClienteComissionado table. Each row pairs a sale with
 * the client who earned commission on it, the client on the sale, and the final value and
 * commission. buildIndex finds the sale columns through MovimentoDR, the commissioned client
 * through ClienteComissionadoDR under the fixed "Comissionado" alias, and the sale's client
 * through ClienteDR; fill then converts each found column into the entity. getParameters,
 * allInsert, allInsertValues, allUpdateValues and allFields each list the same eight columns in
 * the same order, so adding or renaming a column means editing all of them together with fill and
 * buildIndex.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;

using Util.Extensions;

namespace DAL.DataRecords.Reports
{
    public class RelComissoesClienteComissionadoDR : DataRecord<RelComissoesClienteComissionado>
    {
        /// <summary>
        /// buildIndex uses this alias for the commissioned client's code and name whatever alias
        /// the caller passes. That keeps those columns apart from the sale client's columns, which
        /// come from the same Cli_ForDR mapping.
        /// </summary>
        public string ALIAS_COMISSIONADO { get; } = "Comissionado";

        #region [Field's]

        public override string TABLE_NAME { get; } = "RelComissoesClienteComissionado";
        public override string TABLE_ALIAS { get; } = "RelComissoesClienteComissionado AS RelComissoesClienteComissionadoDR";

        /// <summary>
        /// Each int field holds the value SqlFunction.getIndex returned for its column; fill reads
        /// through them, so they are zero until buildIndex has run.
        /// </summary>
        public int Data;
        public int Sequencia;
        public int ClienteComissionadoCodigo;
        public int ClienteComissionadoNome;
        public int ClienteNome;
        public int ValorFinal;
        public int ComissaoFinal;
        public int CliForCodigo;
        #endregion

        #region [PK's]

        /// <summary>
        /// Key filter covers the sale (Data and Sequencia) and the commissioned client, so each row is told apart.
        /// </summary>
        public override string PK { get => $"{SqlFilter.equalOnlyField(() => Data)} AND {SqlFilter.equalOnlyField(() => Sequencia)} AND {SqlFilter.equalOnlyField(() => ClienteComissionadoCodigo)}"; }

        #endregion

        #region [Connection Class's]

        /// <summary>
        /// Two Cli_ForDR instances are kept so that buildIndex can look up each client's Codigo and
        /// Nome under a different alias.
        /// </summary>
        public Cli_ForDR ClienteComissionadoDR = new Cli_ForDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        public Cli_ForDR ClienteDR = new Cli_ForDR();

        #endregion

        #region [Fill, GetParameters]

        /// <summary>
        /// Parameter names come from SqlFilter.get on the same field expressions that
        /// allInsertValues uses, so each placeholder text matches its parameter. Client codes go
        /// out as BigInt to match the long that fill reads back, and Data goes out as DateTime.
        /// </summary>
        public override SqlParameter[] getParameters(RelComissoesClienteComissionado obj)
        {
            SqlParameter[] parms = new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Data), System.Data.SqlDbType.DateTime, obj.Data),
                SqlDbParameter.create(SqlFilter.get(() => Sequencia), System.Data.SqlDbType.Int, obj.Sequencia),
                SqlDbParameter.create(SqlFilter.get(() => ClienteComissionadoCodigo), System.Data.SqlDbType.BigInt, obj.ClienteComissionadoCodigo),
                SqlDbParameter.create(SqlFilter.get(() => ClienteComissionadoNome), System.Data.SqlDbType.VarChar, obj.ClienteComissionadoNome),
                SqlDbParameter.create(SqlFilter.get(() => CliForCodigo), System.Data.SqlDbType.BigInt, obj.CliForCodigo),
                SqlDbParameter.create(SqlFilter.get(() => ClienteNome), System.Data.SqlDbType.VarChar, obj.ClienteNome),
                SqlDbParameter.create(SqlFilter.get(() => ValorFinal), System.Data.SqlDbType.Decimal, obj.ValorFinal),
                SqlDbParameter.create(SqlFilter.get(() => ComissaoFinal), System.Data.SqlDbType.Decimal, obj.ComissaoFinal),
            };

            return parms;
        }

        public override string allInsert()
        {
            return ($@"
                    {SqlField.onlyField(() => Data)},
                    {SqlField.onlyField(() => Sequencia)},
                    {SqlField.onlyField(() => ClienteComissionadoCodigo)},
                    {SqlField.onlyField(() => ClienteComissionadoNome)},
                    {SqlField.onlyField(() => CliForCodigo)},
                    {SqlField.onlyField(() => ClienteNome)},
                    {SqlField.onlyField(() => ValorFinal)},
                    {SqlField.onlyField(() => ComissaoFinal)}
                    ");
        }

        public override string allInsertValues()
        {
            return ($@"
                    {SqlFilter.get(() => Data)},
                    {SqlFilter.get(() => Sequencia)},
                    {SqlFilter.get(() => ClienteComissionadoCodigo)},
                    {SqlFilter.get(() => ClienteComissionadoNome)},
                    {SqlFilter.get(() => CliForCodigo)},
                    {SqlFilter.get(() => ClienteNome)},
                    {SqlFilter.get(() => ValorFinal)},
                    {SqlFilter.get(() => ComissaoFinal)}
                    ");
        }

        /// <summary>
        /// The key columns Data, Sequencia and ClienteComissionadoCodigo appear in this list as
        /// well as in the PK filter, and both are built with SqlFilter.equalOnlyField.
        /// </summary>
        public override string allUpdateValues()
        {
            return ($@"
                    {SqlFilter.equalOnlyField(() => Data)},
                    {SqlFilter.equalOnlyField(() => Sequencia)},
                    {SqlFilter.equalOnlyField(() => ClienteComissionadoCodigo)},
                    {SqlFilter.equalOnlyField(() => ClienteComissionadoNome)},
                    {SqlFilter.equalOnlyField(() => CliForCodigo)},
                    {SqlFilter.equalOnlyField(() => ClienteNome)},
                    {SqlFilter.equalOnlyField(() => ValorFinal)},
                    {SqlFilter.equalOnlyField(() => ComissaoFinal)}
                    ");
        }

        /// <summary>
        /// Codes are read as long, names as strings and totals as decimals, the same types
        /// getParameters sends out as BigInt, VarChar and Decimal.
        /// </summary>
        public override RelComissoesClienteComissionado fill(SqlDataReader dr)
        {
            RelComissoesClienteComissionado obj = new RelComissoesClienteComissionado
            {
                Data = dr.toDateTime(Data),
                Sequencia = dr.toInt(Sequencia),
                ClienteComissionadoCodigo = dr.toLong(ClienteComissionadoCodigo),
                ClienteComissionadoNome = dr.toString(ClienteComissionadoNome),
                CliForCodigo = dr.toLong(CliForCodigo),
                ClienteNome = dr.toString(ClienteNome),
                ValorFinal = dr.toDecimal(ValorFinal),
                ComissaoFinal = dr.toDecimal(ComissaoFinal)
            };

            return obj;
        }

        public override RelComissoesClienteComissionado fillJoin(SqlDataReader dr)
        {
            RelComissoesClienteComissionado obj = fill(dr);

            return obj;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // For example, with alias "R", Data, Sequencia, the sale's client and the two totals
            // are looked up under "R", while the commissioned client's Codigo and Nome are looked
            // up under "Comissionado".
            Data = SqlFunction.getIndex(() => MovimentoDR.Data, dr, alias);
            Sequencia = SqlFunction.getIndex(() => MovimentoDR.Sequencia, dr, alias);
            ClienteComissionadoCodigo = SqlFunction.getIndex(() => ClienteComissionadoDR.Codigo, dr, ALIAS_COMISSIONADO);
            ClienteComissionadoNome = SqlFunction.getIndex(() => ClienteComissionadoDR.Nome, dr, ALIAS_COMISSIONADO);
            CliForCodigo = SqlFunction.getIndex(() => ClienteDR.Codigo, dr, alias);
            ClienteNome = SqlFunction.getIndex(() => ClienteDR.Nome, dr, alias);

            // ValorFinal and ComissaoFinal are found through this record's own field expressions
            // rather than through a related record's.
            ValorFinal = SqlFunction.getIndex(() => ValorFinal, dr, alias);
            ComissaoFinal = SqlFunction.getIndex(() => ComissaoFinal, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        #endregion

        #region [AllFields]

        public override string allFields(string alias = null)
        {
            return ($@"
                {SqlField.get(() => Data, alias)},
                {SqlField.get(() => Sequencia, alias)},
                {SqlField.get(() => ClienteComissionadoCodigo, alias)},
                {SqlField.get(() => ClienteComissionadoNome, alias)},
                {SqlField.get(() => CliForCodigo, alias)},
                {SqlField.get(() => ClienteNome, alias)},
                {SqlField.get(() => ValorFinal, alias)},
                {SqlField.get(() => ComissaoFinal, alias)},
                ");
        }

        #endregion
    }
}
