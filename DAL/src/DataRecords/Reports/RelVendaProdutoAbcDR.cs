/*
 * Reads rows of the ABC sales-by-product report into RelVendaProdutoAbc entities. buildIndexJoin
 * stores every column position in fields of the ProdutoDR and Mov_ProdutoDR records it holds, not
 * in fields of its own. fillJoin reads each row back through those records, so buildIndexJoin must
 * run on the reader first.
 */
using DAL.DataRecords.Reports;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;
using DALCore.Databases.SqlRecords;

namespace DAL.DataRecords.Reports
{
    public class RelVendaProdutoAbcDR : DALCore.Databases.DataRecord<RelVendaProdutoAbc>
    {
        public override string TABLE_NAME => throw new NotImplementedException();
        public override string TABLE_ALIAS => throw new NotImplementedException();
        public override string PK => throw new NotImplementedException();
        public override string allFields(string alias = null) => throw new NotImplementedException();
        public override string allInsert() => throw new NotImplementedException();
        public override string allInsertValues() => throw new NotImplementedException();
        public override string allUpdateValues() => throw new NotImplementedException();

        public ProdutoDR ProdutoDR = new ProdutoDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR Mov_ProdutoDR = new Movimento_ProdutoDR();

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            ProdutoDR.buildIndexCodigoOrdenacaoAndNome(dr);
            // The product type, grade id, quantity and final value positions overwrite the
            // matching fields of the child records, and fillJoin then passes those fields to the
            // reader helpers.
            ProdutoDR.Tipo = SqlFunction.getIndex(() => ProdutoDR.Tipo, dr, alias);
            Mov_ProdutoDR.ProdutoGrade__Ide = SqlFunction.getIndex(() => Mov_ProdutoDR.ProdutoGrade__Ide, dr, alias);

            Mov_ProdutoDR.Qtde = SqlFunction.getIndex(() => Mov_ProdutoDR.Qtde, dr, alias);
            Mov_ProdutoDR.Valor_Final = SqlFunction.getIndex(() => Mov_ProdutoDR.Valor_Final, dr, alias);
        }
        
        public override void buildIndex(SqlDataReader dr, string alias = null) => throw new NotImplementedException();
        public override RelVendaProdutoAbc fillJoin(SqlDataReader dr)
        {
            var proAbc = new RelVendaProdutoAbc();
            proAbc.Mov_Produto.Qtde = dr.toDecimal(Mov_ProdutoDR.Qtde);
            proAbc.Mov_Produto.Valor_Final = dr.toDecimal(Mov_ProdutoDR.Valor_Final);
            // Produto is replaced here by the object ProdutoDR builds, so its type and grade id
            // are set only after this line; anything assigned to them earlier would be lost.
            proAbc.Produto = ProdutoDR.fillCodigoOrdenacaoAndNome(dr);
            proAbc.Produto.Tipo = dr.toString(ProdutoDR.Tipo);
            // The grade id is read as a Guid from the movement-product column.
            proAbc.Produto.SelectedGrade.Ide = dr.toGuid(Mov_ProdutoDR.ProdutoGrade__Ide);

            return proAbc;
        }
        public override RelVendaProdutoAbc fill(SqlDataReader dr) => throw new NotImplementedException();
        public override SqlParameter[] getParameters(RelVendaProdutoAbc obj) => throw new NotImplementedException();
    }
}
