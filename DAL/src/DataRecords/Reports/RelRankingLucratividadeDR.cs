/*
 * Reads rows of the profitability ranking report into RelRankingLucratividade entities and derives
 * per-unit and profit figures from them. buildIndex, which buildIndexJoin forwards to, stores
 * column positions. Some go in this class's int fields and some in fields of the product and grade
 * records it holds. fill, which fillJoin forwards to, reads a row through those positions.
 * buildIndex must therefore run on the reader before the first fill, and every row is read through
 * the same stored positions.
 */
using Entity.Reports;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;
using DALCore.Databases.SqlRecords;

namespace DAL.DataRecords.Reports
{
    public class RelRankingLucratividadeDR : DALCore.Databases.DataRecord<RelRankingLucratividade>
    {
        public override string TABLE_NAME { get; } = "Rel_Lucratividade";
        public override string TABLE_ALIAS { get; } = "Rel_Lucratividade AS Rel_LucratividadeDR";
        public override string PK => throw new NotImplementedException();
        public override SqlParameter[] getParameters(RelRankingLucratividade obj) => throw new NotImplementedException();
        public override string allInsert() => throw new NotImplementedException();
        public override string allInsertValues() => throw new NotImplementedException();
        public override string allUpdateValues() => throw new NotImplementedException();

        /// <summary>
        /// Positions of the columns read from the row; PrecoUnit, CustoUnit, Lucro and Lucro_Perc
        /// are computed in fill and get no position from buildIndex.
        /// </summary>
        public int QtdeEstoque;
        public int QtdeVendida;
        public int TotalValor;
        public int PrecoAtual;
        public int PrecoUnit;
        public int TotalCusto;
        public int CustoAtual;
        public int CustoUnit;
        public int Lucro;
        public int Lucro_Perc;

        public ProdutoDR ProdutoDR = new ProdutoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Estoque_AtualDR EstoqueDR = new Estoque_AtualDR();
        public TabelaPrecoDR TabelaPrecoDR = new TabelaPrecoDR();
        public ProdutoPrecoDR ProdutoPrecoDR = new ProdutoPrecoDR();
        public ProdutoGradeDR ProdutoGradeDR = new ProdutoGradeDR();

        public ClasseDR ClasseDR = new ClasseDR();
        public SubclasseDR SubclasseDR = new SubclasseDR();
        public GrupoDR GrupoDR = new GrupoDR();
        public FamiliaDR FamiliaDR = new FamiliaDR();
        public MarcaDR MarcaDR = new MarcaDR();

        public override RelRankingLucratividade fillJoin(SqlDataReader dr) => this.fill(dr);

        public override RelRankingLucratividade fill(SqlDataReader dr)
        {
            var l = new RelRankingLucratividade();
            l.QtdeEstoque = dr.toDecimal(this.QtdeEstoque);
            l.QtdeVendida = dr.toDecimal(this.QtdeVendida);
            l.TotalValor = dr.toDecimal(this.TotalValor);
            l.PrecoAtual = dr.toDecimal(this.PrecoAtual);
            l.TotalCusto = dr.toDecimal(this.TotalCusto);
            l.CustoAtual = dr.toDecimal(this.CustoAtual);
            l.Produto.Nome = dr.toString(this.ProdutoDR.Nome);
            l.Produto.Codigo = dr.toString(this.ProdutoDR.Codigo);
            l.Produto.SelectedGrade.Codigo = dr.toString(this.ProdutoGradeDR.Codigo);
            l.Produto.Tipo = dr.toString(this.ProdutoDR.Tipo);
            // Each division is guarded by isGreaterThanZero on its divisor, and decimal.Zero is
            // used when the guard fails, so a row with nothing sold gets a zero unit price and
            // cost. Example: TotalValor 200, TotalCusto 120 and QtdeVendida 4 give PrecoUnit 50
            // and CustoUnit 30.
            l.PrecoUnit = l.QtdeVendida.isGreaterThanZero() ? l.TotalValor / l.QtdeVendida : decimal.Zero;
            l.CustoUnit = l.QtdeVendida.isGreaterThanZero() ? l.TotalCusto / l.QtdeVendida : decimal.Zero;
            // With the same row, Lucro is 200 - 120 = 80 and Lucro_Perc is (80 / 200) * 100 = 40,
            // so the percentage is taken on sale value, not on cost.
            l.Lucro = l.TotalValor - l.TotalCusto;
            l.Lucro_Perc = l.TotalValor.isGreaterThanZero() ? ((l.Lucro / l.TotalValor) * 100) : decimal.Zero;

            return l;
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null) => this.buildIndex(dr,alias);

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            QtdeEstoque = SqlFunction.getIndex(() => EstoqueDR.Qtde, dr, alias);
            // These three lookups are keyed on this class's own fields rather than on a child
            // record's member.
            QtdeVendida = SqlFunction.getIndex(() => QtdeVendida, dr, alias);
            TotalValor = SqlFunction.getIndex(() => TotalValor, dr, alias);
            // Current price and current cost both use ProdutoPrecoDR.Preco but pass the fixed
            // aliases "Preco" and "Custo" in place of the alias argument, so the same member
            // expression yields two separate positions.
            PrecoAtual = SqlFunction.getIndex(() => ProdutoPrecoDR.Preco, dr, "Preco");
            TotalCusto = SqlFunction.getIndex(() => TotalCusto, dr, alias);
            CustoAtual = SqlFunction.getIndex(() => ProdutoPrecoDR.Preco, dr, "Custo");

            // Product name, code, type and grade code positions are stored in the fields of
            // ProdutoDR and ProdutoGradeDR themselves, and fill reads them back from there.
            this.ProdutoDR.Nome = SqlFunction.getIndex(() => this.ProdutoDR.Nome, dr, alias);
            this.ProdutoDR.Codigo = SqlFunction.getIndex(() => this.ProdutoDR.Codigo, dr, alias);
            this.ProdutoGradeDR.Codigo = SqlFunction.getIndex(() => this.ProdutoGradeDR.Codigo, dr, alias);
            this.ProdutoDR.Tipo = SqlFunction.getIndex(() => this.ProdutoDR.Tipo, dr, alias);
        }

        public override string allFields(string alias = null) => throw new NotImplementedException();
    }

}
