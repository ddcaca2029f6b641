/*
 * Builds and runs the SQL behind the goods-entry reports: item listings for a single movement (all
 * entry items, or only those whose quantity differs from zero in a chosen direction), a detailed
 * item listing across many movements, and a summary with one row per movement. Each static method
 * creates its own RelEntradasDAL, fills its select, join, where (and for the summary, groupby)
 * strings with fragments made by SqlField, SqlFilter and SqlJoin, and fills param with the values.
 * A filter fragment and its parameter are both derived from the same field expression, so each
 * placeholder written into the SQL needs a matching entry in param. A DAL listing method then
 * returns the rows as RelEntradas, and the two report methods re-sort that list in memory
 * according to the requested ordering.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Util.Enumerators;
using Util.Extensions;

namespace BLL.Reports
{
    /// <summary>
    /// Holds no state of its own: every method is static and works on a fresh DAL instance, so
    /// calls do not affect one another and can be made in any order.
    /// </summary>
    public class RelEntradasBLL
    {
        /// <summary>
        /// Returns every entry item of the movement mov with its product, current stock for the
        /// movement's branch and grade, its price in tabelaPreco, and the grade's colour and size.
        /// mov.Ide and tabelaPreco.Ide are read directly, so both arguments must be non-null.
        /// </summary>
        public static List<RelEntradas> getContagem(Movimento mov, TabelaPreco tabelaPreco)
        {
            RelEntradasDAL db = new RelEntradasDAL();
            // Selects all columns of the eight tables the joins below bring in; every table named
            // here must also appear in the join string, or the column list refers to an alias SQL
            // does not know.
            db.select = db.tbl.MovimentoDR.allFields() + ", " + db.tbl.Movimento_ProdutoDR.allFields() + ", " + db.tbl.ProdutoDR.allFields() + ", " + db.tbl.Estoque_AtualDR.allFields() + @", 
                           " + db.tbl.Produto_PrecoDR.allFields() + ", " + db.tbl.ProdutoGradeDR.allFields() + ", " + db.tbl.CorDR.allFields() + ", " + db.tbl.TamanhoDR.allFields();

            // Only the item join is INNER, so a movement without items gives no rows. The Produto
            // and Estoque_Atual status tests and the price-table test sit in the ON clause of LEFT
            // joins rather than in WHERE: a product, stock or price row that fails them only
            // leaves its columns NULL, and the item itself is still listed. Estoque_Atual is
            // matched on three keys at once (product, branch of the movement, grade), giving the
            // stock of that exact grade in that branch.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide, "") + @"  AND " + SqlFilter.notEqual(() => db.tbl.ProdutoDR.Status) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Estoque_AtualDR.TABLE_ALIAS,
                                                        new List<Expression<Func<int>>> { () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.MovimentoDR.Filial__Codigo, () => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide },
                                                        new List<Expression<Func<int>>> { () => db.tbl.Estoque_AtualDR.Produto__Ide, () => db.tbl.Estoque_AtualDR.Filial, () => db.tbl.Estoque_AtualDR.ProdutoGrade__Ide }, "", null, null, false) + @" AND " + SqlFilter.notEqual(() => db.tbl.Estoque_AtualDR.Status) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Produto_PrecoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Ide, () => db.tbl.Produto_PrecoDR.Produto__Ide, "") + @" 
                         AND " + SqlFilter.equal(() => db.tbl.Produto_PrecoDR.TabelaPreco__Ide) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoGradeDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide, () => db.tbl.ProdutoGradeDR.Ide, "") + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.CorDR.TABLE_ALIAS, () => db.tbl.ProdutoGradeDR.Cor__Codigo, () => db.tbl.CorDR.Codigo, "") + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.TamanhoDR.TABLE_ALIAS, () => db.tbl.ProdutoGradeDR.Tamanho__Codigo, () => db.tbl.TamanhoDR.Codigo, "");


            // Restricts the result to the one movement and to its entry items; the type value is
            // passed as the literal string "E" in param below.
            db.where = SqlFilter.equal(() => db.tbl.MovimentoDR.Ide) + @" AND 
                          " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Tipo);


            // Five values, one for each placeholder written above. Both Status values are
            // Registro.Status.ALL used with notEqual, so product and stock rows whose status
            // equals it are left out of their LEFT joins.
            db.param = new List<SqlParameter>() {
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.MovimentoDR.Ide), SqlDbType.UniqueIdentifier, mov.Ide),
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Tipo), SqlDbType.VarChar, 'E'.ToString()),
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.Produto_PrecoDR.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, tabelaPreco.Ide),
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.Estoque_AtualDR.Status), SqlDbType.Int, Registro.Status.ALL.toInt()),
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.ProdutoDR.Status), SqlDbType.Int, Registro.Status.ALL.toInt())
            };

            return db.listContagens();
        }

        /// <summary>
        /// Same query as getContagem, narrowed by comparing each item's Qtde with zero in the way
        /// tipoDiferencaContagem selects. Example: items with Qtde 3, 0 and -2 give 3 and -2 for
        /// Diferente, only 3 for Mais, and only -2 for Menos.
        /// </summary>
        public static List<RelEntradas> getContagemComDiferenca(Movimento mov, TabelaPreco tabelaPreco, RelEntradas.TipoDiferencaContagem tipoDiferencaContagem)
        {
            RelEntradasDAL db = new RelEntradasDAL();
            db.select = db.tbl.MovimentoDR.allFields() + @"
                            , " + db.tbl.Movimento_ProdutoDR.allFields() + @"
                            , " + db.tbl.ProdutoDR.allFields() + @"
                            , " + db.tbl.Estoque_AtualDR.allFields() + @"
                            , " + db.tbl.Produto_PrecoDR.allFields() + @"
                            , " + db.tbl.ProdutoGradeDR.allFields() + @"
                            , " + db.tbl.CorDR.allFields() + @"
                            , " + db.tbl.TamanhoDR.allFields();

            // Same joins and ON-clause filters as getContagem, written out as a separate copy, so
            // a change to the join logic has to be made in both methods.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide, "") + @"  AND " + SqlFilter.notEqual(() => db.tbl.ProdutoDR.Status) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Estoque_AtualDR.TABLE_ALIAS,
                                                        new List<Expression<Func<int>>> { () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.MovimentoDR.Filial__Codigo, () => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide },
                                                        new List<Expression<Func<int>>> { () => db.tbl.Estoque_AtualDR.Produto__Ide, () => db.tbl.Estoque_AtualDR.Filial, () => db.tbl.Estoque_AtualDR.ProdutoGrade__Ide }, "", null, null, false) + @" AND " + SqlFilter.notEqual(() => db.tbl.Estoque_AtualDR.Status) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Produto_PrecoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Ide, () => db.tbl.Produto_PrecoDR.Produto__Ide, "") + @" 
                         AND " + SqlFilter.equal(() => db.tbl.Produto_PrecoDR.TabelaPreco__Ide) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoGradeDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide, () => db.tbl.ProdutoGradeDR.Ide, "") + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.CorDR.TABLE_ALIAS, () => db.tbl.ProdutoGradeDR.Cor__Codigo, () => db.tbl.CorDR.Codigo, "") + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.TamanhoDR.TABLE_ALIAS, () => db.tbl.ProdutoGradeDR.Tamanho__Codigo, () => db.tbl.TamanhoDR.Codigo, "");


            // The clause deliberately ends with AND; the quantity comparison appended by the
            // branch below completes it.
            db.where = SqlFilter.equal(() => db.tbl.MovimentoDR.Ide) + @" AND 
                          " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Tipo) + @" AND ";

            // All three branches compare Movimento_Produto.Qtde against the same parameter, which
            // param sets to 0.
            if (tipoDiferencaContagem.Equals(RelEntradas.TipoDiferencaContagem.Diferente))
            {
                db.where += SqlFilter.notEqual(() => db.tbl.Movimento_ProdutoDR.Qtde);
            }
            else if (tipoDiferencaContagem.Equals(RelEntradas.TipoDiferencaContagem.Mais))
            {
                db.where += SqlFilter.greater(() => db.tbl.Movimento_ProdutoDR.Qtde);
            }
            else if (tipoDiferencaContagem.Equals(RelEntradas.TipoDiferencaContagem.Menos))
            {
                db.where += SqlFilter.less(() => db.tbl.Movimento_ProdutoDR.Qtde);
            }


            // Unlike getContagem, the item type comes from
            // Movimento_Produto.TIPO.E.toStringDescription(). The Qtde parameter is added
            // whichever branch ran, and it supplies the 0 that the comparison needs.
            db.param = new List<SqlParameter>() {
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.MovimentoDR.Ide), SqlDbType.UniqueIdentifier, mov.Ide),
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Tipo), SqlDbType.VarChar, Movimento_Produto.TIPO.E.toStringDescription()),
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Qtde), SqlDbType.Int, 0),
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.Produto_PrecoDR.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, tabelaPreco.Ide),
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.Estoque_AtualDR.Status), SqlDbType.Int, Registro.Status.ALL.toInt()),
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.ProdutoDR.Status), SqlDbType.Int, Registro.Status.ALL.toInt())
            };

            return db.listContagens();
        }

        /// <summary>
        /// Detailed entry report: one row per item of every movement matching the fixed conditions
        /// (Efetivado true, Desefetivado false) and the optional filters in parameter, with
        /// product, supplier, employee, brand, stock and current price, then sorted in memory.
        /// TabelaPreco, ReportBase.Filial, Operacao, Fornecedor, every Classificacao level, Produto
        /// and Funcionario are all dereferenced, so each must be set even when its filter is not
        /// wanted.
        /// </summary>
        public static List<RelEntradas> list(RelEntradaParameter parameter)
        {
            RelEntradasDAL db = new RelEntradasDAL();


            // Correlated scalar subquery that looks up, for each result row, the product's price
            // in the chosen price table by product code, skipping price rows whose status equals
            // Registro.Status.ALL. TOP 1 keeps it to a single value, as a scalar subquery
            // requires. When no price row matches, the column is NULL and the row is still kept.
            // Produto_Preco is not joined in the outer query, so this is the only source of the
            // price here.
            String precoAtual = @" (SELECT TOP 1 " + SqlField.get(() => db.tbl.Produto_PrecoDR.Preco) + @"
                                  FROM " + db.tbl.Produto_PrecoDR.TABLE_ALIAS + @"
                                  WHERE " + SqlFilter.equal(() => db.tbl.Produto_PrecoDR.TabelaPreco__Ide) + @"
                                  AND " + SqlField.tableAndField(() => db.tbl.Produto_PrecoDR.Produto__Codigo) + @" = " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo) + @"
                                  AND " + SqlFilter.notEqual(() => db.tbl.Produto_PrecoDR.Status) + @"
                                  ) AS " + SqlField.onlyAlias(() => db.tbl.ProdutoPreco) + @"
                                  ";


            // The price subquery sits in the column list, so it is evaluated once per result row
            // rather than through a join.
            db.select = db.tbl.MovimentoDR.allFields() + @", 
                           " + db.tbl.Movimento_ProdutoDR.allFields() + @", 
                           " + db.tbl.ProdutoDR.allFields() + @", 
                           " + db.tbl.Estoque_AtualDR.allFields() + @", 
                           " + db.tbl.FornecedorDR.allFields() + @", 
                           " + db.tbl.FuncionarioDR.allFields() + @", 
                           " + db.tbl.ProdutoDR.MarcaDR.allFields() + @", 
                           " + precoAtual;

            // Unlike the single-movement queries, product and stock are matched on codes
            // (Produto__Codigo, Produto__Codigo_Grade) instead of Ide columns. The supplier is
            // matched on the movement's Cli_For code, the employee on Vendedor__Ide, and the brand
            // on the product's Marca. Stock keeps the same three-key match and status test in its
            // ON clause.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo, "") + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MovimentoDR.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Codigo, () => db.tbl.MovimentoDR.Cli_ForDR.Codigo, "") + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.FuncionarioDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Vendedor__Ide, () => db.tbl.FuncionarioDR.Ide, "") + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.MarcaDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.MarcaDR.Ide, () => db.tbl.ProdutoDR.Marca, "") + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Estoque_AtualDR.TABLE_ALIAS,
                                                        new List<Expression<Func<int>>> { () => db.tbl.Movimento_ProdutoDR.Produto__Codigo, () => db.tbl.MovimentoDR.Filial__Codigo, () => db.tbl.Movimento_ProdutoDR.Produto__Codigo_Grade },
                                                        new List<Expression<Func<int>>> { () => db.tbl.Estoque_AtualDR.Produto, () => db.tbl.Estoque_AtualDR.Filial, () => db.tbl.Estoque_AtualDR.Produto__Codigo_Grade }, "", null, null, false) + @" AND " + SqlFilter.notEqual(() => db.tbl.Estoque_AtualDR.Status);


            // Fixed conditions: the movement type equals the entry type, the item type is either E
            // or S, Efetivado is true and Desefetivado is false. The IN list takes its values from
            // the list passed here, and param holds no entry for it.
            db.where = SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo) + @"  
                    AND (" + SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, new List<string>() 
                                                                            { 
                                                                                Movimento_Produto.TIPO.E.toStringDescription(),
                                                                                Movimento_Produto.TIPO.S.toStringDescription()
                                                                            }) + @")
                    AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @"
                    AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado);


            // TabelaPreco__Ide and Produto_Preco.Status are not used in WHERE. They feed the price
            // subquery in the column list, so that subquery depends on them even though no filter
            // appears to use them.
            db.param = new List<SqlParameter>() {
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.MovimentoDR.Tipo), SqlDbType.VarChar, Movimento_Produto.TIPO.E.toStringDescription()),
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false),
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.Produto_PrecoDR.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, parameter.TabelaPreco.Ide),
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.Produto_PrecoDR.Status), SqlDbType.Int, Registro.Status.ALL.toInt()),
                        SqlDbParameter.create( SqlFilter.get(() => db.tbl.Estoque_AtualDR.Status), SqlDbType.Int, Registro.Status.ALL.toInt())
            };

            // Each optional filter below appends an AND condition together with its parameter, and
            // is skipped when its value is zero or empty. A branch code of 0 therefore means all
            // branches. Example: Filial 2 together with Fornecedor 15 keeps only entries from
            // branch 2 with supplier 15.
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }

            // TipoData selects which movement date the range applies to: SAIDA uses
            // Nota_Entrada_Emissao, ENTRADA uses Data, and RECEBIMENTO uses
            // NotaEntradaRecebimento. Any other value applies no date filter at all.
            if (parameter.TipoData.Equals(RelEntradas.TIPO_DATA.SAIDA))
            {

                // Both bounds are on the same field, so the suffixes dataIN and dataFN keep their
                // parameter names apart. The same suffixes are passed to SqlFilter.get in the two
                // lines below so the parameters match the placeholders.
                db.where += " AND (" + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Nota_Entrada_Emissao, null, "dataIN", "dataFN") + ")";

                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Nota_Entrada_Emissao, "dataIN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Nota_Entrada_Emissao, "dataFN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
            }
            else if (parameter.TipoData.Equals(RelEntradas.TIPO_DATA.ENTRADA))
            {
                db.where += " AND (" + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "dataIN", "dataFN") + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "dataIN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "dataFN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
            }
            else if (parameter.TipoData.Equals(RelEntradas.TIPO_DATA.RECEBIMENTO))
            {
                db.where += " AND (" + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.NotaEntradaRecebimento, null, "dataIN", "dataFN") + ")";

                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.NotaEntradaRecebimento, "dataIN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.NotaEntradaRecebimento, "dataFN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
            }


            if (parameter.Operacao.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Operacao__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operacao__Codigo), SqlDbType.Int, parameter.Operacao.Codigo));
            }

            if (parameter.Fornecedor.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Cli_For__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Cli_For__Codigo), SqlDbType.Int, parameter.Fornecedor.Codigo));
            }

            // Sequencia is held as text in the parameter object and is converted with toInt to
            // fill an Int parameter.
            if (parameter.Sequencia.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Sequencia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Sequencia), SqlDbType.Int, parameter.Sequencia.toInt()));
            }

            // The four classification levels are independent conditions on Produto columns, so
            // setting Grupo without Classe still filters by Grupo alone, and any combination is
            // ANDed together.
            if (parameter.Classificacao.Classe.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classe);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe), SqlDbType.Int, parameter.Classificacao.Classe.Codigo));
            }
            if (parameter.Classificacao.Subclasse.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), SqlDbType.Int, parameter.Classificacao.Subclasse.Codigo));
            }
            if (parameter.Classificacao.Grupo.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), SqlDbType.Int, parameter.Classificacao.Grupo.Codigo));
            }
            if (parameter.Classificacao.Familia.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Familia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia), SqlDbType.Int, parameter.Classificacao.Familia.Codigo));
            }
            // The brand is tested by its Ide and bound as UniqueIdentifier, not by a numeric code
            // like the other classification levels.
            if (parameter.Classificacao.Marca.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
            }

            // The product is filtered by its code as VarChar here, while listResumido filters by
            // the product's Ide.
            if (parameter.Produto.getCodigo.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo), SqlDbType.VarChar, parameter.Produto.getCodigo));
            }

            // Funcionario filters on the movement's Vendedor__Ide, the same column the employee
            // join uses.
            if (parameter.Funcionario.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Vendedor__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Vendedor__Ide), SqlDbType.UniqueIdentifier, parameter.Funcionario.Ide));
            }

            // listJoinRelatorio returns one RelEntradas per item row; the ordering below is
            // applied afterwards in memory.
            List<RelEntradas> listEntradas = db.listJoinRelatorio();

            // LINQ OrderBy is a stable sort, so rows tied on every key keep the order they had
            // from the DAL. The first three orderings all sort by supplier name and then date,
            // differing only in the third key: the product's branch code, the item line, or the
            // product name. The others sort by a single key. An OrderBy value not listed here
            // leaves the DAL order unchanged.
            if (parameter.OrderBy.Equals(RelEntradaParameter.ORDENACAO.NOME_FORNECEDOR))
                listEntradas = listEntradas.OrderBy(i => i.Fornecedor.Nome).ThenBy(i => i.Data).ThenBy(i => i.Produto.getCodigo_PadraoFilial).ToList();
            else if (parameter.OrderBy.Equals(RelEntradaParameter.ORDENACAO.LINHA_ITEM))
                listEntradas = listEntradas.OrderBy(i => i.Fornecedor.Nome).ThenBy(i => i.Data).ThenBy(i => i.Movimento_Produto.Linha).ToList();
            else if (parameter.OrderBy.Equals(RelEntradaParameter.ORDENACAO.NOME_PRODUTO))
                listEntradas = listEntradas.OrderBy(i => i.Fornecedor.Nome).ThenBy(i => i.Data).ThenBy(i => i.Produto_Nome).ToList();
            else if(parameter.OrderBy.Equals(RelEntradaParameter.ORDENACAO.DATA))
                listEntradas = listEntradas.OrderBy(i => i.Movimento.Data).ToList();
            else if (parameter.OrderBy.Equals(RelEntradaParameter.ORDENACAO.DATA_EMISSAO))
                listEntradas = listEntradas.OrderBy(i => i.Movimento.Nota_Entrada_Emissao).ToList();
            else if (parameter.OrderBy.Equals(RelEntradaParameter.ORDENACAO.CODIGO_FORNECEDOR))
                listEntradas = listEntradas.OrderBy(i => i.Fornecedor.Codigo).ToList();

            return listEntradas;
        }

        /// <summary>
        /// Summary report: one row per entry movement with its branch, sequence, note, supplier,
        /// dates and final total. Items are still joined and filtered, so product and
        /// classification filters keep a movement when at least one of its items matches. GROUP BY
        /// over every selected column then folds those items back into a single row. Example: a
        /// movement with five matching items gives one row, not five.
        /// </summary>
        public static List<RelEntradas> listResumido(RelEntradaParameter parameter)
        {
            RelEntradasDAL db = new RelEntradasDAL();
            // Only header and supplier columns are selected, and this exact list is repeated in
            // groupby. A column added here must be added there too, or SQL rejects it as neither
            // grouped nor aggregated.
            db.select = SqlField.get(() => db.tbl.MovimentoDR.Filial__Codigo) + @",
                           " + SqlField.get(() => db.tbl.MovimentoDR.Sequencia) + @", 
                           " + SqlField.get(() => db.tbl.MovimentoDR.Nota_Entrada) + @", 
                           " + SqlField.get(() => db.tbl.FornecedorDR.Codigo) + @", 
                           " + SqlField.get(() => db.tbl.FornecedorDR.Nome) + @", 
                           " + SqlField.get(() => db.tbl.FornecedorDR.Fantasia) + @", 
                           " + SqlField.get(() => db.tbl.MovimentoDR.Nota_Entrada_Emissao) + @", 
                           " + SqlField.get(() => db.tbl.MovimentoDR.NotaEntradaRecebimento) + @", 
                           " + SqlField.get(() => db.tbl.MovimentoDR.Data) + @", 
                           " + SqlField.get(() => db.tbl.MovimentoDR.Total_Final);

            // Product and supplier are matched on Ide columns here, unlike list, which uses codes.
            // No stock, price, employee or brand table is joined, so those values are absent from
            // the summary rows.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide, "") + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MovimentoDR.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.MovimentoDR.Cli_ForDR.Ide, "") + @"
                         ";

            // Keeps the same entry-type, Efetivado, Desefetivado and item-type conditions as list,
            // and adds two status tests whose values are set in param.
            db.where = SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo) + @"  
                    AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @"
                    AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @"
                    AND (" + SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, new List<string>() 
                                                                            { 
                                                                                Movimento_Produto.TIPO.E.toStringDescription(),
                                                                                Movimento_Produto.TIPO.S.toStringDescription()
                                                                            }) + @")
                    AND " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @"
                    AND " + SqlFilter.notEqual(() => db.tbl.Movimento_ProdutoDR.Status);

            // Grouping by the full selected column list makes GROUP BY act as duplicate removal
            // with no aggregate. Total_Final comes from the movement header as it is and is not
            // summed over items.
            db.groupby = SqlField.tableAndField(() => db.tbl.MovimentoDR.Filial__Codigo) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Sequencia) + @", 
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Nota_Entrada) + @", 
                            " + SqlField.tableAndField(() => db.tbl.FornecedorDR.Codigo) + @", 
                            " + SqlField.tableAndField(() => db.tbl.FornecedorDR.Nome) + @", 
                            " + SqlField.tableAndField(() => db.tbl.FornecedorDR.Fantasia) + @", 
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Nota_Entrada_Emissao) + @", 
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.NotaEntradaRecebimento) + @", 
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Data) + @", 
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Total_Final);


            // This method also excludes deleted movements, and items whose status equals
            // Registro.Status.ALL; the detailed list does not filter movements by status.
            db.param = new List<SqlParameter>() {
                                                SqlDbParameter.create(SqlFilter.get(()                                 => db.tbl.MovimentoDR.Tipo),          SqlDbType.VarChar, Movimento_Produto.TIPO.E.toStringDescription()),
                                                SqlDbParameter.create(SqlFilter.get(()                                 => db.tbl.MovimentoDR.Efetivado),     SqlDbType.Bit, true),
                                                SqlDbParameter.create(SqlFilter.get(()                                 => db.tbl.MovimentoDR.Desefetivado),  SqlDbType.Bit, false),
                                                SqlDbParameter.create(SqlFilter.get(()                                 => db.tbl.MovimentoDR.Status),        SqlDbType.Int, Registro.Status.Apagado.toInt()),
                                                SqlDbParameter.create(SqlFilter.get(()                                 => db.tbl.Movimento_ProdutoDR.Status),    SqlDbType.Int, Registro.Status.ALL.toInt())
            };

            // The optional filters mirror list, using the same rule of skipping zero or empty
            // values and the same choice of date field by TipoData.
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }

            if (parameter.TipoData.Equals(RelEntradas.TIPO_DATA.SAIDA))
            {

                db.where += " AND (" + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Nota_Entrada_Emissao, null, "dataIN", "dataFN") + ")";

                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Nota_Entrada_Emissao, "dataIN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Nota_Entrada_Emissao, "dataFN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
            }
            else if (parameter.TipoData.Equals(RelEntradas.TIPO_DATA.ENTRADA))
            {
                db.where += " AND (" + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "dataIN", "dataFN") + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "dataIN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "dataFN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
            }
            else if (parameter.TipoData.Equals(RelEntradas.TIPO_DATA.RECEBIMENTO))
            {
                db.where += " AND (" + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.NotaEntradaRecebimento, null, "dataIN", "dataFN") + ")";

                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.NotaEntradaRecebimento, "dataIN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.NotaEntradaRecebimento, "dataFN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
            }

            // Operation and supplier codes filter the movement header, so they do not depend on
            // which items matched.
            if (parameter.Operacao.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Operacao__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operacao__Codigo), SqlDbType.Int, parameter.Operacao.Codigo));
            }

            if (parameter.Fornecedor.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Cli_For__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Cli_For__Codigo), SqlDbType.Int, parameter.Fornecedor.Codigo));
            }

            // Sequencia is converted from text with toInt, as in list.
            if (parameter.Sequencia.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Sequencia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Sequencia), SqlDbType.Int, parameter.Sequencia.toInt()));
            }

            // Classification filters apply to the joined product of each item; a movement survives
            // when any of its items passes all of them.
            if (parameter.Classificacao.Classe.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classe);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe), SqlDbType.Int, parameter.Classificacao.Classe.Codigo));
            }
            if (parameter.Classificacao.Subclasse.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), SqlDbType.Int, parameter.Classificacao.Subclasse.Codigo));
            }
            if (parameter.Classificacao.Grupo.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), SqlDbType.Int, parameter.Classificacao.Grupo.Codigo));
            }
            if (parameter.Classificacao.Familia.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Familia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia), SqlDbType.Int, parameter.Classificacao.Familia.Codigo));
            }
            if (parameter.Classificacao.Marca.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
            }

            // The product is matched on the joined product's Ide here, not on its code as in list.
            if (parameter.Produto.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Ide), SqlDbType.UniqueIdentifier, parameter.Produto.Ide));
            }

            // listEntreadaResumido returns the grouped rows; any reordering happens in memory
            // below.
            List<RelEntradas> listEntradas = db.listEntreadaResumido();

            // Only DATA, DATA_EMISSAO and CODIGO_FORNECEDOR reorder the list; every other value
            // keeps the DAL order. Sequencia is the final tie-breaker in each case: two entries
            // with the same date and supplier come out by ascending Sequencia.
            if (parameter.OrderBy.Equals(RelEntradaParameter.ORDENACAO.DATA))
                listEntradas = listEntradas.OrderBy(i => i.Movimento.Data).ThenBy(i => i.Fornecedor.Nome).ThenBy(i => i.Movimento.Sequencia).ToList();
            else if (parameter.OrderBy.Equals(RelEntradaParameter.ORDENACAO.DATA_EMISSAO))
                listEntradas = listEntradas.OrderBy(i => i.Movimento.Nota_Entrada_Emissao).ThenBy(i => i.Fornecedor.Nome).ThenBy(i => i.Movimento.Sequencia).ToList();
            else if (parameter.OrderBy.Equals(RelEntradaParameter.ORDENACAO.CODIGO_FORNECEDOR))
                listEntradas = listEntradas.OrderBy(i => i.Fornecedor.Codigo).ThenBy(i => i.Movimento.Sequencia).ToList();

            return listEntradas;
        }
    }
}
