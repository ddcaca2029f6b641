/*
 * Maps rows of two different report queries onto entities by column position. For account rows,
 * buildIndexByPlanoConta records positions in a Financeiro_Conta record and three nested
 * plan-of-account records, and fillByPlanoConta reads each row into a Financeiro_Conta with its
 * Plano_Conta chain. For gross-result rows, buildIndexResultadoBrutoDRE stores positions in the
 * int fields, and fillResultadoBrutoDRE passes them to the reader helpers. In each pair the index
 * method must run on the reader before the fill method, because fill uses whatever positions were
 * last stored.
 */
using Entity.Reports;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;
using Entity;
using DALCore.Databases.SqlRecords;

namespace DAL.DataRecords.Reports
{
    public class DreRelatorioDR : DALCore.Databases.DataRecord<DreRelatorio>
    {
        public override string TABLE_NAME => throw new NotImplementedException();
        public override string TABLE_ALIAS => throw new NotImplementedException();
        public override string PK => throw new NotImplementedException();
        public override string allFields(string alias = null) => throw new NotImplementedException();
        public override string allInsert() => throw new NotImplementedException();
        public override string allInsertValues() => throw new NotImplementedException();
        public override string allUpdateValues() => throw new NotImplementedException();

        /// <summary>
        /// Column positions set by buildIndexResultadoBrutoDRE and read by fillResultadoBrutoDRE;
        /// they stay zero until the index method runs.
        /// </summary>
        public int TotalVendas;
        public int TotalCusto;
        public int TotalDespesas;
        public int PlanosConta;
        public int CentroCusto;
        public int TipoOperacao;
        public int ProdutoIde;
        public int Qtde;

        /// <summary>
        /// FinanceiroContaDR and PlanoContaDR keep their own positions for the account query, while
        /// MovimentoDR and MovimentoProdutoDR only supply the member expressions used to look up
        /// the gross-result columns.
        /// </summary>
        public Financeiro_ContaDR FinanceiroContaDR = new Financeiro_ContaDR();
        public PlanoContaDR PlanoContaDR = new PlanoContaDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR MovimentoProdutoDR = new Movimento_ProdutoDR();

        public Financeiro_Conta fillByPlanoConta(SqlDataReader dr)
        {
            var cp = new Financeiro_Conta();
            cp = FinanceiroContaDR.fill(dr);
            // Each nested level is filled from the same row, so the query must select the account,
            // plan and both sub-plan columns side by side.
            cp.Plano_Conta = PlanoContaDR.fill(dr);
            cp.Plano_Conta.PlanoConta2 = PlanoContaDR.PlanoConta2DR.fill(dr);
            cp.Plano_Conta.PlanoConta2.PlanoConta3 = PlanoContaDR.PlanoConta2DR.PlanoConta3DR.fill(dr);
            return cp;
        }

        public void buildIndexByPlanoConta(SqlDataReader dr, string alias = null)
        {
            FinanceiroContaDR.buildIndex(dr);
            PlanoContaDR.buildIndex(dr);
            PlanoContaDR.PlanoConta2DR.buildIndex(dr);
            PlanoContaDR.PlanoConta2DR.PlanoConta3DR.buildIndex(dr);
        }
        
        public DreRelatorioResultado fillResultadoBrutoDRE(SqlDataReader dr)
        {
            var cp = new DreRelatorioResultado();
            // TipoOperacao is read as text and ProdutoIde as a Guid; TotalVenda comes from the
            // position found for Valor_Final.
            cp.TipoOperacao = dr.toString(TipoOperacao);
            cp.ProdutoIde = dr.toGuid(ProdutoIde);
            cp.Qtde = dr.toDecimal(Qtde);
            cp.TotalVenda = dr.toDecimal(TotalVendas);
            cp.TotalCusto = dr.toDecimal(TotalCusto);
            return cp;
        }

        public void buildIndexResultadoBrutoDRE(SqlDataReader dr, string alias = null)
        {
            // Each position is looked up from a member expression on the movement or
            // movement-product record together with the alias, so the lookup is keyed on those
            // members and not on this class's fields.
            TipoOperacao = SqlFunction.getIndex(() => MovimentoDR.Tipo_Operacao, dr, alias);
            ProdutoIde = SqlFunction.getIndex(() => MovimentoProdutoDR.Produto__Ide, dr, alias);
            Qtde = SqlFunction.getIndex(() => MovimentoProdutoDR.Qtde, dr, alias);
            TotalVendas = SqlFunction.getIndex(() => MovimentoProdutoDR.Valor_Final, dr, alias);
            TotalCusto = SqlFunction.getIndex(() => MovimentoProdutoDR.Total_Custo, dr, alias);
        }

        public override void buildIndex(SqlDataReader dr, string alias = null) => throw new NotImplementedException();
        public override void buildIndexJoin(SqlDataReader dr, string alias = null) => throw new NotImplementedException();
        public override DreRelatorio fill(SqlDataReader dr) => throw new NotImplementedException();
        public override DreRelatorio fillJoin(SqlDataReader dr) => throw new NotImplementedException();
        public override SqlParameter[] getParameters(DreRelatorio obj) => throw new NotImplementedException();
    }
}
