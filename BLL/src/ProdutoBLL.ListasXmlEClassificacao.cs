/*
 * Product lists are fetched by filling a ProdutoDAL instance's select, join, where and parameter
 * list with SQL fragments and then calling one of its list methods. One path finds products whose
 * codes or EANs match values read for import, restricted to one supplier's links. The other
 * filters by classification, joins one price row per selected price table, and adds a date
 * condition chosen by the readjustment type. Each fragment that names a parameter is paired with
 * an entry in db.param, so the two must change together.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Util;
using Util.Enumerators;
using Util.Extensions;
namespace BLL {
    public partial class ProdutoBLL {
        /// <summary>
        /// Any one of the codes in cods can match the product code, either manufacturer code, the
        /// EAN or the supplier's own code; eans widens the search to the grade EAN as well.
        /// </summary>
        public static List<Produto> listToImportXML(Produto.TIPO_CODIGO_PRODUTO tipoCodigo, List<string> cods, List<string> eans, Guid ideFornec) {
            ProdutoDAL db = new ProdutoDAL();

            db.select = $@"{db.tbl.allFields()},
                           {db.tbl.ProdutoGradeDR.allFields()},
                           {db.tbl.Produto_FornecedorDR.allFields()}";
            db.join = $@" {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoGradeDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.ProdutoGradeDR.Produto__Ide, db.tbl.TABLE_ALIAS)}
                      AND {SqlFilter.notEqual(() => db.tbl.ProdutoGradeDR.Status)}";
            // The supplier link must belong to ideFornec and either apply to the whole product
            // (grade bound to Guid.Empty below) or to the same grade row joined above.
            db.join += $@" {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.Produto_FornecedorDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.Produto_FornecedorDR.Produto__Ide)}
                       AND {SqlFilter.notEqual(() => db.tbl.Produto_FornecedorDR.Status)} 
                       AND ({SqlFilter.equal(() => db.tbl.Produto_FornecedorDR.ProdutoGrade__Ide)} OR {SqlField.tableAndField(() => db.tbl.Produto_FornecedorDR.ProdutoGrade__Ide)} = {SqlField.tableAndField(() => db.tbl.ProdutoGradeDR.Ide)})
                       AND {SqlFilter.equal(() => db.tbl.Produto_FornecedorDR.Cli_For__Ide)}";

            db.@where = $@" {SqlFilter.notEqual(() => db.tbl.Status)} AND
                          ({SqlFilter.inForString(() => db.tbl.Codigo, cods)} OR 
                           {SqlFilter.inForString(() => db.tbl.Codigo_Fabricante1, cods)} OR 
                           {SqlFilter.inForString(() => db.tbl.Codigo_Fabricante2, cods)} OR 
                           {SqlFilter.inForString(() => db.tbl.Codigo_EAN, cods)} OR
                           {SqlFilter.inForString(() => db.tbl.Produto_FornecedorDR.Codigo_Fornecedor, cods)}";
            // An empty eans list adds no EAN alternatives, leaving only the cods checks inside the
            // group.
            if (eans.Any()) {
                db.@where += $@" OR {SqlFilter.inForString(() => db.tbl.Codigo, eans)} OR 
                                   {SqlFilter.inForString(() => db.tbl.Codigo_Fabricante1, eans)} OR 
                                   {SqlFilter.inForString(() => db.tbl.Codigo_Fabricante2, eans)}  OR 
                                   {SqlFilter.inForString(() => db.tbl.Codigo_EAN, eans)}  OR 
                                   {SqlFilter.inForString(() => db.tbl.ProdutoGradeDR.CodigoEan, eans)}";
            }

            db.@where += ")";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.TODOS.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto_FornecedorDR.Cli_For__Ide), SqlDbType.UniqueIdentifier, ideFornec),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto_FornecedorDR.ProdutoGrade__Ide), SqlDbType.UniqueIdentifier, Guid.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto_FornecedorDR.Status), SqlDbType.Int, Registro.Status.TODOS.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoGradeDR.Status), SqlDbType.Int, Registro.Status.TODOS.toInt())
            };
            return db.listJoinFornecedores();
        }

        public static List<Produto> listProdutoByClassificacao(Classe classe, Subclasse subclasse, Grupo grupo, Familia familia, Marca marca,
                                        Classificacao_Mercadologica classmerc, List<TabelaPreco> listTblPrecos, DateTime data,
                                        Produto.TIPO_DATA_REAJUSTE tipoDataReajuste = Produto.TIPO_DATA_REAJUSTE.ATUAL) {
            ProdutoDAL db = createDALProdutoClassificacao(classe, subclasse, grupo, familia, marca, classmerc);
            // qtdTblPreco counts entries with a non-empty Ide. The DATAALTERACAO branch uses it to
            // detect its last pass and close the parenthesis.
            int c = 0,
                qtdTblPreco = listTblPrecos.Where(i => !i.Ide.isEmpty()).Count();
            foreach (var item in listTblPrecos.Where(i => i.Ide.isNotEmpty())) {
                // The counter becomes the alias and parameter suffix, so two price tables give
                // suffixes "0" and "1". Because the join is INNER, a product is returned only if
                // it has a price row in every selected table.
                string tabela = c.ToString();
                var precoDR = new ProdutoPrecoDR();
                db.tbl.Produto_PrecoDR.Add(precoDR);
                db.select += $", {precoDR.allFields(tabela)}";
                db.join += $" {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, precoDR.TABLE_ALIAS, () => db.tbl.Codigo, () => precoDR.Produto__Codigo, "", null, tabela)} AND {SqlFilter.equal(() => precoDR.TabelaPreco__Ide, tabela)} AND {SqlFilter.notEqual(() => precoDR.Status,tabela)}";
                db.param.Add(SqlDbParameter.create(SqlField.asTableAndField(() => precoDR.TabelaPreco__Ide, tabela), SqlDbType.UniqueIdentifier, item.Ide));
                db.param.Add(SqlDbParameter.create(SqlField.asTableAndField(() => precoDR.Status, tabela), SqlDbType.Int, Registro.Status.TODOS.toInt()));
                c++;
            }


            // ATUAL matches none of these branches and adds no date filter.
            if (tipoDataReajuste.Equals(Produto.TIPO_DATA_REAJUSTE.DATACADASTRO)) {
                db.where += $@" AND {SqlFilter.greaterEqual(() => db.tbl.Data_Cadastro)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Cadastro), SqlDbType.DateTime, data));
            } else if (tipoDataReajuste.Equals(Produto.TIPO_DATA_REAJUSTE.ENTRADA)) {
                MovimentoDR movto = new MovimentoDR();
                movto.Movimento_ProdutoDR = new Movimento_ProdutoDR();
                db.join += $@" {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, movto.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.Codigo, () => movto.Movimento_ProdutoDR.Produto__Codigo)} 
                                   {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, movto.TABLE_ALIAS, () => movto.Movimento_ProdutoDR.Movimento__Ide, () => movto.Ide)}";
                // Entry mode keeps products whose movement has the entry/return operation type and
                // was made effective on or after data.
                db.where += $@" AND {SqlFilter.equal(() => db.tbl.movimentoDR.Tipo_Operacao)} AND 
                                        {SqlFilter.greaterEqual(() => db.tbl.movimentoDR.Efetivado_Data)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.movimentoDR.Tipo_Operacao), SqlDbType.VarChar, Operacao.TIPO.ENTRADA_DEVOLUCAO.toStringDescription()));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.movimentoDR.Efetivado_Data), SqlDbType.DateTime, data));
            } else if (tipoDataReajuste.Equals(Produto.TIPO_DATA_REAJUSTE.DATAALTERACAO)) {
                // The counter restarts so the suffixes match the price-table aliases joined
                // earlier. With two tables this builds " AND (cond0 OR cond1) ". With one table, c
                // is 0 and equal to qtdTblPreco - 1, so the group opens and closes in the same
                // pass.
                c = 0;
                foreach (var item in listTblPrecos.Where(i => i.Ide.isNotEmpty())) {
                    string tabela = c.ToString();
                    var precoDR = new ProdutoPrecoDR();
                    if (c == 0) { db.where += " AND ("; } else { db.where += " OR "; }
                    db.where += $"{SqlFilter.lessEqualOnlyDate(() => precoDR.DataAlteracao, tabela)}";
                    if (c == (qtdTblPreco - 1)) { db.where += ") "; }
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => precoDR.DataAlteracao, tabela), SqlDbType.DateTime, data));
                    c++;
                }
            } else if (tipoDataReajuste.Equals(Produto.TIPO_DATA_REAJUSTE.ELTALTERACAO)) {
                // Unlike the previous branch, the group is opened and closed outside the loop,
                // guarded by a non-zero count so no empty "AND ()" is produced. The date test is
                // on or after data rather than on or before.
                c = 0;
                if (qtdTblPreco.isGreaterThanZero()) {
                    db.where += " AND (";
                    foreach (var item in listTblPrecos.Where(i => i.Ide.isNotEmpty())) {
                        string tabela = c.ToString();
                        var precoDR = new ProdutoPrecoDR();
                        if (c.isNotZero()) { db.where += " OR "; }
                        db.where += $"{SqlFilter.greaterEqualOnlyDate(() => precoDR.DataAlteracao, tabela)}";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => precoDR.DataAlteracao, tabela), SqlDbType.DateTime, data));
                        c++;
                    }
                    db.where += ") ";
                }
            }
            return db.listJoinByClassificacao();
        }
    }
}
