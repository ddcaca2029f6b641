/*
 * Reads loan-measurement rows made of a movement, its loan movement and the customer, plus the
 * movement's sequence number at the top level. A caller puts selectFields and joinFields into its
 * query, runs it, calls buildIndexJoin on the reader, and then calls fillJoin for each row.
 * buildIndex finds only the Sequencia position, which fill reads; the nested records find and read
 * their own columns.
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
    public class EmprestimoMedicaoRelatorioDR : DataRecord<EmprestimoMedicaoRelatorio>
    {
		public Cli_ForDR ClienteEmprestimoDR = new Cli_ForDR();
		public MovimentoDR MovimentoDR = new MovimentoDR();
		public MovimentoEmprestimoDR MovimentoEmprestimoDR = new MovimentoEmprestimoDR();
		public MedicaoItemDR MedicaoItemDR = new MedicaoItemDR();

		#region Propriedades

        #endregion

        #region SQL

        /// <summary>
        /// Reader position of the sequence column, found through MovimentoDR.Sequencia; it stays 0
        /// until buildIndex runs.
        /// </summary>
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

        public override SqlParameter[] getParameters(EmprestimoMedicaoRelatorio obj)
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
        /// Reads only Sequencia from the current row; the customer, the movement and the loan
        /// movement are added by fillJoin.
        /// </summary>
        public override EmprestimoMedicaoRelatorio fill(SqlDataReader dr)
        {
            EmprestimoMedicaoRelatorio EmprestimoMedicaoRelatorio = new EmprestimoMedicaoRelatorio()
            {
				Sequencia = dr.toInt(this.Sequencia),
			};

            return EmprestimoMedicaoRelatorio;
        }


        /// <summary>
        /// All three nested fills read the same current row, using the positions stored by
        /// buildIndexJoin.
        /// </summary>
        public override EmprestimoMedicaoRelatorio fillJoin(SqlDataReader dr)
        {
            EmprestimoMedicaoRelatorio EmprestimoMedicaoRelatorio = fill(dr);
			EmprestimoMedicaoRelatorio.ClienteEmprestimo = ClienteEmprestimoDR.fill(dr);
			EmprestimoMedicaoRelatorio.Movimento = MovimentoDR.fill(dr);
			EmprestimoMedicaoRelatorio.MovimentoEmprestimo = MovimentoEmprestimoDR.fill(dr);
			return EmprestimoMedicaoRelatorio;
        }

        #endregion

        #region Index

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Sequencia = SqlFunction.getIndex(() => MovimentoDR.Sequencia, dr, alias);
        }

        /// <summary>
        /// Sets this record's Sequencia position first, then the positions of each nested record
        /// that fillJoin reads.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
			ClienteEmprestimoDR.buildIndex(dr);
			MovimentoDR.buildIndex(dr);
			MovimentoEmprestimoDR.buildIndex(dr);
		}
        #endregion
		#region Propriedades

		/// <summary>
		/// SELECT column list covering the same three records that buildIndexJoin indexes and
		/// fillJoin fills.
		/// </summary>
		public string selectFields()
		{
			return @"
                                          " + MovimentoDR.allFields() + @",
                                          " + ClienteEmprestimoDR.allFields() + @",
                                          " + MovimentoEmprestimoDR.allFields() + @"
                                          ";
		}

		/// <summary>
		/// Both joins are FULL OUTER. Loan movements are matched to movements through
		/// MovimentoMedicao__Ide, and customers through the movement's Cli_For__Ide, so rows on
		/// either side without a match still appear. The customer join comes second because it
		/// refers to movement columns.
		/// </summary>
		public string joinFields()
		{
			return @"
                                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.FULL_OUTER,
					MovimentoEmprestimoDR.TABLE_ALIAS, () => MovimentoEmprestimoDR.MovimentoMedicao__Ide,
					() => MovimentoDR.Ide, MovimentoDR.TABLE_ALIAS) + @"
                                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.FULL_OUTER,
					ClienteEmprestimoDR.TABLE_ALIAS, () => MovimentoDR.Cli_For__Ide,
					() => ClienteEmprestimoDR.Ide, "") + @"
                                        "
				;
		}

		#endregion
    }
}
