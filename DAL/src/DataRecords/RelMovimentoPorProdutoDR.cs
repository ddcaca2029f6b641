/*
 * Maps each row of a per-product movement report query onto a RelMovimentoPorProduto object.
 * buildIndex looks up the position of every needed column once per reader and keeps it in the int
 * fields. fill then converts one row through those stored positions, so buildIndex must run on the
 * same reader before fill. The nested record instances only supply member names to those lookups.
 * The join variants call the plain methods unchanged.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class RelMovimentoPorProdutoDR : DataRecord<RelMovimentoPorProduto>
    {
        /// <summary>
        /// The nested records supply column names through the lambdas in buildIndex. Their own
        /// fields are not read here.
        /// </summary>
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        public FuncionarioDR VendedorDR = new FuncionarioDR();
        /// <summary>
        /// These hold column positions in the current reader, set by buildIndex. Each stays 0 until
        /// then, so calling fill first would pass 0 for every property.
        /// </summary>
        public int Data;
        public int Sequencia;
        public int Efetivado;
        public int Desefetivado;
        public int Qtde;
        public int Valor;
        public int ProdutoCodigo;
        public int ProdutoNome;
        public int Vendedor;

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


        public override SqlParameter[] getParameters(RelMovimentoPorProduto obj)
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

        public override RelMovimentoPorProduto fill(SqlDataReader dr)
        {
            // Each stored position is converted with the Util.Extensions reader helpers. Efetivado
            // and Desefetivado become booleans, Qtde and Valor decimals, and the product and
            // seller fields strings.
            var produto = new RelMovimentoPorProduto();
            produto.Data = dr.toDateTime(Data);
            produto.Sequencia = dr.toInt(Sequencia);
            produto.Efetivado = dr.toBool(Efetivado);
            produto.Desefetivado = dr.toBool(Desefetivado);
            produto.Qtde = dr.toDecimal(Qtde);
            produto.Valor = dr.toDecimal(Valor);
            produto.ProdutoCodigo = dr.toString(ProdutoCodigo);
            produto.ProdutoNome = dr.toString(ProdutoNome);
            produto.Vendedor = dr.toString(Vendedor);
            return produto;
        }

        public override RelMovimentoPorProduto fillJoin(SqlDataReader dr)
        {
            return fill(dr);
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Data, Sequencia and the two status flags are looked up under MovimentoDR's member
            // names. The product fields use ProdutoDR's names and the seller uses
            // VendedorDR.Apelido, and each lookup receives the optional alias.
            Data = SqlFunction.getIndex(() => MovimentoDR.Data, dr, alias);
            Sequencia = SqlFunction.getIndex(() => MovimentoDR.Sequencia, dr, alias);
            Efetivado = SqlFunction.getIndex(() => MovimentoDR.Efetivado, dr, alias);
            Desefetivado = SqlFunction.getIndex(() => MovimentoDR.Desefetivado, dr, alias);
            // The Qtde and Valor lambdas name this class's own fields, so these two columns are
            // resolved under these member names rather than under a product or movement member.
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
            ProdutoCodigo = SqlFunction.getIndex(() => ProdutoDR.Codigo, dr, alias);
            ProdutoNome = SqlFunction.getIndex(() => ProdutoDR.Nome, dr, alias);
            Vendedor = SqlFunction.getIndex(() => VendedorDR.Apelido, dr, alias);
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
