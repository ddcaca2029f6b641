/*
 * Reads rows of the cancelled-sale-items report into RelVendasProdutosCancelados entities.
 * buildIndex stores this report's own column positions. buildIndexJoin then adds the positions of
 * the product, two employee, till, movement and reason records it holds. fill reads the
 * cancellation figures, and fillJoin calls it and then attaches the related objects those records
 * build from the same row. Each index method must run on the reader before its matching fill
 * method.
 */
using Entity.Reports;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;
using static Entity.Reports.RelVendasProdutosCancelados;
using DALCore.Databases.SqlRecords;

namespace DAL.DataRecords.Reports
{
    public class RelVendasProdutosCanceladosDR : DALCore.Databases.DataRecord<RelVendasProdutosCancelados>
    {
        
        public override string TABLE_NAME { get; } = "Rel_Vendas_ProdutosCancelados";
        public override string TABLE_ALIAS { get; } = "Rel_Vendas_ProdutosCancelados AS Rel_Vendas_ProdutosCanceladosDR";
        public override string PK => throw new NotImplementedException();
        public override string allInsert() => throw new NotImplementedException();
        public override string allInsertValues() => throw new NotImplementedException();
        public override string allUpdateValues() => throw new NotImplementedException();

        /// <summary>
        /// Column positions; the ones read in fill are set by buildIndex and stay zero until it
        /// runs.
        /// </summary>
        public int Data_Cancelamento;
        public int Produto;
        public int Filial__Codigo;
        public int Funcionario;
        public int Motivo;
        public int Caixa;
        public int Movimento;
        public int Qtde;
        public int Valor_Unit;
        public int Valor_Total;
        public int Operador_Caixa;
        public int Movimento_Produto__Tipo;

        public ProdutoDR ProdutoDR = new ProdutoDR();
        public FuncionarioDR OperadorDR = new FuncionarioDR();
        public FuncionarioDR CanceladoFuncionarioDR = new FuncionarioDR();
        public CaixaDR CaixaDR = new CaixaDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        public MotivoCancelamentoDR MotivoDR = new MotivoCancelamentoDR();

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {

            // The cancellation date position comes from Movimento_ProdutoDR.Cancelado_Data; the
            // remaining positions also follow movement and movement-product members.
            Data_Cancelamento = SqlFunction.getIndex(() => Movimento_ProdutoDR.Cancelado_Data, dr, alias);
            Filial__Codigo = SqlFunction.getIndex(() => MovimentoDR.Filial__Codigo, dr, alias);
            Qtde = SqlFunction.getIndex(() => Movimento_ProdutoDR.Qtde, dr, alias);
            Valor_Unit = SqlFunction.getIndex(() => Movimento_ProdutoDR.Valor_Unit, dr, alias);
            Valor_Total = SqlFunction.getIndex(() => Movimento_ProdutoDR.Valor_Total, dr, alias);

            Movimento_Produto__Tipo = SqlFunction.getIndex(() => Movimento_ProdutoDR.Tipo, dr, alias);

            // The grade id position is kept in Movimento_ProdutoDR's own field and read back by
            // fillJoin.
            Movimento_ProdutoDR.ProdutoGrade__Ide = SqlFunction.getIndex(()=> Movimento_ProdutoDR.ProdutoGrade__Ide,dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // This class's columns are indexed with no alias, and then each child record indexes
            // its own.
            this.buildIndex(dr);
            ProdutoDR.buildIndex(dr);
            // Both employee records use the same member set, so the fixed aliases "cancelado" and
            // "operador" are what let the canceller and the till operator be read from different
            // columns of one row.
            CanceladoFuncionarioDR.buildIndex(dr, "cancelado");
            CaixaDR.buildIndex(dr);
            MovimentoDR.buildIndex(dr);
            OperadorDR.buildIndex(dr, "operador");
            MotivoDR.buildIndex(dr);
        }

        public override RelVendasProdutosCancelados fill(SqlDataReader dr)
        {
            var cp = new RelVendasProdutosCancelados();

            // Each value is read as its column's type: a date, an int for the branch code,
            // decimals for the amounts and text for the item type.
            cp.Data_Cancelamento = dr.toDateTime(Data_Cancelamento);
            cp.Filial__Codigo = dr.toInt(Filial__Codigo);
            cp.Qtde = dr.toDecimal(Qtde);
            cp.Valor_Unit = dr.toDecimal(Valor_Unit);
            cp.Valor_Total = dr.toDecimal(Valor_Total);

            cp.Movimento_Produto__Tipo = dr.toString(Movimento_Produto__Tipo);

            return cp;
        }

        public override RelVendasProdutosCancelados fillJoin(SqlDataReader dr)
        {
            var rvpc = this.fill(dr);

            rvpc.Produto = ProdutoDR.fill(dr);
            // Produto is replaced by ProdutoDR.fill on the line above, so the grade id must be set
            // after it.
            rvpc.Produto.SelectedGrade.Ide = dr.toGuid(this.Movimento_ProdutoDR.ProdutoGrade__Ide);
            // Funcionario is the employee who cancelled, filled from the "cancelado" positions,
            // while Operador_Caixa below uses the "operador" positions.
            rvpc.Funcionario = CanceladoFuncionarioDR.fill(dr);
            rvpc.Caixa = CaixaDR.fill(dr);
            rvpc.Movimento = MovimentoDR.fill(dr);
            rvpc.Operador_Caixa = OperadorDR.fill(dr);
            rvpc.Motivo = MotivoDR.fill(dr);
            return rvpc;
        }

        public override string allFields(string alias = null) => throw new NotImplementedException();

        public override SqlParameter[] getParameters(RelVendasProdutosCancelados obj) => throw new NotImplementedException();
    }
}
