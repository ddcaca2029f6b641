/*
 * Reads loan-measurement note rows. Each row combines a measurement item, its movement product,
 * the movement, the loan movement, the loan customer, the product with its grade, colour and size,
 * and the branch. selectFields and joinFields give the SQL column list and join clause that a
 * caller puts into its query. After the query runs, buildIndexJoin finds each nested record's
 * columns in the reader, and fillJoin builds the report object with one sub-object per record from
 * the same row. All three steps name the same set of records, so a record added to one must be
 * added to the others, or fillJoin would read columns that were never selected or indexed.
 */
using System;
using System.Data.SqlClient;
using Entity.Reports;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Entity;

namespace DAL.DataRecords.RelatorioDR
{
    public class EmprestimoMedicaoNotaRelatorioDR : DataRecord<EmprestimoMedicaoNotaRelatorio>
    {
		/// <summary>
		/// One instance per table: each keeps the column positions that buildIndexJoin stores in
		/// it, so the matching fill call in fillJoin can use them later.
		/// </summary>
		public Cli_ForDR ClienteEmprestimoDR = new Cli_ForDR();
		public MovimentoDR MovimentoDR = new MovimentoDR();
		public Movimento_ProdutoDR MovimentoProdutoDR = new Movimento_ProdutoDR();
		public ProdutoDR ProdutoDR = new ProdutoDR();
		public MovimentoEmprestimoDR MovimentoEmprestimoDR = new MovimentoEmprestimoDR();
		public FilialDR FilialDR = new FilialDR();
		public MedicaoItemDR MedicaoItemDR = new MedicaoItemDR();

		#region Propriedades

        #endregion

        #region SQL

        public Int32 Sequencia;
        #endregion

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

        public override SqlParameter[] getParameters(EmprestimoMedicaoNotaRelatorio obj)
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

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Read

        /// <summary>
        /// Creates the report object without reading any column; all of its data arrives through
        /// the sub-objects that fillJoin sets.
        /// </summary>
        public override EmprestimoMedicaoNotaRelatorio fill(SqlDataReader dr)
        {
            EmprestimoMedicaoNotaRelatorio EmprestimoMedicaoNotaRelatorio = new EmprestimoMedicaoNotaRelatorio()
            {
            };

            return EmprestimoMedicaoNotaRelatorio;
        }


        /// <summary>
        /// Every nested fill reads the same current row. Produto is assigned after MovimentoProduto
        /// because it is stored on that object. ProdutoDR uses its grade variants here, in
        /// buildIndexJoin and in selectFields, matching the grade, colour and size joins in
        /// joinFields.
        /// </summary>
        public override EmprestimoMedicaoNotaRelatorio fillJoin(SqlDataReader dr)
        {
            EmprestimoMedicaoNotaRelatorio EmprestimoMedicaoNotaRelatorio = fill(dr);
			EmprestimoMedicaoNotaRelatorio.ClienteEmprestimo = ClienteEmprestimoDR.fill(dr);
			EmprestimoMedicaoNotaRelatorio.Movimento = MovimentoDR.fill(dr);
			EmprestimoMedicaoNotaRelatorio.MovimentoProduto = MovimentoProdutoDR.fill(dr);
			EmprestimoMedicaoNotaRelatorio.MovimentoProduto.Produto = ProdutoDR.fillJoinGrade(dr);
			EmprestimoMedicaoNotaRelatorio.MovimentoEmprestimo = MovimentoEmprestimoDR.fill(dr);
			EmprestimoMedicaoNotaRelatorio.MedicaoItem = MedicaoItemDR.fill(dr);
			EmprestimoMedicaoNotaRelatorio.Filial = FilialDR.fill(dr);
			return EmprestimoMedicaoNotaRelatorio;
        }

        #endregion

        #region Index

        /// <summary>
        /// The report row has no columns of its own, so there is nothing to index here.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
        }

        /// <summary>
        /// Must run on the executed reader before fillJoin, because each nested record stores the
        /// positions that its fill call reads. ProdutoDR uses the join-grade index to match
        /// selectJoinGrade in selectFields.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
			MedicaoItemDR.buildIndex(dr);
			ClienteEmprestimoDR.buildIndex(dr);
			MovimentoDR.buildIndex(dr);
			MovimentoProdutoDR.buildIndex(dr);
			ProdutoDR.buildIndexJoinGrade(dr);
			MovimentoEmprestimoDR.buildIndex(dr);
			MedicaoItemDR.buildIndex(dr);
			FilialDR.buildIndex(dr);
		}
		#endregion

		#region Propriedades

		/// <summary>
		/// Column list for the SELECT clause, with one comma-separated block per nested record. It
		/// covers the same records that buildIndexJoin indexes and fillJoin fills.
		/// </summary>
		public string selectFields()
		{
			return @"
                                          " + MedicaoItemDR.allFields() + @",
                                          " + MovimentoDR.allFields() + @",
                                          " + ClienteEmprestimoDR.allFields() + @",
                                          " + MovimentoProdutoDR.allFields() + @",
                                          " + ProdutoDR.selectJoinGrade() + @",
                                          " + MovimentoEmprestimoDR.allFields() + @",
                                          " + FilialDR.allFields() + @"
                                          ";
		}

		/// <summary>
		/// The first clause is a FULL OUTER join between movement products and measurement items on
		/// the movement product id, so that join keeps rows from either side that have no match.
		/// The INNER joins after it attach the movement, loan movement, customer, product, grade,
		/// colour, size and branch. Their order matters because a join can only refer to tables
		/// already joined: colour and size use grade columns, so they follow the grade join, and
		/// customer and branch use movement columns, so they follow the movement join.
		/// </summary>
		public string joinFields()
		{
			return @"
                                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.FULL_OUTER,
					MovimentoProdutoDR.TABLE_ALIAS, () => MovimentoProdutoDR.Ide,
					() => MedicaoItemDR.MovimentoProduto__Ide
					, MedicaoItemDR.TABLE_ALIAS) + @"
                                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER,
					MovimentoDR.TABLE_ALIAS, () => MovimentoProdutoDR.Movimento__Ide,
					() => MovimentoDR.Ide, "") + @"
                                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER,
					MovimentoEmprestimoDR.TABLE_ALIAS, () => MovimentoEmprestimoDR.Ide,
					 () => MedicaoItemDR.MovimentoEmprestimo__Ide, "") + @"
                                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER,
					ClienteEmprestimoDR.TABLE_ALIAS, () => MovimentoDR.Cli_For__Ide,
					() => ClienteEmprestimoDR.Ide, "") + @"
                                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER,
					ProdutoDR.TABLE_ALIAS, () => MovimentoProdutoDR.Produto__Ide,
					() => ProdutoDR.Ide, "") + @"
                                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER,
					ProdutoDR.ProdutoGradeDR.TABLE_ALIAS, () => MovimentoProdutoDR.ProdutoGrade__Ide,
					() => ProdutoDR.ProdutoGradeDR.Ide, "") + @"
                                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER,
					ProdutoDR.ProdutoGradeDR.CorDR.TABLE_ALIAS, () => ProdutoDR.ProdutoGradeDR.Cor__Codigo,
					() => ProdutoDR.ProdutoGradeDR.CorDR.Codigo, "") + @"
                                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER,
					ProdutoDR.ProdutoGradeDR.TamanhoDR.TABLE_ALIAS, () => ProdutoDR.ProdutoGradeDR.Tamanho__Codigo,
					() => ProdutoDR.ProdutoGradeDR.TamanhoDR.Codigo, "") + @"
                                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER,
					FilialDR.TABLE_ALIAS, () => MovimentoDR.Filial__Codigo,
					() => FilialDR.Codigo, "") + @"
                                        "
				;
		}

		#endregion
    }
}
