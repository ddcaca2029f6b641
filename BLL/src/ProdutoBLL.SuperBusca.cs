/*
 * Builds and runs the product super search as a single SQL query. Its select list, joins and
 * filters come from three inputs: the printing-layout fields to show, the fields chosen for text
 * search and a SuperBuscaProdutoParameter. Flags on db.tbl decide which related tables are joined.
 * They are set first because the later steps read them, and the text filters use columns of those
 * joined tables. db.select, db.join, db.where and db.param then grow together, each SQL fragment
 * naming a parameter that SqlFilter.get builds for the same field and suffix. The query ends
 * ordered and paged and is read with listJoinToSearch.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameter;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Enumerators;
using Util.Extensions;
using static Entity.ProdutoPromocao;

namespace BLL
{
    public partial class ProdutoBLL
    {
        #region List

        /// <summary>
        /// Returns one page of products: it skips skip rows and returns at most take. nome is the
        /// search text. An empty value adds no text filter, a leading "*" switches to multi-term
        /// matching, and anything else gives a per-field LIKE with parameters. orderby, when given,
        /// is used as it stands as the ORDER BY text.
        /// </summary>
        public static List<Produto> list(string nome, string orderby, int skip, int take, List<LayoutImpressaoField> fields,
                                               List<FieldsForSearch> fieldsForSearches, SuperBuscaProdutoParameter superBuscaProdutoParameter)
        {
            ProdutoDAL db = new ProdutoDAL();
            // The stock record is created before the flags because the Filial parameter and the
            // stock subqueries below refer to its fields.
            db.tbl.Estoque_AtualDR = new Estoque_AtualDR();

            // A related table is needed when a layout field name starts with its prefix. Classe,
            // Subclasse, Grupo, Familia and Marca are also needed when chosen as a search field,
            // because the search conditions use the joined table's Nome column.
            db.tbl.NeedsClasse = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.ClasseFieldName)) || fieldsForSearches.Contains(FieldsForSearch.Classe);
            db.tbl.NeedsSubClasse = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.SubClasseFieldName)) || fieldsForSearches.Contains(FieldsForSearch.Subclasse);

            db.tbl.NeedsGrupo = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.GrupoFieldName)) || fieldsForSearches.Contains(FieldsForSearch.Grupo);
            db.tbl.NeedsFamilia = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.FamiliaFieldName)) || fieldsForSearches.Contains(FieldsForSearch.Familia);
            db.tbl.NeedsMarca = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.MarcaFieldName)) || fieldsForSearches.Contains(FieldsForSearch.Marca);
            // The flags from here down to the tax class come from layout fields only.
            db.tbl.NeedsCest = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.CestFieldName));
            db.tbl.NeedsEstoqueAtual = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.EstoqueAtualFieldName));
            // The unit factor is needed by either of two layout prefixes.
            db.tbl.NeedsUnidadeFator = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.UnidadeFatorFieldName)) ||
                                       fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.UnidadeVendaOuFatorFieldName));
            db.tbl.NeedsEstoqueAtualComposicao = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.EstoqueAtualComposicaoFieldName));
            db.tbl.NeedsPrecos = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.PrecosFieldName));
            db.tbl.NeedsEstoqueTotal = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.EstoqueTotalFieldName));
            db.tbl.NeedsClasseImposto = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.ClasseImpostoFieldName));
            // The Imendes table is joined whenever its sync-status filter is not Desabilitado or
            // an IdImendes is given, because both filters near the end of the method use its
            // columns.
            db.tbl.NeedsImendes = !superBuscaProdutoParameter.StatusSinconizacaoImendes.toStringDescription().Equals(ProdutoImendes.StatusSinconizacaoImendes.Desabilitado.toStringDescription()) || superBuscaProdutoParameter.IdImendes.isNotZero();

            // The base select always holds every product field and every sales-unit field; the
            // sales-unit join is added further down.
            db.select = $@"{db.tbl.allFields()},
                           {db.tbl.Unidade_VendaDR.allFields()}";

            db.join = string.Empty;
            db.where = string.Empty;

            // These two parameters are always sent. The first is the status value used by the
            // product status filter. The second is the logged-in branch, or 1 when no branch is
            // set, used by the current-stock subquery.
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Todos.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Estoque_AtualDR.Filial), System.Data.SqlDbType.Int, Login.get.Filial?.Codigo ?? 1)
            };

            if (db.tbl.NeedsEstoqueAtual)
            {
                // A correlated subquery sums the Qtde of the stock rows whose product equals this
                // product's Codigo in the logged-in branch, and reads the sum into EstoqueAtual.
                db.select += $@", (SELECT SUM({SqlField.onlyField(() => db.tbl.Estoque_AtualDR.Qtde)}) 
                                   FROM {db.tbl.Estoque_AtualDR.TABLE_ALIAS} 
                                   WHERE {SqlField.onlyField(() => db.tbl.Estoque_AtualDR.Produto)} = {SqlField.tableAndField(() => db.tbl.Codigo)} 
                                   AND {SqlFilter.equal(() => db.tbl.Estoque_AtualDR.Filial)}) AS {SqlField.onlyAlias(() => db.tbl.EstoqueAtual)}";
            }

            // Composition stock: for each ingredient of the product's composition, the branch
            // stock is divided by the ingredient quantity and the smallest result is kept.
            // Example: ingredient A needs 2 with 10 in stock, giving 5; ingredient B needs 3 with
            // 9 in stock, giving 3; so EstoqueAtualComposicao is 3. A second subquery reads the
            // composition's BaixarEstoque into EstoqueAtualOrdemProducao.
            if (db.tbl.NeedsEstoqueAtualComposicao)
            {
                ProdutoInsumoDR tblInsumo = new ProdutoInsumoDR();
                ProdutoComposicaoDR tblComposicao = new ProdutoComposicaoDR();

                // The stock table is joined here under the Composicao suffix, so its alias and its
                // Filial parameter stay apart from the current-stock subquery above.
                db.select += $@", (SELECT MIN({SqlField.tableAndField(() => db.tbl.Estoque_AtualDR.Qtde, "Composicao")}/{SqlField.tableAndField(() => new ProdutoInsumoDR().Qtde)})
                                   FROM {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, tblInsumo.TABLE_ALIAS, () => tblComposicao.Ide, () => tblInsumo.ProdutoComposicao__Ide, tblComposicao.TABLE_ALIAS)}
                                  {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Estoque_AtualDR.TABLE_ALIAS, () => tblInsumo.ProdutoInsumo__Codigo, () => db.tbl.Estoque_AtualDR.Produto, "", null, "Composicao")}
                                   WHERE {SqlField.tableAndField(() => tblComposicao.Produto__Codigo)} = {SqlField.tableAndField(() => db.tbl.Codigo)} AND {SqlFilter.equal(() => db.tbl.Estoque_AtualDR.Filial, "Composicao")}) AS {SqlField.onlyAlias(() => db.tbl.EstoqueAtualComposicao)},
                                  (SELECT {SqlField.tableAndField(() => tblComposicao.BaixarEstoque)} FROM {tblComposicao.TABLE_ALIAS} 
                                   WHERE {SqlField.tableAndField(() => tblComposicao.Produto__Codigo)} = {SqlField.tableAndField(() => db.tbl.Codigo)}) AS {SqlField.onlyAlias(() => db.tbl.EstoqueAtualOrdemProducao)}";

                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => tblComposicao.Produto__Codigo), System.Data.SqlDbType.VarChar, SqlField.tableAndField(() => db.tbl.Codigo)));
                // Branch parameter for the Composicao-suffixed filter, with the same fallback to
                // 1.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Filial, "Composicao"), System.Data.SqlDbType.Int, Entity.Login.get.Filial?.Codigo ?? 1));
            }

            if (db.tbl.NeedsEstoqueTotal)
            {
                db.select += $@", (SELECT SUM({SqlField.onlyField(() => db.tbl.Estoque_AtualDR.Qtde)}) 
                                   FROM {db.tbl.Estoque_AtualDR.TABLE_ALIAS} 
                                   WHERE {SqlField.onlyField(() => db.tbl.Estoque_AtualDR.Produto__Ide)} = {SqlField.tableAndField(() => db.tbl.Ide)}
                                    AND {SqlFilter.notEqual(() => db.tbl.Estoque_AtualDR.Status)}) AS {SqlField.onlyAlias(() => db.tbl.EstoqueTotal)} ";

                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Status), System.Data.SqlDbType.Int, Registro.Status.Todos.toInt()));
            }

            // This is a plain assignment, so the sales-unit join must come before the optional
            // joins below, which append to db.join; moving it after them would drop them.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Unidade_VendaDR.TABLE_ALIAS,
                                   () => db.tbl.Unidade_Venda__Ide,
                                   () => db.tbl.Unidade_VendaDR.Ide,
                                   db.tbl.TABLE_ALIAS) ?? "";

            // Each optional block adds the table's fields to the select and a LEFT JOIN, so
            // products with no match still appear, with the related fields empty.
            if (db.tbl.NeedsClasse)
            {
                db.select += $@", {db.tbl.ClasseDR.allFields()}";
                db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ClasseDR.TABLE_ALIAS, () => db.tbl.Classe, () => db.tbl.ClasseDR.Codigo);
            }

            if (db.tbl.NeedsSubClasse)
            {
                db.select += $@", {db.tbl.SubclasseDR.allFields()}";
                db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.SubclasseDR.TABLE_ALIAS, () => db.tbl.Subclasse, () => db.tbl.SubclasseDR.Codigo);
            }


            if (db.tbl.NeedsGrupo)
            {
                db.select += $@", {db.tbl.GrupoDR.allFields()}";
                db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.GrupoDR.TABLE_ALIAS, () => db.tbl.Grupo, () => db.tbl.GrupoDR.Codigo);
            }

            if (db.tbl.NeedsFamilia)
            {
                db.select += $@", {db.tbl.FamiliaDR.allFields()}";
                db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.FamiliaDR.TABLE_ALIAS, () => db.tbl.Familia, () => db.tbl.FamiliaDR.Codigo);
            }

            if (db.tbl.NeedsMarca)
            {
                db.select += $@", {db.tbl.MarcaDR.allFields()}";
                // Marca is joined on the brand's Ide, whereas Classe, Subclasse, Grupo and Familia
                // match on Codigo.
                db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MarcaDR.TABLE_ALIAS, () => db.tbl.Marca, () => db.tbl.MarcaDR.Ide);
            }

            if (db.tbl.NeedsCest)
            {
                db.select += $@", {db.tbl.CESTDR.allFields()}";
                db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.CESTDR.TABLE_ALIAS, () => db.tbl.CEST, () => db.tbl.CESTDR.Ide);
            }

            // Adds one LEFT JOIN per price layout field. aux gives each join its own suffix (0, 1,
            // 2 and so on), used in its field aliases, table alias and parameter names, so several
            // price tables can be shown side by side.
            if (db.tbl.NeedsPrecos)
            {
                int aux = 0;
                foreach (var item in fields.Where(i => i.Nome.StartsWith(LayoutImpressaoField.PrecosFieldName)))
                {
                    string idx = aux.ToString();
                    var precoDR = new ProdutoPrecoDR();

                    // The price records are added to Produto_PrecoDR in the same order as their
                    // suffixes.
                    db.tbl.Produto_PrecoDR.Add(precoDR);

                    db.select += $@", {precoDR.allFields(idx)}";

                    db.join += $@" {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, precoDR.TABLE_ALIAS, () => db.tbl.Codigo, () => precoDR.Produto__Codigo, "", null, idx)}
                                AND {SqlFilter.equal(() => precoDR.TabelaPreco__Ide, idx)}
                                AND {SqlFilter.notEqual(() => precoDR.Status, idx)}";

                    // The price table Ide is the text after the last dot of the layout field name;
                    // a name whose last segment is not a Guid makes Guid.Parse throw
                    // FormatException.
                    db.param.Add(SqlDbParameter.create(SqlField.asTableAndField(() => precoDR.TabelaPreco__Ide, idx), System.Data.SqlDbType.UniqueIdentifier, Guid.Parse(item.Nome.Split('.').Last())));
                    db.param.Add(SqlDbParameter.create(SqlField.asTableAndField(() => precoDR.Status, idx), System.Data.SqlDbType.Int, Registro.Status.Todos.toInt()));

                    aux++;
                }
            }

            if (db.tbl.NeedsUnidadeFator)
            {
                // The sales-unit table is joined a second time under ALIAS_UNIDADEFATOR so its
                // columns do not clash with those of the first join.
                db.select += $@", {db.tbl.Unidade_VendaDR.allFields(db.tbl.ALIAS_UNIDADEFATOR)}";

                db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Unidade_VendaDR.TABLE_ALIAS,
                                        () => db.tbl.Unidade_Venda__Ide,
                                        () => db.tbl.Unidade_VendaDR.Ide, "", null, db.tbl.ALIAS_UNIDADEFATOR);
            }

            if (db.tbl.NeedsClasseImposto)
            {
                db.select += $@", {db.tbl.ClasseImpostoDR.allFields()}";

                db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ClasseImpostoDR.TABLE_ALIAS,
                                        () => db.tbl.ClasseImposto__Ide,
                                        () => db.tbl.ClasseImpostoDR.Ide);
            }

            if (db.tbl.NeedsImendes)
            {
                // Joined by product Ide; the IdImendes and sync-status filters further down need
                // this join.
                db.select += $@", {db.tbl.ProdutoImendesDR.allFields()}";

                db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoImendesDR.TABLE_ALIAS,
                                        () => db.tbl.Ide,
                                        () => db.tbl.ProdutoImendesDR.Produto__Ide);
            }

            db.where = $@"{SqlFilter.notEqual(() => db.tbl.Status)} ";

            // An empty search text skips all text conditions, leaving only the status filter and
            // the parameter filters below.
            if (nome.isNotEmpty())
            {
                string sqlWhere = string.Empty;

                // and holds " OR " whenever any search field is chosen, so text conditions on
                // different fields are alternatives: a product matches when any one field does.
                string and = Util.Extensions.IntExtension.isGreaterThanZero(fieldsForSearches.Count()) ? " OR " : string.Empty;

                if (nome.StartsWith("*"))
                {
                    // The text after "*" is upper-cased and split on "*" into terms. Example:
                    // "*dip*500" gives the terms DIP and 500.
                    List<string> list_nome = nome.ToUpper().Substring(1).Split('*').ToList();
                    string s_fields = string.Empty;
                    int s_fields_count = 0;

                    // Each chosen column is appended with a trailing comma, and s_fields_count
                    // counts them, to build one combined expression.
                    if (fieldsForSearches.Contains(FieldsForSearch.Codigo))
                    {
                        s_fields += $"{SqlField.tableAndField(() => db.tbl.Codigo)},";
                        s_fields_count++;
                    }
                    if (fieldsForSearches.Contains(FieldsForSearch.Codigo_Fabricante1))
                    {
                        s_fields += $"{SqlField.tableAndField(() => db.tbl.Codigo_Fabricante1)},";
                        s_fields_count++;
                    }
                    if (fieldsForSearches.Contains(FieldsForSearch.Codigo_Fabricante2))
                    {
                        s_fields += $"{SqlField.tableAndField(() => db.tbl.Codigo_Fabricante2)},";
                        s_fields_count++;
                    }
                    if (fieldsForSearches.Contains(FieldsForSearch.Codigo_Ean))
                    {
                        s_fields += $"{SqlField.tableAndField(() => db.tbl.Codigo_EAN)},";
                        s_fields_count++;
                    }
                    if (fieldsForSearches.Contains(FieldsForSearch.Nome))
                    {
                        s_fields += $"{SqlField.tableAndField(() => db.tbl.Nome)},";
                        s_fields_count++;
                    }
                    if (fieldsForSearches.Contains(FieldsForSearch.Principio_Ativo))
                    {
                        s_fields += $"{SqlField.tableAndField(() => db.tbl.MedPrincipioAtivo)},";
                        s_fields_count++;
                    }
                    if (fieldsForSearches.Contains(FieldsForSearch.NomeApelido))
                    {
                        s_fields += $"{SqlField.tableAndField(() => db.tbl.NomeApelido)},";
                        s_fields_count++;
                    }
                    if (fieldsForSearches.Contains(FieldsForSearch.NomeNF))
                    {
                        s_fields += $"{SqlField.tableAndField(() => db.tbl.NomeNF)},";
                        s_fields_count++;
                    }
                    if (fieldsForSearches.Contains(FieldsForSearch.Classe))
                    {
                        s_fields += $"{SqlField.tableAndField(() => db.tbl.ClasseDR.Nome)},";
                        s_fields_count++;
                    }
                    if (fieldsForSearches.Contains(FieldsForSearch.Subclasse))
                    {
                        s_fields += $"{SqlField.tableAndField(() => db.tbl.SubclasseDR.Nome)},";
                        s_fields_count++;
                    }
                    if (fieldsForSearches.Contains(FieldsForSearch.Grupo))
                    {
                        s_fields += $"{SqlField.tableAndField(() => db.tbl.GrupoDR.Nome)},";
                        s_fields_count++;
                    }
                    if (fieldsForSearches.Contains(FieldsForSearch.Familia))
                    {
                        s_fields += $"{SqlField.tableAndField(() => db.tbl.FamiliaDR.Nome)},";
                        s_fields_count++;
                    }
                    if (fieldsForSearches.Contains(FieldsForSearch.Marca))
                    {
                        s_fields += $"{SqlField.tableAndField(() => db.tbl.MarcaDR.Nome)},";
                        s_fields_count++;
                    }
                    if (fieldsForSearches.Contains(FieldsForSearch.Obs))
                    {
                        s_fields += $"{SqlField.tableAndField(() => db.tbl.Obs)},";
                        s_fields_count++;
                    }

                    // When no listed column is chosen, no combined test is added.
                    if (s_fields.isNotEmpty())
                    {
                        // With two or more columns the trailing comma is cut and the list is
                        // wrapped in CONCAT; for Codigo and Nome the expression becomes
                        // CONCAT(<Codigo column>,<Nome column>). A single column is used alone,
                        // without the comma.
                        if (s_fields_count > 1)
                            s_fields = "CONCAT(" + s_fields.formatMaxLenght(s_fields.Length - 1) + ")";
                        else
                            s_fields = (s_fields.formatMaxLenght(s_fields.Length - 1) ?? "");

                        // The terms go to SqlFilter.likeAll with the combined expression given as
                        // customField in place of the Nome column.
                        sqlWhere += $@"{ SqlFilter.likeAll(()=> db.tbl.Nome, list_nome, true, customField: s_fields)}";
                    }


                    // Each chosen field is then also tested on its own with the same terms. Once
                    // the combined test exists, every one of these is joined to it with and.
                    if (fieldsForSearches.Contains(FieldsForSearch.Codigo))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.likeAll(() => db.tbl.Codigo, list_nome, true)}";
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Nome))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.likeAll(() => db.tbl.Nome, list_nome, true)}";
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Obs))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.likeAll(() => db.tbl.Obs, list_nome, true)}";
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Classe))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.likeAll(() => db.tbl.ClasseDR.Nome, list_nome, true)}";
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Subclasse))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.likeAll(() => db.tbl.SubclasseDR.Nome, list_nome, true)}";
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Grupo))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.likeAll(() => db.tbl.GrupoDR.Nome, list_nome, true)}";
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Familia))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.likeAll(() => db.tbl.FamiliaDR.Nome, list_nome, true)}";
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Marca))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.likeAll(() => db.tbl.MarcaDR.Nome, list_nome, true)}";
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Codigo_Fabricante1))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.likeAll(() => db.tbl.Codigo_Fabricante1, list_nome, true)}";
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Codigo_Fabricante2))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.likeAll(() => db.tbl.Codigo_Fabricante2, list_nome, true)}";
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Codigo_Ean))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.likeAll(() => db.tbl.Codigo_EAN, list_nome, true)}";
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Principio_Ativo))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.likeAll(() => db.tbl.MedPrincipioAtivo, list_nome, true)}";
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.NomeApelido))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.likeAll(() => db.tbl.NomeApelido, list_nome, true)}";
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.NomeNF))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.likeAll(() => db.tbl.NomeNF, list_nome, true)}";
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.CodigoAdicional))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@" ({SqlFilter.likeAll(()=> db.tbl.CodigoAdicionalDR.CodigoAdicional, list_nome, true, customField: SqlField.onlyAlias(()=> db.tbl.CodigoAdicionalDR.CodigoAdicional))})";
                        db.join += string.Format(@" OUTER APPLY (
                                        SELECT TOP 1 {0} 
                                        FROM {1}  
                                        WHERE ({2} = {3} AND
                                               {4} <> {5}) AND
                                               {6}
                                   ) {7}CoreDRca",
                                   db.tbl.CodigoAdicionalDR.allFields(),
                                   db.tbl.CodigoAdicionalDR.TABLE_ALIAS,
                                   SqlField.tableAndField(() => db.tbl.CodigoAdicionalDR.Produto__Ide), SqlField.tableAndField(() => db.tbl.Ide),
                                   SqlField.tableAndField(() => db.tbl.CodigoAdicionalDR.Status), Registro.Status.Todos.toInt(),
                                   SqlFilter.inForString(() => db.tbl.CodigoAdicionalDR.CodigoAdicional, list_nome), db.tbl.CodigoAdicionalDR.TABLE_NAME);
                    }

                    // All text conditions sit inside one pair of parentheses after AND, so the OR
                    // between them cannot loosen the status filter.
                    if (sqlWhere.isNotEmpty())
                        db.where += $" AND ({sqlWhere})";
                }
                else
                {
                    // Plain search: each chosen field adds a LIKE against its own parameter. Code
                    // fields (Codigo, manufacturer codes, EAN, additional code) take nome as
                    // typed, so unless the user types a wildcard they must equal it. Name fields
                    // take nome followed by %, a prefix match. Example: 7891 matches the Codigo
                    // 7891 only, but any Nome starting with 7891.
                    if (fieldsForSearches.Contains(FieldsForSearch.Codigo))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.like(() => db.tbl.Codigo)} ";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.VarChar, nome ?? ""));
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Nome))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.like(() => db.tbl.Nome)} ";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, nome + "%"));
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Codigo_Fabricante1))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.like(() => db.tbl.Codigo_Fabricante1)} ";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo_Fabricante1), System.Data.SqlDbType.VarChar, nome ?? ""));
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Codigo_Fabricante2))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.like(() => db.tbl.Codigo_Fabricante2)} ";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo_Fabricante2), System.Data.SqlDbType.VarChar, nome ?? ""));
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Classe))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.like(() => db.tbl.ClasseDR.Nome)} ";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClasseDR.Nome), System.Data.SqlDbType.VarChar, nome + "%"));
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Subclasse))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.like(() => db.tbl.SubclasseDR.Nome)} ";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.SubclasseDR.Nome), System.Data.SqlDbType.VarChar, nome + "%"));
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Grupo))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.like(() => db.tbl.GrupoDR.Nome)} ";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.GrupoDR.Nome), System.Data.SqlDbType.VarChar, nome + "%"));
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Familia))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.like(() => db.tbl.FamiliaDR.Nome)} ";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.FamiliaDR.Nome), System.Data.SqlDbType.VarChar, nome + "%"));
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Marca))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.like(() => db.tbl.MarcaDR.Nome)} ";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MarcaDR.Nome), System.Data.SqlDbType.VarChar, nome + "%"));
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Codigo_Ean))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.like(() => db.tbl.Codigo_EAN)} ";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo_EAN), System.Data.SqlDbType.VarChar, nome ?? ""));
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Principio_Ativo))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.like(() => db.tbl.MedPrincipioAtivo)} ";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MedPrincipioAtivo), System.Data.SqlDbType.VarChar, nome + "%"));
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.NomeApelido))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.like(() => db.tbl.NomeApelido)} ";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NomeApelido), System.Data.SqlDbType.VarChar, nome + "%"));
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.NomeNF))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.like(() => db.tbl.NomeNF)} ";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NomeNF), System.Data.SqlDbType.VarChar, nome + "%"));
                    }

                    if (fieldsForSearches.Contains(FieldsForSearch.Obs))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.like(() => db.tbl.Obs)} ";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Obs), System.Data.SqlDbType.VarChar, nome + "%"));
                    }

                    // The additional code is filtered twice: once in the outer where, and once
                    // inside the OUTER APPLY, which uses the ca alias and its own ca-suffixed
                    // parameter.
                    if (fieldsForSearches.Contains(FieldsForSearch.CodigoAdicional))
                    {
                        sqlWhere += sqlWhere.isEmpty() ? string.Empty : and;
                        sqlWhere += $@"{SqlFilter.like(() => db.tbl.CodigoAdicionalDR.CodigoAdicional)} ";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CodigoAdicionalDR.CodigoAdicional), System.Data.SqlDbType.VarChar, nome ?? ""));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CodigoAdicionalDR.CodigoAdicional, null, "ca"), System.Data.SqlDbType.VarChar, nome ?? ""));

                        db.join += string.Format(@" 
                                  OUTER APPLY (
                                        SELECT TOP 1 {0} 
                                        FROM {1} 
                                        WHERE ({2} = {3} AND
                                               {4} <> {5}) AND 
                                               {6}
                                  ) {7}CoreDR",
                                   SqlField.onlyField(() => db.tbl.CodigoAdicionalDR.CodigoAdicional),
                                   db.tbl.CodigoAdicionalDR.customTable_Alias("ca"),
                                   SqlField.tableAndField(() => db.tbl.CodigoAdicionalDR.Produto__Ide, "ca"), SqlField.tableAndField(() => db.tbl.Ide),
                                   SqlField.tableAndField(() => db.tbl.CodigoAdicionalDR.Status, "ca"), Registro.Status.Todos.toInt(),
                                   SqlFilter.like(() => db.tbl.CodigoAdicionalDR.CodigoAdicional, "ca", "", false), db.tbl.CodigoAdicionalDR.TABLE_NAME);
                    }

                    // The plain conditions are grouped in one parenthesis after AND, as in the "*"
                    // branch.
                    if (sqlWhere.isNotEmpty())
                        db.where += $" AND ({sqlWhere})";
                }
            }

            if (superBuscaProdutoParameter.TipoProduto != Produto.TIPO.Todos)
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.Tipo)} ";
                // The product type is compared by its description text.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.VarChar, superBuscaProdutoParameter.TipoProduto.toStringDescription()));
            }

            // Nullable flags: null lets both values pass, while true or false keeps only the
            // matching products.
            if (superBuscaProdutoParameter.Insumo != null)
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.Insumo)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Insumo), System.Data.SqlDbType.Bit, superBuscaProdutoParameter.Insumo));
            }

            if (superBuscaProdutoParameter.ProdutoFabricado != null)
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.Fabricado)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fabricado), System.Data.SqlDbType.Bit, superBuscaProdutoParameter.ProdutoFabricado));
            }

            if (superBuscaProdutoParameter.Couvert != null)
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.Produto_Couvert)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto_Couvert), System.Data.SqlDbType.Bit, superBuscaProdutoParameter.Couvert));
            }

            if (superBuscaProdutoParameter.Kit != null)
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.UtilizaKit)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.UtilizaKit), System.Data.SqlDbType.Bit, superBuscaProdutoParameter.Kit));
            }

            if (superBuscaProdutoParameter.Desagregado != null)
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.Desagregado)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desagregado), System.Data.SqlDbType.Bit, superBuscaProdutoParameter.Desagregado));
            }

            if (superBuscaProdutoParameter.Inativo != null)
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.Inativo)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), System.Data.SqlDbType.Bit, superBuscaProdutoParameter.Inativo));
            }

            if (superBuscaProdutoParameter.Bloqueado != null)
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.Bloqueado)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Bloqueado), System.Data.SqlDbType.Bit, superBuscaProdutoParameter.Bloqueado));
            }

            if (superBuscaProdutoParameter.ProdutoFracionado != null)
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.Fracionado)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fracionado), System.Data.SqlDbType.Bit, superBuscaProdutoParameter.ProdutoFracionado));
            }

            if (superBuscaProdutoParameter.ExportarBalanca != null)
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.Exportar_Balanca)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Exportar_Balanca), System.Data.SqlDbType.Bit, superBuscaProdutoParameter.ExportarBalanca));
            }

            if (superBuscaProdutoParameter.Adicional != null)
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.Adicional)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Adicional), System.Data.SqlDbType.Bit, superBuscaProdutoParameter.Adicional));
            }

            // A zero IdMercos means no Mercos filter.
            if (superBuscaProdutoParameter.IdMercos.isNotZero())
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.IdMercos)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdMercos), System.Data.SqlDbType.Int, superBuscaProdutoParameter.IdMercos));
            }

            // Lookups filter by the selected record's Ide.
            if (superBuscaProdutoParameter.ClasseImposto?.Ide.isNotEmpty() ?? false)
            {
                db.where += $"AND {SqlFilter.equal(() => db.tbl.ClasseImposto__Ide)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClasseImposto__Ide), System.Data.SqlDbType.UniqueIdentifier, superBuscaProdutoParameter.ClasseImposto.Ide));
            }

            if (superBuscaProdutoParameter.UnidadeVenda?.Ide.isNotEmpty() ?? false)
            {
                db.where += $"AND {SqlFilter.equal(() => db.tbl.Unidade_Venda__Ide)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Unidade_Venda__Ide), System.Data.SqlDbType.UniqueIdentifier, superBuscaProdutoParameter.UnidadeVenda.Ide));
            }

            if (superBuscaProdutoParameter.ClassificacaoMercadologica?.Ide.isNotEmpty() ?? false)
            {
                db.where += $"AND {SqlFilter.equal(() => db.tbl.Classificacao_Mercadologica__Ide)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Classificacao_Mercadologica__Ide), System.Data.SqlDbType.UniqueIdentifier, superBuscaProdutoParameter.ClassificacaoMercadologica.Ide));
            }

            // Selection lists are written into the SQL as IN lists without parameters; Marca uses
            // Guids, the others use int codes.
            if (superBuscaProdutoParameter.ClassesSelecionadasParaFiltro?.Any() ?? false)
            {
                db.where += $" AND {SqlFilter.inForInt(() => db.tbl.Classe, superBuscaProdutoParameter.ClassesSelecionadasParaFiltro)}";
            }

            if (superBuscaProdutoParameter.SubclassesSelecionadasParaFiltro?.Any() ?? false)
            {
                db.where += $" AND {SqlFilter.inForInt(() => db.tbl.Subclasse, superBuscaProdutoParameter.SubclassesSelecionadasParaFiltro)}";
            }

            if (superBuscaProdutoParameter.GruposSelecionadasParaFiltro?.Any() ?? false)
            {
                db.where += $" AND {SqlFilter.inForInt(() => db.tbl.Grupo, superBuscaProdutoParameter.GruposSelecionadasParaFiltro)}";
            }

            if (superBuscaProdutoParameter.FamiliasSelecionadasParaFiltro?.Any() ?? false)
            {
                db.where += $" AND {SqlFilter.inForInt(() => db.tbl.Familia, superBuscaProdutoParameter.FamiliasSelecionadasParaFiltro)}";
            }

            if (superBuscaProdutoParameter.MarcasSelecionadasParaFiltro?.Any() ?? false)
            {
                db.where += $" AND {SqlFilter.inForGuid(() => db.tbl.Marca, superBuscaProdutoParameter.MarcasSelecionadasParaFiltro)}";
            }

            if (!superBuscaProdutoParameter.TipoPromocao.Equals(TIPO.Todos))
            {
                db.where += $"AND {SqlFilter.equal(() => db.tbl.Tipo_Promocao)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo_Promocao), System.Data.SqlDbType.Int, superBuscaProdutoParameter.TipoPromocao.toInt()));
            }

            // Filters on the joined Imendes row, which is present because NeedsImendes was set for
            // a non-zero IdImendes.
            if (superBuscaProdutoParameter.IdImendes.isNotZero())
            {
                db.where += $"AND {SqlFilter.equal(() => db.tbl.ProdutoImendesDR.IdImendes)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoImendesDR.IdImendes), System.Data.SqlDbType.Int, superBuscaProdutoParameter.IdImendes));
            }

            // Sync-status filter. The join is present because NeedsImendes was set for any status
            // other than Desabilitado.
            if (!superBuscaProdutoParameter.StatusSinconizacaoImendes.Equals(ProdutoImendes.StatusSinconizacaoImendes.Desabilitado))
            {
                // Sincronizados keeps products whose Imendes DataEnvio falls on today and whose
                // DataDevolucao equals the default date from Util.Tool.getDefaultDateTime; both
                // are compared by date only.
                if (superBuscaProdutoParameter.StatusSinconizacaoImendes.Equals(ProdutoImendes.StatusSinconizacaoImendes.Sincronizados))
                {
                    db.where += $"AND {SqlFilter.equalOnlyDate(() => db.tbl.ProdutoImendesDR.DataEnvio)} ";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoImendesDR.DataEnvio), System.Data.SqlDbType.Date, DateTime.Now));

                    db.where += $"AND {SqlFilter.equalOnlyDate(() => db.tbl.ProdutoImendesDR.DataDevolucao)} ";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoImendesDR.DataDevolucao), System.Data.SqlDbType.Date, Util.Tool.getDefaultDateTime()));
                }

                // NaoSincronizados keeps products whose DataDevolucao differs from that default
                // date. Any other status adds no condition but still keeps the join.
                if (superBuscaProdutoParameter.StatusSinconizacaoImendes.Equals(ProdutoImendes.StatusSinconizacaoImendes.NaoSincronizados))
                {
                    db.where += $"AND {SqlFilter.notEqual(() => db.tbl.ProdutoImendesDR.DataDevolucao)} ";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoImendesDR.DataDevolucao), System.Data.SqlDbType.Date, Util.Tool.getDefaultDateTime()));
                }
            }

            // A caller's orderby is used as raw SQL text; otherwise products are sorted by Nome
            // ascending.
            db.orderby = !string.IsNullOrEmpty(orderby) ? orderby : SqlOrderBy.ascending(() => db.tbl.Nome) ?? "";

            // Paging: skip rows are passed over and at most take are returned.
            db.skip = skip;
            db.take = take;

            // Runs the assembled query with db.param and returns the page of products.
            return db.listJoinToSearch();
        }

        #endregion
    }
}
