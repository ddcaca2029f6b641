/*
 * Reads rows of a sales-by-discount report that joins movement, movement item, product, seller,
 * cashier operator and cancellation reason data. buildIndexJoin resolves column ordinals for this
 * record and for every child record, and it tells the two FuncionarioDR instances apart by their
 * aliases. fillJoin fills the flat report fields through fill, then attaches each child's own fill
 * result. fill reads through ordinals held on MovimentoDR and MovimentoProdutoDR, so it works only
 * after those children have been indexed.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class RelVendasPorDescontoDR : DataRecord<RelVendasPorDesconto>
    {
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR MovimentoProdutoDR = new Movimento_ProdutoDR();
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public FuncionarioDR VendedorDR = new FuncionarioDR();
        public FuncionarioDR Operador_CaixaDR = new FuncionarioDR();
        public MotivoCancelamentoDR MotivoDR = new MotivoCancelamentoDR();

        public int Filial__Codigo;
        public int Sequencia;
        public int Data;
        public int ValorNormal;
        public int ValorDesconto;
        public int ValorFinal;
        public int Tipo_Operacao;
        public int Movimento_Produto__Tipo;
        public int Efetivado;
        public int Desefetivado;
        public int Operacao__codigo;
        public int Operador_Caixa__Codigo;

        #region Alias Para Cruzar Vendedor e Operador quando for o mesmo
        public const string aliasVendedor = "Vendedor";
        public const string aliasOperadorCx = "OperadorCx";
        #endregion

        public override string TABLE_NAME
        {
            get
            {
                return "RelVendasPorDesconto";
            }
        }

        public override string TABLE_ALIAS
        {
            get
            {
                return "RelVendasPorDesconto AS RelVendasPorDescontoDR";
            }
        }

        public override string PK
        {
            get { return SqlFilter.equalOnlyField<int>(() => this.Filial__Codigo); }
        }

        public override RelVendasPorDesconto fill(SqlDataReader dr)
        {
            RelVendasPorDesconto obj = new RelVendasPorDesconto();
            // Each value is read by the ordinal on MovimentoDR or MovimentoProdutoDR, so their
            // buildIndex calls must already have run on this reader.
            obj.Filial__Codigo = dr.toInt(MovimentoDR.Filial__Codigo);
            obj.Sequencia = dr.toInt(MovimentoDR.Sequencia);
            obj.ValorNormal = dr.toDecimal(MovimentoProdutoDR.Valor_Total);
            // The discount is the sum of the item's discount value and its promotion value. For
            // example, Desc_Valor 5.00 plus Valor_Promocao 2.50 gives 7.50. It has no ordinal of
            // its own.
            obj.ValorDesconto = dr.toDecimal(MovimentoProdutoDR.Desc_Valor) + dr.toDecimal(MovimentoProdutoDR.Valor_Promocao);
            obj.ValorFinal = dr.toDecimal(MovimentoProdutoDR.Valor_Final);
            obj.Tipo_Operacao = dr.toString(MovimentoDR.Tipo_Operacao);
            obj.Data = dr.toDateTime(MovimentoDR.Data);
            obj.Movimento_Produto__Tipo = dr.toString(MovimentoProdutoDR.Tipo);
            obj.Efetivado = dr.toBool(MovimentoDR.Efetivado);
            obj.Desefetivado = dr.toBool(MovimentoDR.Desefetivado);
            obj.Operacao__Codigo = dr.toInt(MovimentoDR.Operacao__Codigo);
            obj.Operador_Caixa__Codigo = dr.toInt(MovimentoDR.Operador__Codigo);
            
            return obj;
        }

        public override RelVendasPorDesconto fillJoin(SqlDataReader dr)
        {
            // fill supplies the flat report values first; then each child record builds its own
            // entity from the same row, using ordinals set by buildIndexJoin.
            RelVendasPorDesconto obj = this.fill(dr);

            obj.Movimento = this.MovimentoDR.fill(dr);
            obj.Produto = this.ProdutoDR.fill(dr);
            // VendedorDR and Operador_CaixaDR are the same record type, but each was indexed under
            // a different alias, so they read separate columns even though their column names are
            // identical.
            obj.Vendedor = this.VendedorDR.fill(dr);
            obj.Operador_Caixa = this.Operador_CaixaDR.fill(dr);
            obj.Motivo = this.MotivoDR.fill(dr);
            // The sold grade's Ide is read from the movement item's column and set on the product
            // that was just filled.
            obj.Produto.SelectedGrade.Ide = dr.toGuid(MovimentoProdutoDR.ProdutoGrade__Ide);
            
            return obj;
        }

        /// <summary>
        /// Each lookup names a child-record member but stores the ordinal in this record's matching
        /// field. ValorDesconto is not looked up because fill derives it from two item columns.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            this.Filial__Codigo = SqlFunction.getIndex<int>(() => MovimentoDR.Filial__Codigo, dr, alias);
            this.Sequencia = SqlFunction.getIndex<int>(() => MovimentoDR.Sequencia, dr, alias);
            this.Data = SqlFunction.getIndex<int>(() => MovimentoDR.Data, dr, alias);
            this.ValorNormal = SqlFunction.getIndex<int>(() => MovimentoProdutoDR.Valor_Total, dr, alias);
            this.ValorFinal = SqlFunction.getIndex<int>(() => MovimentoProdutoDR.Valor_Final, dr, alias);
            this.Tipo_Operacao = SqlFunction.getIndex<int>(() => MovimentoDR.Tipo_Operacao, dr, alias);
            this.Movimento_Produto__Tipo = SqlFunction.getIndex<int>(() => MovimentoProdutoDR.Tipo, dr, alias);
            this.Efetivado = SqlFunction.getIndex<int>(() => MovimentoDR.Efetivado, dr, alias);
            this.Desefetivado = SqlFunction.getIndex<int>(() => MovimentoDR.Desefetivado, dr, alias);
            this.Operacao__codigo = SqlFunction.getIndex<int>(() => MovimentoDR.Operacao__Codigo, dr, alias);
            this.Operador_Caixa__Codigo = SqlFunction.getIndex<int>(() => MovimentoDR.Operador__Codigo, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // This record is indexed first, with the caller's alias. The product, movement, item
            // and reason children use no alias, while the two FuncionarioDR instances get
            // aliasVendedor and aliasOperadorCx so their identical column names resolve to
            // different positions.
            this.buildIndex(dr, alias);
            this.ProdutoDR.buildIndex(dr);
            this.MovimentoDR.buildIndex(dr);
            this.MovimentoProdutoDR.buildIndex(dr);
            this.VendedorDR.buildIndex(dr, aliasVendedor);
            this.Operador_CaixaDR.buildIndex(dr, aliasOperadorCx);
            this.MotivoDR.buildIndex(dr);
        }

        public override string allFields(string alias = null)
        {
            // Returns an empty string, so this record adds no column list of its own.
            return String.Empty;
        }

        public override SqlParameter[] getParameters(RelVendasPorDesconto obj)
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
    }
}
