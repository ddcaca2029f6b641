/*
 * Maps each row of a condensed per-product movement report onto a RelMovimentoPorProdutoResumido
 * object holding quantity, value, product code and product name. buildIndex records the reader
 * position of each of those four columns in the int fields. fill converts one row through them, so
 * buildIndex must be called on the reader first. fillJoin and buildIndexJoin forward to fill and
 * buildIndex unchanged.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class RelMovimentoPorProdutoResumidoDR : DataRecord<RelMovimentoPorProdutoResumido>
    {
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        /// <summary>
        /// These are the reader positions stored by buildIndex. They are 0 until it runs, and in
        /// that state fill would read column 0 for all four properties.
        /// </summary>
        public int Qtde;
        public int Valor;
        public int ProdutoCodigo;
        public int ProdutoNome;
        public override string TABLE_NAME
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string TABLE_ALIAS
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string PK
        {
            get
            {
                throw new NotImplementedException();
            }
        }


        public override SqlParameter[] getParameters(RelMovimentoPorProdutoResumido obj)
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

        public override RelMovimentoPorProdutoResumido fill(SqlDataReader dr)
        {
            var produto = new RelMovimentoPorProdutoResumido();
            // Qtde and Valor become decimals and the product code and name become strings. Only
            // these four properties are assigned here.
            produto.Qtde = dr.toDecimal(Qtde);
            produto.Valor = dr.toDecimal(Valor);
            produto.ProdutoCodigo = dr.toString(ProdutoCodigo);
            produto.ProdutoNome = dr.toString(ProdutoNome);
            return produto;
        }

        public override RelMovimentoPorProdutoResumido fillJoin(SqlDataReader dr)
        {
            return fill(dr);
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Quantity and value are resolved under this class's own member names. The product
            // columns use ProdutoDR's Codigo and Nome, and the same alias is passed to each.
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
            ProdutoCodigo = SqlFunction.getIndex(() => ProdutoDR.Codigo, dr, alias);
            ProdutoNome = SqlFunction.getIndex(() => ProdutoDR.Nome, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }
    }
}
