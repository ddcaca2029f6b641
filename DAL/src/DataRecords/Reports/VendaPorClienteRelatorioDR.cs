/*
 * Reads per-client sales rows into VendaPorClienteRelatorio entities. The plain pair, buildIndex
 * then fill, covers the client's Codigo and Nome through Cli_ForDR, plus Qtde and ValorTotal
 * through this class's own fields. The join pair first runs the plain pair. It then adds a Produto
 * built by ProdutoDR.fillJoinCodigoNomeProduto, with its Ide and Tipo, plus the ProdutoGrade__Ide,
 * using indexes stored on the nested ProdutoDR and MovimentoProdutoDR. Each fill method reads only
 * indexes set by its build method, so buildIndexJoin must run on the same instance before
 * fillJoin.
 */
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;
using System.Linq.Expressions;
using Entity;

namespace DAL.DataRecords.Reports
{
    public class VendaPorClienteRelatorioDR : DALCore.Databases.DataRecord<VendaPorClienteRelatorio>
    {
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

        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR MovimentoProdutoDR = new Movimento_ProdutoDR();
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public Cli_ForDR Cli_ForDR = new Cli_ForDR();

        /// <summary>
        /// Index fields filled by buildIndex; the product indexes are kept on ProdutoDR and
        /// MovimentoProdutoDR instead.
        /// </summary>
        public int Cliente__Nome;
        public int Cliente__Codigo;
        public int Qtde;
        public int ValorTotal;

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
            Cliente__Codigo = SqlFunction.getIndex(() => this.Cli_ForDR.Codigo, dr, alias);
            Cliente__Nome = SqlFunction.getIndex(() => this.Cli_ForDR.Nome, dr, alias);
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
            ValorTotal = SqlFunction.getIndex(() => ValorTotal, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // Runs the plain index build first, without the alias, so fill works unchanged inside
            // fillJoin.
            this.buildIndex(dr);
            // buildIndexJoinCodigoNomeProduto gets only the reader, while the three getIndex calls
            // below get the alias.
            this.ProdutoDR.buildIndexJoinCodigoNomeProduto(dr);
            this.ProdutoDR.Ide = SqlFunction.getIndex(() => this.ProdutoDR.Ide, dr, alias);
            this.ProdutoDR.Tipo = SqlFunction.getIndex(() => this.ProdutoDR.Tipo, dr, alias);
            this.MovimentoProdutoDR.ProdutoGrade__Ide = SqlFunction.getIndex(() => this.MovimentoProdutoDR.ProdutoGrade__Ide, dr, alias);
        }
        public override VendaPorClienteRelatorio fill(SqlDataReader dr)
        {
            VendaPorClienteRelatorio relVendaPorClienteProdutoMovimento = new VendaPorClienteRelatorio();
            // Cliente__Codigo is read as a long, while Qtde and ValorTotal are read as decimals.
            relVendaPorClienteProdutoMovimento.Cliente__Codigo = dr.toLong(Cliente__Codigo);
            relVendaPorClienteProdutoMovimento.Cliente__Nome = dr.toString(Cliente__Nome);
            relVendaPorClienteProdutoMovimento.Qtde = dr.toDecimal(Qtde);
            relVendaPorClienteProdutoMovimento.ValorTotal = dr.toDecimal(ValorTotal);            

            return relVendaPorClienteProdutoMovimento;
        }

        public override VendaPorClienteRelatorio fillJoin(SqlDataReader dr)
        {
            VendaPorClienteRelatorio relVendaPorClienteProdutoMovimento = this.fill(dr);
            // Ide and Tipo are set on the Produto returned by fillJoinCodigoNomeProduto, after it
            // has filled its own members.
            relVendaPorClienteProdutoMovimento.Produto = this.ProdutoDR.fillJoinCodigoNomeProduto(dr);
            relVendaPorClienteProdutoMovimento.Produto.Ide = dr.toGuid(ProdutoDR.Ide);
            relVendaPorClienteProdutoMovimento.Produto.Tipo = dr.toString(this.ProdutoDR.Tipo);
            // ProdutoGrade__Ide is stored on the report entity itself, not on Produto.
            relVendaPorClienteProdutoMovimento.ProdutoGrade__Ide = dr.toGuid(this.MovimentoProdutoDR.ProdutoGrade__Ide);
            return relVendaPorClienteProdutoMovimento;
        }

        public override SqlParameter[] getParameters(VendaPorClienteRelatorio obj)
        {
            throw new NotImplementedException();
        }
    }
}
