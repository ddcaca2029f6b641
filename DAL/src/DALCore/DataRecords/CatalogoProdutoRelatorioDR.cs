/*
 * Turns each row of a joined product catalogue query into a CatalogoProdutoRelatorio that combines
 * a Produto, one ProdutoGrade, a ProdutoPreco, a TabelaPreco and a Foto. Reading happens in two
 * steps. First, buildIndexJoin records the column positions of the current reader in the int
 * members of the nested helper records. Then fillJoin reads a row through those stored positions,
 * so buildIndexJoin has to run once per reader before any fillJoin call. Produto and ProdutoGrade
 * values are read by local methods that take only the columns the catalogue needs. ProdutoPreco,
 * TabelaPreco and Foto are left to their own helpers' buildIndex and fill.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL.DataRecords;
using Entity;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class CatalogoProdutoRelatorioDR : DataRecord<CatalogoProdutoRelatorio>
    {
        /// <summary>
        /// These helper records hold column positions in their int members, not data: buildIndex
        /// writes the positions and the fill methods read them. The stored positions therefore
        /// belong to whichever reader was indexed last on these instances.
        /// </summary>
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public ProdutoPrecoCoreDR ProdutoPrecoDR = new ProdutoPrecoCoreDR();
        public TabelaPrecoCoreDR TabelaPrecoDR = new TabelaPrecoCoreDR();
        public FotoDR FotoDR = new FotoDR();
        public ProdutoGradeDR ProdutoGradeDR = new ProdutoGradeDR();

        public override string TABLE_NAME
        {
            get { throw new NotImplementedException(); }
        }

        public override string TABLE_ALIAS
        {
            get { throw new NotImplementedException(); }
        }

        public override string PK
        {
            get { throw new NotImplementedException(); }
        }

        public override SqlParameter[] getParameters(CatalogoProdutoRelatorio obj)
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

        public override CatalogoProdutoRelatorio fill(SqlDataReader dr)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Assembles one report from the reader's current record. Every helper used here must
        /// already hold positions from buildIndexJoin on the same reader; otherwise positions from
        /// an earlier reader, or the members' initial values, are used.
        /// </summary>
        public override CatalogoProdutoRelatorio fillJoin(SqlDataReader dr)
        {
            CatalogoProdutoRelatorio catalogoReport = new CatalogoProdutoRelatorio();
            
            catalogoReport.Produto = fillProdutoForCatalogo(dr);
            catalogoReport.ProdutoGrade = fillJoinProdutoGradeForCatalogo(dr);
            catalogoReport.ProdutoPreco = ProdutoPrecoDR.fill(dr);
            catalogoReport.TabelaPreco = TabelaPrecoDR.fill(dr);
            catalogoReport.Foto = FotoDR.fill(dr);
            
            return catalogoReport;
        }

        /// <summary>
        /// Fills only the catalogue columns of a Produto instead of calling ProdutoDR.fill, reading
        /// each value through the position buildIndex set for it. Values go into nested objects
        /// such as objClasse, objMarca, Unidade and CESTobj, so new Produto() must already have
        /// created them or the assignment throws.
        /// </summary>
        public Produto fillProdutoForCatalogo(SqlDataReader dr)
        {
            Produto retorno = new Produto();
            
            retorno.Nome = dr.toString(ProdutoDR.Nome);
            retorno.Codigo = dr.toString(ProdutoDR.Codigo);
            retorno.Codigo_Ordenacao = dr.toString(ProdutoDR.Codigo_Ordenacao);
            retorno.Codigo_EAN = dr.toString(ProdutoDR.Codigo_EAN);
            retorno.Codigo_Fabricante1 = dr.toString(ProdutoDR.Codigo_Fabricante1);
            retorno.Codigo_Fabricante2 = dr.toString(ProdutoDR.Codigo_Fabricante2);
            retorno.objClasse.Nome = dr.toString(ProdutoDR.ClasseDR.Nome);
            retorno.objSubclasse.Nome = dr.toString(ProdutoDR.SubclasseDR.Nome);
            retorno.ClasseImposto.Nome = dr.toString(ProdutoDR.ClasseImpostoDR.Nome);
            retorno.objFamilia.Nome = dr.toString(ProdutoDR.FamiliaDR.Nome);
            retorno.objMarca.Nome = dr.toString(ProdutoDR.MarcaDR.Nome);
            retorno.objGrupo.Nome = dr.toString(ProdutoDR.GrupoDR.Nome);
            retorno.Unidade.Descricao = dr.toString(ProdutoDR.Unidade_VendaDR.Descricao);
            retorno.NCM = dr.toString(ProdutoDR.NCM);
            retorno.CESTobj.Codigo = dr.toString(ProdutoDR.CESTDR.Codigo);
            retorno.Obs = dr.toString(ProdutoDR.Obs);

            return retorno;
        }

        /// <summary>
        /// Reads the grade columns: Ide and Produto__Ide as Guid, the Tamanho and Cor codes as int,
        /// and the rest as strings. Like fillProdutoForCatalogo, it writes into Tamanho and Cor
        /// objects that new ProdutoGrade() must already hold.
        /// </summary>
        public ProdutoGrade fillJoinProdutoGradeForCatalogo(SqlDataReader dr)
        {
            ProdutoGrade retorno = new ProdutoGrade();
            
            retorno.Ide = dr.toGuid(ProdutoGradeDR.Ide);
            retorno.Codigo = dr.toString(ProdutoGradeDR.Codigo);
            retorno.Produto__Ide = dr.toGuid(ProdutoGradeDR.Produto__Ide);
            retorno.CodigoEan = dr.toString(ProdutoGradeDR.CodigoEan);
            retorno.Tamanho.Codigo = dr.toInt(ProdutoGradeDR.TamanhoDR.Codigo);
            retorno.Tamanho.Nome = dr.toString(ProdutoGradeDR.TamanhoDR.Nome);
            retorno.Cor.Codigo = dr.toInt(ProdutoGradeDR.CorDR.Codigo);
            retorno.Cor.Nome = dr.toString(ProdutoGradeDR.CorDR.Nome);

            return retorno;
        }

        /// <summary>
        /// Looks up each product and grade column that the two local fill methods read, and stores
        /// its position in the matching helper member. The alias argument is not passed on, so
        /// these lookups run without it. ProdutoPrecoDR, TabelaPrecoDR and FotoDR are not indexed
        /// here; buildIndexJoin handles them.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            ProdutoDR.Nome = SqlFunction.getIndex(() => ProdutoDR.Nome, dr);
            ProdutoDR.Codigo = SqlFunction.getIndex(() => ProdutoDR.Codigo, dr);
            ProdutoDR.Codigo_Ordenacao = SqlFunction.getIndex(() => ProdutoDR.Codigo_Ordenacao, dr);
            ProdutoDR.Codigo_EAN = SqlFunction.getIndex(() => ProdutoDR.Codigo_EAN, dr);
            ProdutoDR.Codigo_Fabricante1 = SqlFunction.getIndex(() => ProdutoDR.Codigo_Fabricante1, dr);
            ProdutoDR.Codigo_Fabricante2 = SqlFunction.getIndex(() => ProdutoDR.Codigo_Fabricante2, dr);
            ProdutoDR.ClasseDR.Nome = SqlFunction.getIndex(() => ProdutoDR.ClasseDR.Nome, dr);
            ProdutoDR.SubclasseDR.Nome = SqlFunction.getIndex(() => ProdutoDR.SubclasseDR.Nome, dr);
            ProdutoDR.ClasseImpostoDR.Nome = SqlFunction.getIndex(() => ProdutoDR.ClasseImpostoDR.Nome, dr);
            ProdutoDR.FamiliaDR.Nome = SqlFunction.getIndex(() => ProdutoDR.FamiliaDR.Nome, dr);
            ProdutoDR.MarcaDR.Nome = SqlFunction.getIndex(() => ProdutoDR.MarcaDR.Nome, dr);
            ProdutoDR.GrupoDR.Nome = SqlFunction.getIndex(() => ProdutoDR.GrupoDR.Nome, dr);
            ProdutoDR.Unidade_VendaDR.Descricao = SqlFunction.getIndex(() => ProdutoDR.Unidade_VendaDR.Descricao, dr);
            ProdutoDR.NCM = SqlFunction.getIndex(() => ProdutoDR.NCM, dr);
            ProdutoDR.CESTDR.Codigo = SqlFunction.getIndex(() => ProdutoDR.CESTDR.Codigo, dr);
            ProdutoDR.Obs = SqlFunction.getIndex(() => ProdutoDR.Obs, dr);
            ProdutoGradeDR.Ide = SqlFunction.getIndex(() => ProdutoGradeDR.Ide, dr);
            ProdutoGradeDR.Codigo = SqlFunction.getIndex(() => ProdutoGradeDR.Codigo, dr);
            ProdutoGradeDR.Produto__Ide = SqlFunction.getIndex(() => ProdutoGradeDR.Produto__Ide, dr);
            ProdutoGradeDR.CodigoEan = SqlFunction.getIndex(() => ProdutoGradeDR.CodigoEan, dr);
            ProdutoGradeDR.TamanhoDR.Codigo = SqlFunction.getIndex(() => ProdutoGradeDR.TamanhoDR.Codigo, dr);
            ProdutoGradeDR.TamanhoDR.Nome = SqlFunction.getIndex(() => ProdutoGradeDR.TamanhoDR.Nome, dr);
            ProdutoGradeDR.CorDR.Codigo = SqlFunction.getIndex(() => ProdutoGradeDR.CorDR.Codigo, dr);
            ProdutoGradeDR.CorDR.Nome = SqlFunction.getIndex(() => ProdutoGradeDR.CorDR.Nome, dr);
        }

        /// <summary>
        /// Call this before fillJoin. It indexes the product and grade columns, then has each
        /// remaining helper index its own columns on the same reader. No alias is passed to any of
        /// the four calls.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr);

            ProdutoPrecoDR.buildIndex(dr);
            TabelaPrecoDR.buildIndex(dr);
            FotoDR.buildIndex(dr);
        }

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }
    }
}
