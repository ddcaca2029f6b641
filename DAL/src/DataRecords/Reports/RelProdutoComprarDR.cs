/*
 * Builds RelProdutosComprar rows from a reader by combining product data from ProdutoDR's
 * RelEstoque-specific methods with stock data from Estoque_AtualDR. Only buildIndexJoin and
 * fillJoin are used, and the first must run on the reader before the second.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Reports;
using System;
using System.Data.SqlClient;

namespace DAL.DataRecords.Reports
{
    public class RelProdutoComprarDR : DataRecord<RelProdutosComprar>
    {
        public override string TABLE_NAME => throw new NotImplementedException();
        public override string TABLE_ALIAS => throw new NotImplementedException();
        public override string PK => throw new NotImplementedException();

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
        /// Product indexes come from buildIndexForRelEstoque with a null alias, and stock indexes
        /// from Estoque_AtualDR.buildIndex without one. Both therefore rely on their default column
        /// names.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            ProdutoDR.buildIndexForRelEstoque(dr, null);
            Estoque_AtualDR.buildIndex(dr);
        }

        public override RelProdutosComprar fill(SqlDataReader dr)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The product part must be read with fillForRelEstoque, because its indexes were set by
        /// the paired buildIndexForRelEstoque. The stock part comes from the same current row.
        /// </summary>
        public override RelProdutosComprar fillJoin(SqlDataReader dr)
        {
            RelProdutosComprar rs = new RelProdutosComprar();
            rs.Produto = this.ProdutoDR.fillForRelEstoque(dr);
            rs.Estoque = Estoque_AtualDR.fill(dr);
            return rs;
        }

        public override SqlParameter[] getParameters(RelProdutosComprar obj)
        {
            throw new NotImplementedException();
        }

        public ProdutoDR ProdutoDR = new ProdutoDR();
        public Estoque_AtualDR Estoque_AtualDR = new Estoque_AtualDR();

    }
}
