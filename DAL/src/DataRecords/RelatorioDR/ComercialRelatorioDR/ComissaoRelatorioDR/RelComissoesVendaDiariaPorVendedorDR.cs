/*
 * Maps rows of a daily commission-per-salesperson query into
 * ComissoesVendaDiariaPorVendedorRelatorio objects. buildIndex finds where each output column sits
 * in the SqlDataReader and stores that position in an Int32 field. fill then reads the current row
 * at those positions and converts each value to its target type. The position fields start at 0,
 * so buildIndex (or buildIndexJoin) must run on the reader before fill; otherwise every value
 * would be read from the first column. The join variants delegate to the flat ones because the
 * report is a single flat row.
 */
using System;
using System.Data.SqlClient;
using Entity.Reports;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Entity.Reports.ComercialRelatorio.ComissaoRelatorio;

namespace DAL.DataRecords.RelatorioDR.ComercialRelatorioDR.ComissaoRelatorioDR
{
    public class RelComissoesVendaDiariaPorVendedorDR : DataRecord<ComissoesVendaDiariaPorVendedorRelatorio>
    {
		/// <summary>
		/// Nested records that the buildIndex lambdas point at, so that a column such as the
		/// movement date or the salesperson name is named through the record that owns it.
		/// </summary>
		public FuncionarioDR VendedorDR = new FuncionarioDR();
		public MovimentoDR MovimentoDR = new MovimentoDR();
		public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
		public Cli_ForDR ClienteDR = new Cli_ForDR();

		/// <summary>
		/// These hold column positions in the reader, not data: buildIndex sets each one and fill
		/// passes it to the matching dr.toX conversion.
		/// </summary>
		public Int32 Data;
		public Int32 Vendedor_Codigo;
		public Int32 Vendedor_Nome;
		public Int32 Cliente_Nome;
		public Int32 Valor_Final;
		public Int32 Comissao_Final;

		/// <summary>
		/// Position of the customer code column, found through ClienteDR.Codigo and read as a long;
		/// ClientesAtendidos is found through this record's own member.
		/// </summary>
		public Int32 Cli_For__Codigo;
		public Int32 ClientesAtendidos;

		#region Propriedades

		public override string TABLE_NAME
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string TABLE_ALIAS
        {
            get { throw new NotImplementedException(); }
        }

        public override string PK
        {
            get { throw new NotImplementedException(); }
        }
        #endregion

        #region Parameters

        public override SqlParameter[] getParameters(ComissoesVendaDiariaPorVendedorRelatorio obj)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region SQL

        public override string allInsert()
        {
            throw new NotImplementedException();
        }

        public override string allInsertValues()
        {
            throw new NotImplementedException();
        }

        public override string allUpdateValues()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Read

        /// <summary>
        /// Reads the current row at the positions found by buildIndex: Data becomes DateTime, the
        /// codes and ClientesAtendidos become int, the names become string, the sale and commission
        /// amounts become decimal and the customer code becomes long.
        /// </summary>
        public override ComissoesVendaDiariaPorVendedorRelatorio fill(SqlDataReader dr)
        {
            ComissoesVendaDiariaPorVendedorRelatorio ComissoesVendaDiariaPorVendedorRelatorio = new ComissoesVendaDiariaPorVendedorRelatorio()
            {
				Data = dr.toDateTime(Data),
				Vendedor_Codigo = dr.toInt(Vendedor_Codigo),
				Vendedor_Nome = dr.toString(Vendedor_Nome),
				Cliente_Nome = dr.toString(Cliente_Nome),
				Valor_Final = dr.toDecimal(Valor_Final),
				Comissao_Final = dr.toDecimal(Comissao_Final),
                Cli_For__Codigo = dr.toLong(Cli_For__Codigo),
				ClientesAtendidos = dr.toInt(ClientesAtendidos),

			};

            return ComissoesVendaDiariaPorVendedorRelatorio;
        }


        /// <summary>
        /// The report has no joined sub-objects, so the join variant returns the same flat object
        /// as fill.
        /// </summary>
        public override ComissoesVendaDiariaPorVendedorRelatorio fillJoin(SqlDataReader dr)
        {

            ComissoesVendaDiariaPorVendedorRelatorio ComissoesVendaDiariaPorVendedorRelatorio = fill(dr);

            return ComissoesVendaDiariaPorVendedorRelatorio;
        }

        #endregion

        #region Index

        /// <summary>
        /// The positions depend on the column layout of the result set, so this must be called with
        /// the reader whose rows fill will read. Date comes through MovimentoDR, the salesperson
        /// through VendedorDR and the customer through ClienteDR.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Data = SqlFunction.getIndex(() => MovimentoDR.Data, dr, alias);
			Vendedor_Codigo = SqlFunction.getIndex(() => VendedorDR.Codigo, dr, alias);
			Vendedor_Nome = SqlFunction.getIndex(() => VendedorDR.Nome, dr, alias);
			Cliente_Nome = SqlFunction.getIndex(() => ClienteDR.Nome, dr, alias);
			// Valor_Final and Comissao_Final are looked up through this record's own members,
			// while the columns above are looked up through the nested records.
			Valor_Final = SqlFunction.getIndex(() => Valor_Final, dr, alias);
			Comissao_Final = SqlFunction.getIndex(() => Comissao_Final, dr, alias);
            Cli_For__Codigo = SqlFunction.getIndex(() => ClienteDR.Codigo, dr, alias);
			ClientesAtendidos = SqlFunction.getIndex(() => ClientesAtendidos, dr, alias);
		}

		/// <summary>
		/// Join indexing needs nothing beyond the flat columns, so it reuses buildIndex.
		/// </summary>
		public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }



        #endregion

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }
    }
}
