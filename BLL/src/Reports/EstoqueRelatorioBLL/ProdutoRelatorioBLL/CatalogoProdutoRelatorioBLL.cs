/*
 * Builds and runs one SQL query for a product catalog report and returns its rows as
 * CatalogoProdutoRelatorio objects. The static list method fills the select, join, where, param
 * and orderby members of a new CatalogoProdutoRelatorioDAL, then calls listJoinOrderBy to execute
 * them, so every member must be set before that call. Each row combines a product with its grid
 * variant (size and colour), a price and price table, lookup names and a main photo, all through
 * left joins. Each optional filter in the parameter object adds an AND clause and its matching
 * SqlParameter together.
 */
using DAL;
using DALCore.Databases.SqlRecords;
using Entity.Parameter.RelatorioParameter.EstoqueParameter.ProdutoParameter;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Util.Enumerators;
using Util.Extensions;
using static Entity.Parameter.RelatorioParameter.EstoqueParameter.ProdutoParameter.ProdutoRelatorioBaseParameter;

namespace BLL.Reports.EstoqueRelatorioBLL.ProdutoRelatorioBLL
{
    /// <summary>
    /// Holds no state of its own; each call to list builds its query on a fresh DAL object.
    /// </summary>
    public class CatalogoProdutoRelatorioBLL
    {
        /// <summary>
        /// The parameter must be non-null, and so must its TabelaPreco, ClassificacaoCollection
        /// (with Classe, Subclasse, Grupo, Familia, Marca), ClassificacaoMercadologica and Produto
        /// members, because their fields are read with no null checks.
        /// </summary>
        public static List<Entity.Reports.CatalogoProdutoRelatorio> list(CatalogoProdutoRelatorioParameter parameter)
        {
            // A new DAL per call keeps clauses and parameters from one report request out of the
            // next.
            CatalogoProdutoRelatorioDAL db = new CatalogoProdutoRelatorioDAL();

            // Each lookup name selected here (Classe, Marca, Tamanho, Cor and so on) depends on
            // the table alias joined below, so a column added here needs its join too. allFields
            // pulls every column of the price, price table and photo tables.
            db.select = $@"{SqlField.get(() => db.tbl.ProdutoDR.Nome)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Ide)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Ordenacao)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2)},
                           {SqlField.get(() => db.tbl.ProdutoDR.ClasseDR.Nome)},
                           {SqlField.get(() => db.tbl.ProdutoDR.SubclasseDR.Nome)},
                           {SqlField.get(() => db.tbl.ProdutoDR.ClasseImpostoDR.Nome)},
                           {SqlField.get(() => db.tbl.ProdutoDR.FamiliaDR.Nome)},
                           {SqlField.get(() => db.tbl.ProdutoDR.MarcaDR.Nome)},
                           {SqlField.get(() => db.tbl.ProdutoDR.GrupoDR.Nome)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Unidade_VendaDR.Descricao)},
                           {SqlField.get(() => db.tbl.ProdutoDR.NCM)},
                           {SqlField.get(() => db.tbl.ProdutoDR.CESTDR.Codigo)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Obs)},
                           {SqlField.get(() => db.tbl.ProdutoGradeDR.Ide)},
                           {SqlField.get(() => db.tbl.ProdutoGradeDR.Codigo)},
                           {SqlField.get(() => db.tbl.ProdutoGradeDR.Produto__Ide)},
                           {SqlField.get(() => db.tbl.ProdutoGradeDR.CodigoEan)},
                           {SqlField.get(() => db.tbl.ProdutoGradeDR.TamanhoDR.Codigo)},
                           {SqlField.get(() => db.tbl.ProdutoGradeDR.TamanhoDR.Nome)},
                           {SqlField.get(() => db.tbl.ProdutoGradeDR.CorDR.Codigo)},
                           {SqlField.get(() => db.tbl.ProdutoGradeDR.CorDR.Nome)},
                           {db.tbl.ProdutoPrecoDR.allFields()},
                           {db.tbl.TabelaPrecoDR.allFields()},
                           {db.tbl.FotoDR.allFields()}
            ";
            
            // The photo conditions sit in the ON clause rather than WHERE, so a product with no
            // main, non-inactive photo still appears with null photo columns. Prices join on
            // product Codigo and grid rows on product Ide, so a product with two grid variants and
            // three price rows can give six rows.
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.FotoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Foto__RelacionadoIde, () => db.tbl.FotoDR.RelacionadoIde, db.tbl.ProdutoDR.TABLE_ALIAS)} AND {SqlFilter.equal(() => db.tbl.FotoDR.Principal)} AND {SqlFilter.notEqual(() => db.tbl.FotoDR.Status)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoPrecoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Codigo, () => db.tbl.ProdutoPrecoDR.Produto__Codigo, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.TabelaPrecoDR.TABLE_ALIAS, () => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide, () => db.tbl.TabelaPrecoDR.Ide, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.ClasseDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Classe, () => db.tbl.ProdutoDR.ClasseDR.Codigo, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.SubclasseDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Subclasse, () => db.tbl.ProdutoDR.SubclasseDR.Codigo, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.GrupoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Grupo, () => db.tbl.ProdutoDR.GrupoDR.Codigo, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.MarcaDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Marca, () => db.tbl.ProdutoDR.MarcaDR.Ide, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.ClasseImpostoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.ClasseImposto__Ide, () => db.tbl.ProdutoDR.ClasseImpostoDR.Ide, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.Unidade_VendaDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Unidade_Venda__Ide, () => db.tbl.ProdutoDR.Unidade_VendaDR.Ide, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.CESTDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.CEST, () => db.tbl.ProdutoDR.CESTDR.Ide, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.FamiliaDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Familia, () => db.tbl.ProdutoDR.FamiliaDR.Codigo, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoGradeDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Ide, () => db.tbl.ProdutoGradeDR.Produto__Ide, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoGradeDR.TamanhoDR.TABLE_ALIAS, () => db.tbl.ProdutoGradeDR.Tamanho__Codigo, () => db.tbl.ProdutoGradeDR.TamanhoDR.Codigo, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoGradeDR.CorDR.TABLE_ALIAS, () => db.tbl.ProdutoGradeDR.Cor__Codigo, () => db.tbl.ProdutoGradeDR.CorDR.Codigo, "")}
            ";
            
            
            // Inactive products are excluded, and only price tables whose Custo matches the false
            // parameter are kept. Because the price table is left-joined, a product with no price
            // row has a null Custo, the comparison does not hold, and that product drops out.
            db.where = $@"{SqlFilter.notEqual(() => db.tbl.ProdutoDR.Status)}
                      AND {SqlFilter.equal(() => db.tbl.TabelaPrecoDR.Custo)}
            ";

            // Each parameter is named with SqlFilter.get for the same field that SqlFilter.equal
            // or notEqual used above, which pairs each placeholder with its value. Both Status
            // parameters carry INATIVO as an int, so the notEqual tests keep everything that is
            // not inactive.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.FotoDR.Principal), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.FotoDR.Status), SqlDbType.Int, Registro.Status.INATIVO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TabelaPrecoDR.Custo), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Status), SqlDbType.Int, Registro.Status.INATIVO.toInt())
            };

            // An empty Ide means no price-table filter. When a filter is set, the clause and its
            // parameter are always added as a pair, because a placeholder with no value, or a
            // value with no placeholder, leaves the query broken.
            if (parameter.TabelaPreco.Ide.isNotEmpty()) {
                
                db.where += $@" AND {SqlFilter.equal(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, parameter.TabelaPreco.Ide));
            }

            // Classification codes are ints, and zero means no filter. For example, Classe.Codigo
            // 0 is skipped, while 5 appends an AND on ProdutoDR.Classe with an Int parameter of 5.
            if (parameter.ClassificacaoCollection.Classe.Codigo.isNotZero())
            {
                db.where += $@" AND {SqlFilter.equal(() => db.tbl.ProdutoDR.Classe)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe), SqlDbType.Int, parameter.ClassificacaoCollection.Classe.Codigo));
            }

            // Works the same way as the Classe filter, but on the product's Subclasse code.
            if (parameter.ClassificacaoCollection.Subclasse.Codigo.isNotZero())
            {

                db.where += $@" AND {SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), SqlDbType.Int, parameter.ClassificacaoCollection.Subclasse.Codigo));
            }

            // Works the same way for Grupo, which is also the column the GrupoDR lookup joins on.
            if (parameter.ClassificacaoCollection.Grupo.Codigo.isNotZero())
            {

                db.where += $@" AND {SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), SqlDbType.Int, parameter.ClassificacaoCollection.Grupo.Codigo));
            }

            // Works the same way for Familia.
            if (parameter.ClassificacaoCollection.Familia.Codigo.isNotZero())
            {

                db.where += $@" AND {SqlFilter.equal(() => db.tbl.ProdutoDR.Familia)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia), SqlDbType.Int, parameter.ClassificacaoCollection.Familia.Codigo));
            }

            // Marca is keyed by a Guid rather than an int code, so emptiness is the test here and
            // the parameter is a UniqueIdentifier.
            if (parameter.ClassificacaoCollection.Marca.Ide.isNotEmpty())
            {

                db.where += $@" AND {SqlFilter.equal(() => db.tbl.ProdutoDR.Marca)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.ClassificacaoCollection.Marca.Ide));
            }

            // Filters on the product's market classification Ide, which is not joined or selected
            // above.
            if (parameter.ClassificacaoMercadologica.Ide.isNotEmpty())
            {

                db.where += $@" AND {SqlFilter.equal(() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide), SqlDbType.UniqueIdentifier, parameter.ClassificacaoMercadologica.Ide));
            }

            // Limits the report to one product, though that product can still give several rows
            // through its variants and prices.
            if (parameter.Produto.Ide.isNotEmpty())
            {

                db.where += $@" AND {SqlFilter.equal(() => db.tbl.ProdutoDR.Ide)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Ide), SqlDbType.UniqueIdentifier, parameter.Produto.Ide));
            }


            // Reset before appending, so the query always has exactly one sort key.
            db.orderby = string.Empty;
            // ORDER.PRODUTO sorts by name, and any other value falls back to the sort code
            // (Codigo_Ordenacao).
            if (parameter.OrderBy.Equals(ORDER.PRODUTO))
                db.orderby += SqlOrderBy.ascending(() => db.tbl.ProdutoDR.Nome);
            else
                db.orderby += SqlOrderBy.ascending(() => db.tbl.ProdutoDR.Codigo_Ordenacao);
            
            // Runs the query built from all the members set above and maps each row to a report
            // entity.
            return db.listJoinOrderBy();

        }
    }
}
