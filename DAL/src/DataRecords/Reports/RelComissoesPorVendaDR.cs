/*
 * Maps rows of a per-sale commission query into RelComissoesPorVenda objects. buildIndex finds
 * each column's position in the reader, mostly through members of the nested salesperson, movement
 * and customer records. fill then reads the current row at those positions. The join variants only
 * delegate, since the report is a flat row. The position fields default to 0, so buildIndex has to
 * run before fill.
 */
using System;
using System.Data.SqlClient;
using Entity.Reports;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

namespace DAL.DataRecords.Reports
{
    public class RelComissoesPorVendaDR : DataRecord<RelComissoesPorVenda>
    {
		public FuncionarioDR VendedorDR = new FuncionarioDR();
		public MovimentoDR MovimentoDR = new MovimentoDR();
		public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
		public Cli_ForDR ClienteDR = new Cli_ForDR();

		/// <summary>
		/// Column positions in the reader, not values; fill passes each one to the matching dr.toX
		/// conversion.
		/// </summary>
		public Int32 Data;
		public Int32 Sequencia;
		public Int32 Vendedor_Codigo;
		public Int32 Vendedor_Nome;
		public Int32 Cliente_Nome;
		public Int32 Valor_Final;
		public Int32 Comissao_Final;

		public Int32 Cli_For__Codigo;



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

        public override SqlParameter[] getParameters(RelComissoesPorVenda obj)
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
		/// Converts the current row: Data becomes DateTime, Sequencia and Vendedor_Codigo become
		/// int, the names become string, the sale and commission amounts become decimal, and the
		/// customer code becomes long.
		/// </summary>
		public override RelComissoesPorVenda fill(SqlDataReader dr)
        {
            RelComissoesPorVenda RelComissoesPorVenda = new RelComissoesPorVenda()
            {
				Data = dr.toDateTime(Data),
                Sequencia = dr.toInt(Sequencia),
				Vendedor_Codigo = dr.toInt(Vendedor_Codigo),
				Vendedor_Nome = dr.toString(Vendedor_Nome),
				Cliente_Nome = dr.toString(Cliente_Nome),
				Valor_Final = dr.toDecimal(Valor_Final),
				Comissao_Final = dr.toDecimal(Comissao_Final),
                Cli_For__Codigo = dr.toLong(Cli_For__Codigo),
            };

            return RelComissoesPorVenda;
        }


        public override RelComissoesPorVenda fillJoin(SqlDataReader dr)
        {

            RelComissoesPorVenda RelComissoesPorVenda = fill(dr);

            return RelComissoesPorVenda;
        }

		#endregion

		#region Index

		/// <summary>
		/// Data and Sequencia come through MovimentoDR, the salesperson code and name through
		/// VendedorDR, and the customer name and code through ClienteDR. Valor_Final and
		/// Comissao_Final are looked up through this record's own members.
		/// </summary>
		public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Data = SqlFunction.getIndex(() => MovimentoDR.Data, dr, alias);
            Sequencia = SqlFunction.getIndex(() => MovimentoDR.Sequencia, dr, alias);
			Vendedor_Codigo = SqlFunction.getIndex(() => VendedorDR.Codigo, dr, alias);
			Vendedor_Nome = SqlFunction.getIndex(() => VendedorDR.Nome, dr, alias);
			Cliente_Nome = SqlFunction.getIndex(() => ClienteDR.Nome, dr, alias);
			Valor_Final = SqlFunction.getIndex(() => Valor_Final, dr, alias);
			Comissao_Final = SqlFunction.getIndex(() => Comissao_Final, dr, alias);
            Cli_For__Codigo = SqlFunction.getIndex(() => ClienteDR.Codigo, dr, alias);
        }

        /// <summary>
        /// No nested objects are filled, so the join index is the same as the flat one.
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
