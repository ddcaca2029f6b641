/*
 * Assembles a RelEstoqueProdutoVencer from one reader row by delegating to nested ProdutoDR,
 * Estoque_AtualDR and ProdutoValidadeDR records. buildIndexJoin has to run on the reader first so
 * each nested record holds its own indexes. fillJoin then asks each record to fill its part.
 * Neither method reads the int fields Produto, Estoque and Validade.
 */
using System;
using Entity;
using System.Data.SqlClient;
using DALCore.Databases;
using Entity.Reports;

namespace DAL.DataRecords.Reports
{
    public class RelEstoqueProdutoVencerDR : DataRecord<RelEstoqueProdutoVencer>
    {
        public override string PK
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string allFields(string alias = null)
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

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// All three nested records are indexed on the same reader without an alias, so their
        /// column names must not collide in the query.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            ProdutoDR.buildIndex(dr);
            EstoqueDR.buildIndex(dr);
            ValidadeDR.buildIndex(dr);
        }

        public override RelEstoqueProdutoVencer fill(SqlDataReader dr)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Builds the product, stock and validity parts from the same current row using the indexes
        /// stored by buildIndexJoin.
        /// </summary>
        public override RelEstoqueProdutoVencer fillJoin(SqlDataReader dr)
        {
            RelEstoqueProdutoVencer relvn = new RelEstoqueProdutoVencer();
            relvn.Produto = ProdutoDR.fill(dr);
            relvn.Estoque = EstoqueDR.fill(dr);
            relvn.Validade = ValidadeDR.fill(dr);
            return relvn;
        }

        public override SqlParameter[] getParameters(RelEstoqueProdutoVencer obj)
        {
            throw new NotImplementedException();
        }

        public override string TABLE_NAME => "RelEstoqueProdutoVencer";
        public override string TABLE_ALIAS => "RelEstoqueProdutoVencer AS RelEstoqueProdutoVencerDR";


        public ProdutoDR ProdutoDR = new ProdutoDR();
        public Estoque_AtualDR EstoqueDR = new Estoque_AtualDR();
        public ProdutoValidadeDR ValidadeDR = new ProdutoValidadeDR();
        public int Produto;
        public int Estoque;
        public int Validade;
    }
}
