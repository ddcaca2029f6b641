/*
 * Builds a report row from one joined query that links a Produto with its ClasseImposto, a
 * ClasseImpostoOperacao with its Operacao, a ClasseImpostoOperacaoUf entry and a CEST record.
 * selectForJoinDefaultWithOperacaoAndUf supplies the column list, and
 * buildIndexForClasseOperacaoAndUfs records each helper's column positions for the reader.
 * FillClasseOperacaoAndUfs then reads each row through those positions. The three therefore have
 * to be used in that order and must cover the same helpers.
 */
using DALCore.Databases;
using DAL.DataRecords;
using Entity;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class ProdutoClasseImpostoOperacaoRelatorioDR : DataRecord<ProdutoClasseImpostoOperacaoRelatorio>
    {
        public ProdutoCoreDR ProdutoDR = new ProdutoCoreDR();
        public ClasseImpostoOperacaoCoreDR ClasseImpostoOperacaoDR = new ClasseImpostoOperacaoCoreDR();
        public ClasseImpostoOperacaoUfCoreDR ClasseImpostoOperacaoUfDR = new ClasseImpostoOperacaoUfCoreDR();
        public CESTCoreDR CestDR = new CESTCoreDR();
        public NcmCoreDR NcmDR = new NcmCoreDR();

        public override string TABLE_NAME
        {
            get { throw new NotImplementedException(); }
        }

        public override string TABLE_ALIAS
        {
            get { throw new NotImplementedException(); }
        }

        public override string PK
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Joins each helper's allFields list with ", " into one column list, in the same helper
        /// order that buildIndexForClasseOperacaoAndUfs indexes. Adding a helper here means adding
        /// it to the index and fill methods too, or its columns are selected but never read.
        /// </summary>
        public string selectForJoinDefaultWithOperacaoAndUf()
        {
            return ProdutoDR.allFields()                                + ", " +
                   ProdutoDR.ClasseImpostoDR.allFields()                + ", " +
                   ClasseImpostoOperacaoDR.allFields()                  + ", " +
                   ClasseImpostoOperacaoUfDR.allFields()                + ", " +
                   ClasseImpostoOperacaoDR.OperacaoDR.allFields()       + ", " +
                   CestDR.allFields();
        }

        /// <summary>
        /// Passes the same reader and alias to every helper's buildIndex, so each helper stores the
        /// positions of its own columns. FillClasseOperacaoAndUfs reads through these positions, so
        /// this must run first for each reader.
        /// </summary>
        public void buildIndexForClasseOperacaoAndUfs(SqlDataReader dr, string alias = null)
        {
            ProdutoDR.buildIndex(dr, alias);
            ProdutoDR.ClasseImpostoDR.buildIndex(dr, alias);
            ClasseImpostoOperacaoDR.buildIndex(dr, alias);
            ClasseImpostoOperacaoUfDR.buildIndex(dr, alias);
            ClasseImpostoOperacaoDR.OperacaoDR.buildIndex(dr, alias);
            CestDR.buildIndex(dr, alias);
        }

        /// <summary>
        /// Each helper's fill reads its part of the current row. The Produto from ProdutoDR.fill
        /// then has its CESTobj and ClasseImposto replaced by objects filled from their own
        /// helpers, and the Operacao is set inside ClasseImpostoOperacao. The alias argument is not
        /// used.
        /// </summary>
        public ProdutoClasseImpostoOperacaoRelatorio FillClasseOperacaoAndUfs(SqlDataReader dr, string alias = null)
        {
            ProdutoClasseImpostoOperacaoRelatorio obj = new ProdutoClasseImpostoOperacaoRelatorio();

            obj.Produto = ProdutoDR.fill(dr);
            obj.Produto.CESTobj = CestDR.fill(dr);
            obj.Produto.ClasseImposto = ProdutoDR.ClasseImpostoDR.fill(dr);

            obj.ClasseImpostoOperacao = ClasseImpostoOperacaoDR.fill(dr);
            obj.ClasseImpostoOperacao.Operacao = ClasseImpostoOperacaoDR.OperacaoDR.fill(dr);

            obj.ClasseImpostoOperacaoUf = ClasseImpostoOperacaoUfDR.fill(dr);
            
            return obj;
        }
        #region Unused
        
        public override SqlParameter[] getParameters(ProdutoClasseImpostoOperacaoRelatorio obj)
        {
            throw new NotImplementedException();
        }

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

        public override ProdutoClasseImpostoOperacaoRelatorio fill(SqlDataReader dr)
        {
            throw new NotImplementedException();
        }

        public override ProdutoClasseImpostoOperacaoRelatorio fillJoin(SqlDataReader dr)
        {
            throw new NotImplementedException();
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            throw new NotImplementedException();
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            throw new NotImplementedException();
        }

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
