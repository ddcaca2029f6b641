/*
 * Builds the SQL column list and join clauses that attach a label row to its movement, product,
 * employee, product grade with colour and size, sale unit, classification tables, brand and
 * nutritional information. It then turns each reader row back into an Etiqueta with those related
 * entities filled in. Each buildIndexJoin… method calls buildIndex on exactly the data records
 * whose fill is called by the fillJoin… method with the same suffix, so the two methods of a pair
 * belong together on the same reader. Related records are reached through the MovimentoDR and
 * ProdutoDR fields and through the records nested in ProdutoDR.
 */
using Entity;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Util.Collections;
using DAL.Properties;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;
using Util.Extensions;

namespace DAL.DataRecords
{
    /// <summary>
    /// Esta classe representa a  tabela "etiqueta" e é referente a entidade 'Etiqueta'
    /// </summary>
    public class EtiquetaDR : DALCore.DataRecords.EtiquetaCoreDR
    {
        /// <summary>
        /// Data records for the label's movement and product. The grade, colour, size, unit,
        /// classification, brand and nutritional records used below are not held here; they are all
        /// reached through ProdutoDR.
        /// </summary>
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public ProdutoDR ProdutoDR = new ProdutoDR();

        #region JOINS
        /// <summary>
        /// Concatenates the column lists of the label and thirteen related data records into one
        /// select fragment. These are the same fourteen records that
        /// buildIndexJoinGerenciarEtiqueta indexes and fillJoinGerenciarEtiqueta reads, so a record
        /// added or removed here must also change in those two methods.
        /// </summary>
        public string selectEtiquetaParaImpressao()
        {
            return allFields() + @",
                           " + FuncionarioDR.allFields() + @",
                           " + ProdutoDR.allFields() + @",
                           " + MovimentoDR.allFields() + @",
                           " + ProdutoDR.ProdutoGradeDR.allFields() + @",
                           " + ProdutoDR.Unidade_VendaDR.allFields() + @",
                           " + ProdutoDR.ProdutoGradeDR.CorDR.allFields() + @",
                           " + ProdutoDR.ProdutoGradeDR.TamanhoDR.allFields() + @",
                           " + ProdutoDR.ClasseDR.allFields() + @",
                           " + ProdutoDR.SubclasseDR.allFields() + @",
                           " + ProdutoDR.FamiliaDR.allFields() + @",
                           " + ProdutoDR.GrupoDR.allFields() + @",
                           " + ProdutoDR.MarcaDR.allFields() + @",
                           " + ProdutoDR.InformacaoNutricionalDR.allFields() + @"
                          ";
        }

        /// <summary>
        /// Emits thirteen joins in an order where each ON clause refers only to tables already
        /// introduced. Movement, product and employee hang off the label, and the grade hangs off
        /// the label's own grade code. Colour and size hang off the grade, while unit,
        /// classification, brand and nutritional tables hang off the product. Product and employee
        /// are LEFT joins, so a label without them is kept; every other join is INNER and drops the
        /// row when it finds no match.
        /// </summary>
        public string joinEtiquetaParaImpressao()
        {
            return SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, MovimentoDR.TABLE_ALIAS, () => Movimento__Ide, () => MovimentoDR.Ide, TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, ProdutoDR.TABLE_ALIAS, () => Produto__Codigo, () => ProdutoDR.Codigo) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, FuncionarioDR.TABLE_ALIAS, () => Funcionario__Ide, () => FuncionarioDR.Ide) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, ProdutoDR.ProdutoGradeDR.TABLE_ALIAS, () => Produto__Codigo_Grade, () => ProdutoDR.ProdutoGradeDR.Codigo) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, ProdutoDR.Unidade_VendaDR.TABLE_ALIAS, () => ProdutoDR.Unidade_Venda__Ide, () => ProdutoDR.Unidade_VendaDR.Ide) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, ProdutoDR.ProdutoGradeDR.CorDR.TABLE_ALIAS, () => ProdutoDR.ProdutoGradeDR.Cor__Codigo, () => ProdutoDR.ProdutoGradeDR.CorDR.Codigo) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, ProdutoDR.ProdutoGradeDR.TamanhoDR.TABLE_ALIAS, () => ProdutoDR.ProdutoGradeDR.Tamanho__Codigo, () => ProdutoDR.ProdutoGradeDR.TamanhoDR.Codigo) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, ProdutoDR.ClasseDR.TABLE_ALIAS, () => ProdutoDR.Classe, () => ProdutoDR.ClasseDR.Codigo) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, ProdutoDR.SubclasseDR.TABLE_ALIAS, () => ProdutoDR.Subclasse, () => ProdutoDR.SubclasseDR.Codigo) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, ProdutoDR.GrupoDR.TABLE_ALIAS, () => ProdutoDR.Grupo, () => ProdutoDR.GrupoDR.Codigo) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, ProdutoDR.FamiliaDR.TABLE_ALIAS, () => ProdutoDR.Familia, () => ProdutoDR.FamiliaDR.Codigo) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, ProdutoDR.MarcaDR.TABLE_ALIAS, () => ProdutoDR.Marca, () => ProdutoDR.MarcaDR.Ide) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, ProdutoDR.InformacaoNutricionalDR.TABLE_ALIAS, () => ProdutoDR.InformacaoNutricional__Ide, () => ProdutoDR.InformacaoNutricionalDR.Ide) + @"
                        ";
        }
        #endregion


        #region ForJoins
        /// <summary>
        /// Indexes only the label, employee and product columns, matching what fillJoin reads; the
        /// movement and the product's nested records are not indexed here.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            FuncionarioDR.buildIndex(dr);
            ProdutoDR.buildIndex(dr);
        }

        public override Entity.Etiqueta fillJoin(SqlDataReader dr)
        {
            Entity.Etiqueta objEtiqueta = fill(dr);
            objEtiqueta.Funcionario = FuncionarioDR.fill(dr);
            objEtiqueta.Produto = ProdutoDR.fill(dr);

            return objEtiqueta;
        }

        /// <summary>
        /// Pairs with fillJoinProdutoGrade. The product side uses its classification-and-grade
        /// index, and the movement is indexed so that its sequence can be read.
        /// </summary>
        public void buildIndexJoinProdutoGrade(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            FuncionarioDR.buildIndex(dr);
            ProdutoDR.buildIndexJoinClassificacoesAndGrade(dr);
            MovimentoDR.buildIndex(dr);
        }

        public Entity.Etiqueta fillJoinProdutoGrade(SqlDataReader dr)
        {
            Entity.Etiqueta objEtiqueta = fill(dr);
            objEtiqueta.Funcionario = FuncionarioDR.fill(dr);
            objEtiqueta.Produto = ProdutoDR.fillJoinClassificacoesAndGrade(dr);
            // The whole movement record is filled only to copy its Sequencia onto the product as
            // the label's sequence.
            objEtiqueta.Produto.Sequencia__Etiqueta = MovimentoDR.fill(dr).Sequencia;
            return objEtiqueta;
        }

        /// <summary>
        /// Indexes all fourteen data records whose columns selectEtiquetaParaImpressao lists, with
        /// the product using its label-specific index instead of the plain one.
        /// </summary>
        public void buildIndexJoinGerenciarEtiqueta(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            FuncionarioDR.buildIndex(dr);
            ProdutoDR.buildIndexJoinEtiqueta(dr);
            MovimentoDR.buildIndex(dr);

            ProdutoDR.ProdutoGradeDR.buildIndex(dr);
            ProdutoDR.Unidade_VendaDR.buildIndex(dr);
            ProdutoDR.ProdutoGradeDR.CorDR.buildIndex(dr);
            ProdutoDR.ProdutoGradeDR.TamanhoDR.buildIndex(dr);

            ProdutoDR.ClasseDR.buildIndex(dr);
            ProdutoDR.SubclasseDR.buildIndex(dr);
            ProdutoDR.GrupoDR.buildIndex(dr);
            ProdutoDR.FamiliaDR.buildIndex(dr);
            ProdutoDR.MarcaDR.buildIndex(dr);
            ProdutoDR.InformacaoNutricionalDR.buildIndex(dr);

        }

        public Entity.Etiqueta fillJoinGerenciarEtiqueta(SqlDataReader dr)
        {
            Entity.Etiqueta objEtiqueta = fill(dr);
            objEtiqueta.Funcionario = FuncionarioDR.fill(dr);
            objEtiqueta.Produto = ProdutoDR.fillJoinEtiqueta(dr);
            objEtiqueta.Movimento = MovimentoDR.fill(dr);

            // SelectedGrade must be assigned before the next two lines, which set Cor and Tamanho
            // on the grade object it now holds; the classification, brand and nutritional objects
            // go on the product itself.
            objEtiqueta.Produto.SelectedGrade = ProdutoDR.ProdutoGradeDR.fill(dr);
            objEtiqueta.Produto.Unidade = ProdutoDR.Unidade_VendaDR.fill(dr);
            objEtiqueta.Produto.SelectedGrade.Cor = ProdutoDR.ProdutoGradeDR.CorDR.fill(dr);
            objEtiqueta.Produto.SelectedGrade.Tamanho = ProdutoDR.ProdutoGradeDR.TamanhoDR.fill(dr);

            objEtiqueta.Produto.objClasse = ProdutoDR.ClasseDR.fill(dr);
            objEtiqueta.Produto.objSubclasse = ProdutoDR.SubclasseDR.fill(dr);
            objEtiqueta.Produto.objGrupo = ProdutoDR.GrupoDR.fill(dr);
            objEtiqueta.Produto.objFamilia = ProdutoDR.FamiliaDR.fill(dr);
            objEtiqueta.Produto.objMarca = ProdutoDR.MarcaDR.fill(dr);
            objEtiqueta.Produto.InformacaoNutricional = ProdutoDR.InformacaoNutricionalDR.fill(dr);
            return objEtiqueta;
        }


        #endregion


    }
}
