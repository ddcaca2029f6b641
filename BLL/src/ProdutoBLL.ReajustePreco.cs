/*
 * Builds product queries for bulk price adjustment and dispatches bulk field updates. Each query
 * method configures a ProdutoDAL by filling its select, join, where and param parts in step, so
 * every filter clause gets a matching SqlParameter. Each method's base filter is built with
 * SqlFilter.notEqual on Status and bound to Registro.Status.all. The first method returns the
 * configured DAL unexecuted, and the two list methods run it themselves.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;


using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime;
using Util.Enumerators;
using Util.Extensions;

namespace BLL {
    public partial class ProdutoBLL {

        /// <summary>
        /// Returns an unexecuted DAL that the caller runs. It joins the sales unit and adds one AND
        /// clause per classification argument that is set.
        /// </summary>
        public static ProdutoDAL createDALProdutoClassificacao(Classe classe, Subclasse subclasse, Grupo grupo, Familia familia, Marca marca, Classificacao_Mercadologica classmerc) {
            ProdutoDAL db = new ProdutoDAL();
            db.select = db.tbl.allFields() + ", " + db.tbl.Unidade_VendaDR.allFields();
            db.join = " " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Unidade_VendaDR.TABLE_ALIAS, () => db.tbl.Unidade_Venda__Ide, () => db.tbl.Unidade_VendaDR.Ide,
                                                                                                   db.tbl.TABLE_ALIAS);
            db.where = SqlFilter.notEqual(() => db.tbl.Status) ?? "";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.all.toInt()) };
            // A Codigo of 0 means no filter for this level, so passing all-zero entities filters
            // only by Status.
            if (!classe.Codigo.Equals(0)) {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Classe);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Classe), SqlDbType.Int, classe.Codigo));
            }
            if (!subclasse.Codigo.Equals(0)) {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Subclasse);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Subclasse), SqlDbType.Int, subclasse.Codigo));
            }
            if (!grupo.Codigo.Equals(0)) {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Grupo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Grupo), SqlDbType.Int, grupo.Codigo));
            }
            if (!familia.Codigo.Equals(0)) {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Familia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Familia), SqlDbType.Int, familia.Codigo));
            }
            // The clause is added only when marca.Codigo is non-zero, but the value bound is
            // marca.Ide as a uniqueidentifier.
            if (!marca.Codigo.Equals(0)) {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Marca);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Marca), SqlDbType.UniqueIdentifier, marca.Ide));
            }
            // This level is tested on Ide rather than Codigo.
            if (classmerc.Ide.isNotEmpty()) {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Classificacao_Mercadologica__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Classificacao_Mercadologica__Ide), SqlDbType.UniqueIdentifier, classmerc.Ide));
            }
            return db;
        }

        public static List<Produto> listProdutosByCodigos(List<string> codigoProdutos) {
            // An empty list returns a new empty list without touching the database. A null list
            // throws here.
            if (!codigoProdutos.Any()) return new List<Produto>();
            ProdutoDAL db = new ProdutoDAL();
            db.where = SqlFilter.notEqual(() => db.tbl.Status) + " AND " + SqlFilter.inForString(() => db.tbl.Codigo, codigoProdutos);
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.all.toInt()) };
            return db.list();
        }

        /// <summary>
        /// Loads the listed products with their sales unit and one price join per price table. The
        /// rows are read through listJoinByClassificacao.
        /// </summary>
        public static List<Produto> listProdutoToReajustePreco(List<string> codigoProdutos, List<TabelaPreco> listTblPrecos) {
            ProdutoDAL db = new ProdutoDAL();
            db.select = db.tbl.allFields() + ", " + db.tbl.Unidade_VendaDR.allFields();
            db.join = " " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Unidade_VendaDR.TABLE_ALIAS, () => db.tbl.Unidade_Venda__Ide, () => db.tbl.Unidade_VendaDR.Ide,
                                                                                                   db.tbl.TABLE_ALIAS);
            db.where = SqlFilter.notEqual(() => db.tbl.Status) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.Codigo, codigoProdutos);
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.all.toInt()) };

            // ind counts only tables with a non-empty Ide, so the suffixes stay contiguous. With
            // three tables where the second has an empty Ide, the suffixes are "0" and "1".
            int ind = 0;
            foreach (var preco in listTblPrecos.Where(i => i.Ide.isNotEmpty())) {
                var ndx = ind.ToString();
                ProdutoPrecoDR precoDR = new ProdutoPrecoDR();
                // Each precoDR is registered on the table record in the same order as its join.
                // Its suffixed alias and parameters keep the repeated price table joins apart.
                db.tbl.Produto_PrecoDR.Add(precoDR);
                db.select += ", " + precoDR.allFields(ndx);
                // A LEFT join keeps products that have no price in this table. The TabelaPreco and
                // Status conditions sit in the ON clause, so they filter price rows, not products.
                db.join += " " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, precoDR.TABLE_ALIAS, () => db.tbl.Codigo, () => precoDR.Produto__Codigo,
                                                    "", null, ndx) + " AND " + SqlFilter.equal(() => precoDR.TabelaPreco__Ide, ndx)
                                                    + " AND " + SqlFilter.notEqual(() => precoDR.Status, ndx);
                db.param.Add(SqlDbParameter.create(SqlField.asTableAndField(() => precoDR.TabelaPreco__Ide, ndx), SqlDbType.UniqueIdentifier, preco.Ide));
                db.param.Add(SqlDbParameter.create(SqlField.asTableAndField(() => precoDR.Status, ndx), SqlDbType.Int, Registro.Status.all.toInt()));
                ind++;
            }
            return db.listJoinByClassificacao();
        }

        /// <summary>
        /// With products given, NOME goes to updateNomeEmLote and other fields go to the overload
        /// that takes the product list and the new value. With an empty list, the update is made
        /// from the old value to the new one.
        /// </summary>
        public static void updateCamposEmLote(Entity.Produto.CAMPOS_FOR_ALTERACAO_LOTE campo, object oldCampo, object newCampo, List<Produto> produtos) {
            if (produtos.Any()) {
                if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.NOME))
                    updateNomeEmLote(produtos);
                else
                    updateCamposEmLote(campo, produtos, newCampo);
            } else
                updateCamposEmLote(campo, oldCampo, newCampo);
        }

    }
}
