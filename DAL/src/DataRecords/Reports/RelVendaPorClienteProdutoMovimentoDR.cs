/*
 * Reads rows of a per-client sales result set into RelVendaPorClienteProdutoMovimento entities.
 * buildIndex resolves indexes for the client columns through Cli_ForDR, for Sequencia, Data and
 * Tipo through MovimentoDR, and for Qtde, ValorTotal and Desconto through this class's own fields.
 * fill reads them and derives ValorUnitario. The join pair adds a Produto built by ProdutoDR with
 * its own stored indexes. So buildIndexJoin must run before fillJoin on the same instance, just as
 * buildIndex must run before fill.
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
    public class RelVendaPorClienteProdutoMovimentoDR : DALCore.Databases.DataRecord<RelVendaPorClienteProdutoMovimento>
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
        /// TipoMovimento holds the index of MovimentoDR.Tipo; fill reads it as a string and uses it
        /// to choose the sign of ValorUnitario.
        /// </summary>
        public int TipoMovimento;

        public int Cliente__Nome;
        public int Cliente__Codigo;
        public int Cliente__CNPJ;
        public int Cliente__Telefone;
        public int Qtde; 
        public int ValorUnitario;
        public int ValorTotal;
        public int Desconto;
        public int Sequencia;
        public int Data;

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
            Cliente__CNPJ = SqlFunction.getIndex(() => this.Cli_ForDR.CNPJ, dr, alias);
            // Cliente__Telefone comes from the Fone1 member of Cli_ForDR.
            Cliente__Telefone = SqlFunction.getIndex(() => this.Cli_ForDR.Fone1, dr, alias);
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
            ValorTotal = SqlFunction.getIndex(() => ValorTotal, dr, alias);
            Desconto = SqlFunction.getIndex(() => Desconto, dr, alias);
            // Sequencia and Data come from MovimentoDR members; fill reads Data as a DateTime.
            Sequencia = SqlFunction.getIndex(() => this.MovimentoDR.Sequencia, dr, alias);
            Data = SqlFunction.getIndex(() => this.MovimentoDR.Data, dr, alias);
            TipoMovimento = SqlFunction.getIndex(() => this.MovimentoDR.Tipo, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr);
            // Product indexes are stored on ProdutoDR itself and read back in fillJoin by
            // fillJoinCodigoNomeProduto.
            this.ProdutoDR.buildIndexJoinCodigoNomeProduto(dr);
        }

        public override RelVendaPorClienteProdutoMovimento fill(SqlDataReader dr)
        {
            RelVendaPorClienteProdutoMovimento relVendaPorClienteProdutoMovimento = new RelVendaPorClienteProdutoMovimento();
            relVendaPorClienteProdutoMovimento.Cliente__Codigo = dr.toLong(Cliente__Codigo);
            relVendaPorClienteProdutoMovimento.Cliente__Nome = dr.toString(Cliente__Nome);
            relVendaPorClienteProdutoMovimento.Cliente__CNPJ = dr.toString(Cliente__CNPJ);
            relVendaPorClienteProdutoMovimento.Cliente__Telefone = dr.toString(Cliente__Telefone);
            // Qtde and ValorTotal are read as decimals, so the division below is decimal division.
            relVendaPorClienteProdutoMovimento.Qtde = dr.toDecimal(Qtde);
            relVendaPorClienteProdutoMovimento.ValorTotal = dr.toDecimal(ValorTotal);
            relVendaPorClienteProdutoMovimento.Desconto = dr.toDecimal(Desconto);
            relVendaPorClienteProdutoMovimento.Sequencia = dr.toInt(Sequencia);
            relVendaPorClienteProdutoMovimento.Data = dr.toDateTime(Data);
            // TipoMovimento must be read before the next statement, which compares it.
            relVendaPorClienteProdutoMovimento.TipoMovimento = dr.toString(TipoMovimento);
            // ValorUnitario has no column of its own. When Qtde.isGreaterThanZero() holds, it is
            // ValorTotal / Qtde, e.g. 50 / 4 = 12.5, and a zero Qtde never reaches the division.
            // Otherwise, if TipoMovimento equals the description of
            // Movimento.TIPO_MOVIMENTO.ENTRADA, it is ValorTotal unchanged. For any other type it
            // is negated, so a ValorTotal of 30 gives -30.
            relVendaPorClienteProdutoMovimento.ValorUnitario = relVendaPorClienteProdutoMovimento.Qtde.isGreaterThanZero() ? (relVendaPorClienteProdutoMovimento.ValorTotal / relVendaPorClienteProdutoMovimento.Qtde) : relVendaPorClienteProdutoMovimento.TipoMovimento.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? relVendaPorClienteProdutoMovimento.ValorTotal : (relVendaPorClienteProdutoMovimento.ValorTotal * -1);

            return relVendaPorClienteProdutoMovimento;
        }

        public override RelVendaPorClienteProdutoMovimento fillJoin(SqlDataReader dr)
        {
            RelVendaPorClienteProdutoMovimento relVendaPorClienteProdutoMovimento = this.fill(dr);
            // Produto is attached after fill, so the client and value members come from fill
            // unchanged.
            relVendaPorClienteProdutoMovimento.Produto = this.ProdutoDR.fillJoinCodigoNomeProduto(dr);
            return relVendaPorClienteProdutoMovimento;
        }

        public override SqlParameter[] getParameters(RelVendaPorClienteProdutoMovimento obj)
        {
            throw new NotImplementedException();
        }
    }
}
