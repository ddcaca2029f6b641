/*
 * Looks up products for the business layer by their various codes, by ide or by grade. Each query
 * method creates its own ProdutoDAL and fills its select, join, where and parameter members before
 * calling one DAL fetch, so that setup must come first. Every query built here excludes rows whose
 * status equals APAGADO. getByCodigoForMovimento chains several lookups until one yields a product
 * with an ide, and the public movement and price-search methods build on it. Methods named
 * OnlyProduto skip fillProduto, while get and getAllCodigoForMovimento pass their result through
 * it.
 */
using DAL;
using DAL.Repositorys;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using Util;
using System.Data;
using System.Data.SqlClient;

namespace BLL {
    public partial class ProdutoBLL{

        /// <summary>
        /// Finds a product whose main, manufacturer 1, manufacturer 2, EAN or additional code
        /// equals codigo. An empty codigo returns an empty Produto without querying.
        /// </summary>
        public static Produto getAllCodigo(string codigo) {
            if(codigo.isEmpty()) return new Produto();

            var db = new ProdutoDAL();
            db.select = db.tbl.allFields();

            // LEFT join: products without rows in the extra-code table can still be returned
            // when the match is on the main, manufacturer or EAN code.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.CodigoAdicionalDR.TABLE_ALIAS,
                                        () => db.tbl.Ide, () => db.tbl.CodigoAdicionalDR.Produto__Ide, db.tbl.TABLE_ALIAS);

            // Because of the LEFT join, the extra-code status is null when a product has no
            // extra-code row. Accepting null keeps such products, while a deleted extra-code row
            // is rejected.
            db.where = $@"(({SqlFilter.equal(() => db.tbl.Codigo)}) OR
                           ({SqlFilter.equal(() => db.tbl.Codigo_Fabricante1)}) OR
                           ({SqlFilter.equal(() => db.tbl.Codigo_Fabricante2)}) OR
                           ({SqlFilter.equal(() => db.tbl.Codigo_EAN)}) OR
                           ({SqlFilter.equal(() => db.tbl.CodigoAdicionalDR.CodigoAdicional)})) AND
                           {SqlFilter.notEqual(() => db.tbl.Status)} AND
                           ({SqlFilter.notEqual(() => db.tbl.CodigoAdicionalDR.Status)} OR {SqlFilter.isNull(() => db.tbl.CodigoAdicionalDR.Status)})";

            // The same codigo value is bound once for each of the five code columns compared in
            // the filter.
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo_Fabricante1), SqlDbType.VarChar, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo_Fabricante2), SqlDbType.VarChar, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo_EAN), SqlDbType.VarChar, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CodigoAdicionalDR.CodigoAdicional), SqlDbType.VarChar, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CodigoAdicionalDR.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt())
            };

            return db.getForMovimento();
        }

        /// <summary>
        /// Tries the lookups in a fixed order and stops as soon as one returns a product with an
        /// ide: getByCodigoPadraoFilial, then getAllCodigo, then the grade codes, then getAllCodigo
        /// again with leading zeros removed. An empty codigo yields an empty Produto.
        /// </summary>
        private static Produto getByCodigoForMovimento(string codigo) {
            Produto p = new Produto();

            if(codigo.isNotEmpty()) {
                p = getByCodigoPadraoFilial(codigo);
                if(p.Ide.isEmpty()) p = getAllCodigo(codigo);
                if(p.Ide.isEmpty()) p = getByCodigoGrade(codigo);

                // Example: "000789" is retried as "789". A code made only of zeros, such as
                // "0000", trims to empty and is not retried, so the empty product from the earlier
                // steps is returned.
                if (p.Ide.isEmpty() && codigo.TrimStart('0').isNotEmpty()) {
                    codigo = codigo.TrimStart('0');
                    p = getAllCodigo(codigo);
                }
            }

            return p;
        }
        /// <summary>
        /// Same cascade as getAllCodigoForMovimento_OnlyProduto, except that the product found, or
        /// the empty one, is then passed through fillProduto.
        /// </summary>
        public static Produto getAllCodigoForMovimento(string codigo) => fillProduto(getByCodigoForMovimento(codigo));

        /// <summary>Retorna todos do produto sem o preço do produto.</summary>
        public static Produto getAllCodigoForMovimento_OnlyProduto(string codigo) => getByCodigoForMovimento(codigo);

        /// <summary>
        /// A grade is searched first by its code and, when that finds no code, by its EAN grade;
        /// the product is then loaded through getByGrade.
        /// </summary>
        public static Produto getByCodigoGrade(string codigo) {
            if(codigo.isEmpty()) return new Produto();
            var pg = ProdutoGradeBLL.get(codigo);
            if(pg.Codigo.isEmpty()) pg = ProdutoGradeBLL.getByEanGrade(codigo);
            return getByGrade(pg);
        }

        public static Produto getByIdeGrade(Guid ide) => getByGrade(ProdutoGradeBLL.get(ide));

        /// <summary>
        /// An empty grade code means no grade was found, so an empty Produto is returned. Otherwise
        /// the owning product is loaded without fillProduto, and the grade is kept on it as
        /// SelectedGrade so callers know which grade matched.
        /// </summary>
        public static Produto getByGrade(ProdutoGrade pg) {
            if(pg.Codigo.isEmpty()) return new Produto();

            var p = getOnlyProduto(pg.Produto__Ide);
            p.SelectedGrade = pg;

            return p;
        }

        /// <summary>
        /// Matches only the main code column, unlike getAllCodigo, and passes the row through
        /// fillProduto.
        /// </summary>
        public static Produto get(string codigo) {
            var db = new ProdutoDAL();

            db.where = $@"({SqlFilter.equal(() => db.tbl.Codigo)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt())
            };

            return fillProduto(db.get());
        }

        /// <summary>
        /// Captura um produto a partir do ide.
        /// </summary>
        /// <param name="ide">Identificador único de um produto.</param>
        public static Produto get(Guid ide) {
            var db = new ProdutoDAL();

            db.where = $@"({SqlFilter.equal(() => db.tbl.Ide)}) AND 
                          ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt())
            };

            return fillProduto(db.get());
        }

        public static Guid getIdeProduto(string codigoPrincipal) {
            var db = new ProdutoDAL();
            // Only the Ide column is selected, so the query can be read as a single scalar by
            // execScalarGuid.
            db.field = SqlField.tableAndField(() => db.tbl.Ide) ?? "";

            db.where = $@"({SqlFilter.equal(() => db.tbl.Codigo)}) AND 
                          ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, codigoPrincipal),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt())
            };

            return db.execScalarGuid();
        }

        /// <summary>Valida e retorna apenas as funções necessárias para gerar um cupom no formato LIGHT p/ GOURMET.</summary>
        /// <param name="codigo">Código do produto.</param>
        public static Produto getLightToGourmet(string codigo) {
            var apagado = Registro.Status.APAGADO.toInt();
            // Reads through the class-level db with a predicate instead of building a ProdutoDAL
            // query. An exact match on the main code that is not deleted is taken, and a null
            // result becomes an empty Produto before filling.
            var p = db.First(i => i.Codigo.Equals(codigo) && !i.Status.Equals(apagado)) ?? new Produto();
            return fillLightProdutoToGourmet(p);
        }
        
        /// <summary>Valida e retorna apenas as funções necessárias para gerar um cupom no formato LIGHT.</summary>
        /// <param name="codigo">Código do produto.</param>
        public static Produto getLightToInsumos(string codigo) {
            var apagado = Registro.Status.APAGADO.toInt();
            // Same lookup as getLightToGourmet; only the filling step differs.
            var p = db.First(i => i.Codigo.Equals(codigo) && !i.Status.Equals(apagado)) ?? new Produto();
            return fillLightProdutoToInsumos(p);
        }

        /// <summary>
        /// Captura o produto sem os dados de preço a partir de seu ide.
        /// </summary>
        /// <param name="ideProduto">Identificador único de um produto.</param>
        public static Produto getOnlyProduto(Guid ideProduto) {
            var db = new ProdutoDAL();
            
            db.where = $@"({SqlFilter.equal(() => db.tbl.Ide)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ideProduto),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt())
            };

            // Unlike get(Guid), the row is returned as read, without fillProduto.
            return db.get();
        }

        /// <summary>Captura o produto a partir de seu código.</summary>
        /// <param name="codigoPrincipal">Código do produto.</param>
        public static Produto getOnlyProduto(string codigoPrincipal) {
            var db = new ProdutoDAL();

            db.where = $@"({SqlFilter.equal(() => db.tbl.Codigo)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, codigoPrincipal),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt())
            };

            return db.get();
        }

       /// <summary>
       /// Returns the product together with its sale unit fields. Because the join is INNER, a
       /// product whose Unidade_Venda__Ide has no matching unit row is not found.
       /// </summary>
       public static Produto getJoinUnidade(string codigo) {
            var db = new ProdutoDAL();
            db.select = $"{db.tbl.allFields()}, {db.tbl.Unidade_VendaDR.allFields()}";

            // The ?? "" keeps db.join a string if SqlJoin.join returns null.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Unidade_VendaDR.TABLE_ALIAS, 
                                        () => db.tbl.Unidade_Venda__Ide, () => db.tbl.Unidade_VendaDR.Ide, db.tbl.TABLE_ALIAS) ?? "";

            db.where = $"{SqlFilter.equal(() => db.tbl.Codigo)} AND {SqlFilter.notEqual(() => db.tbl.Status)}";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt())
            };

            return db.getJoinUnidade();
        }

        /// <summary>
        /// Loads the product through the movement cascade without fillProduto, then decides its
        /// SelectedPreco for price table tabela.
        /// </summary>
        public static Produto getByBuscaPreco(string codigo, Guid tabela) {
            var p = getAllCodigoForMovimento_OnlyProduto(codigo);
            // Only PERSONALIZADA promotions are computed here. calculaValorPromocao combines the
            // time-based promotional price for this product and table with the promotion
            // percentage and value and the product's Preco_Decimal.
            if(p.Tipo_Promocao.Equals(ProdutoPromocao.TIPO.PERSONALIZADA.toInt())) {
                var pp = ProdutoPrecoBLL.getPrecoPromocaoPorTempoJoinTabelaByProdutoIde(p.Ide, tabela);
                p.SelectedPreco = ProdutoPromocaoBLL.calculaValorPromocao((ProdutoPromocao.TIPO)p.Tipo_Promocao, pp.Preco, pp.ProdutoPromocao.Perc,
                                                                            pp.ProdutoPromocao.Valor, p.Preco_Decimal);
            }
            // When no promotion set a price, or the promotion computed zero, the regular price of
            // the product code in the same table is used.
            if(p.SelectedPreco.isZero()) p.SelectedPreco = ProdutoPrecoBLL.get(p.Codigo, tabela).Preco;
            return p;
        }

        /// <summary>
        /// Matches the four product code columns, but not the additional codes, and also requires
        /// the product to be neither blocked nor inactive.
        /// </summary>
        private static Produto getProduto(string codigo, Guid tabela) {
            var db = new ProdutoDAL();

            db.select = $@"{db.tbl.allFields()},
                           {db.tbl.ProdutoPrecoDR.allFields()}";

            // The WHERE condition on TabelaPreco__Ide requires a price row for tabela, so a
            // product with no price in that table is not returned despite the LEFT join.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoPrecoDR.TABLE_ALIAS, 
                                        () => db.tbl.Codigo, () => db.tbl.ProdutoPrecoDR.Produto__Codigo, db.tbl.TABLE_ALIAS) ?? "";

            db.where = $@"({SqlFilter.equal(() => db.tbl.Codigo)} OR
                          {SqlFilter.equal(() => db.tbl.Codigo_Fabricante1)} OR
                          {SqlFilter.equal(() => db.tbl.Codigo_Fabricante2)} OR
                          {SqlFilter.equal(() => db.tbl.Codigo_EAN)}) AND
                          {SqlFilter.equal(() => db.tbl.Bloqueado)} AND
                          {SqlFilter.notEqual(() => db.tbl.Status)} AND
                          {SqlFilter.equal(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide)} AND
                          {SqlFilter.equal(() => db.tbl.Inativo)}";

            // Bloqueado and Inativo are bound to false, so the equality filters keep only products
            // where both flags are off.
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo_Fabricante1), SqlDbType.VarChar, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo_Fabricante2), SqlDbType.VarChar, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo_EAN), SqlDbType.VarChar, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Bloqueado), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, tabela),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), SqlDbType.Bit, false)
            };

            return db.getByBuscaPreco();
        }

        /// <summary>
        /// Looks up by main code without fillProduto and turns a missing product into an
        /// ExceptionFP. Callers therefore get either a product with a code or an exception.
        /// </summary>
        public static Produto getAndValidProduto(string codigo) {
            var p = getOnlyProduto(codigo);
            if(p.Codigo.isEmpty()) throw new ExceptionFP("Não foi possível identificar o produto selecionado.");

            return p;
        }
    }
}
