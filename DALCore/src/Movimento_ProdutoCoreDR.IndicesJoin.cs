/*
 * Prepares a movement-product record for reading a joined result row. It hands the same
 * SqlDataReader in turn to buildIndex on this record and on each related record reached through
 * the product, seller, product grade and composition records.
 */
using DALCore.Databases;
using Entity;

namespace DALCore.DataRecords
{
    public partial class Movimento_ProdutoCoreDR : DataRecord<Movimento_Produto>
    {
        public override void buildIndexJoin(System.Data.SqlClient.SqlDataReader dr, string alias = null)
        {
            // This record's own columns are indexed first, then each related record's, all against
            // the one reader.
            this.buildIndex(dr);
            this.ProdutoDR.buildIndex(dr);
            this.VendedorDR.buildIndex(dr);
            this.VendedorDR.CaixaPadraoDR.buildIndex(dr);
            this.ProdutoDR.Unidade_VendaDR.buildIndex(dr);
            this.ProdutoDR.Unidade_FatorDR.buildIndex(dr);
            this.ProdutoDR.ClasseDR.buildIndex(dr);
            this.ProdutoDR.SubclasseDR.buildIndex(dr);
            this.ProdutoDR.FamiliaDR.buildIndex(dr);
            this.ProdutoDR.GrupoDR.buildIndex(dr);
            this.ProdutoDR.Classificacao_MercadologicaDR.buildIndex(dr);
            this.ProdutoDR.CESTDR.buildIndex(dr);
            this.ProdutoDR.MarcaDR.buildIndex(dr);
            this.ProdutoDR.Area_ImpressaoDR.buildIndex(dr);
            this.ProdutoDR.ClasseImpostoDR.buildIndex(dr);
            // The grade record and its two child records are indexed as a group, then the
            // remaining product children follow.
            this.ProdutoGradeDR.buildIndex(dr);
            this.ProdutoGradeDR.TamanhoDR.buildIndex(dr);
            this.ProdutoGradeDR.CorDR.buildIndex(dr);
            this.ProdutoDR.Combinado_ClassificacaoDR.buildIndex(dr);
            this.ProdutoComposicaoDR.buildIndex(dr);
            this.ProdutoDR.InformacaoNutricionalDR.buildIndex(dr);
        }
    }
}
