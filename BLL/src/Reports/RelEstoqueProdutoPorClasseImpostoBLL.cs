/*
 * Builds and runs a report query that lists products together with their tax class, the tax
 * class's operations and each operation's per-state (UF) rows. One method fills a
 * `ProdutoClasseImpostoOperacaoRelatorioDAL` object in a fixed order: select, joins, base where,
 * optional filters, ordering. The final call then runs the query from whatever those fields hold.
 * Every condition added to `where` is paired with a `SqlParameter` added to `param` in the same
 * step, so the names in the SQL always have values.
 */
using DAL;
using Entity.Parameter.RelatorioParameter.EstoqueParameter.ProdutoParameter;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static Util.Enumerators.Registro;
using static DALCore.Databases.SqlRecords.SqlFilter;
using DALCore.Databases.SqlRecords;
using static DALCore.Databases.SqlRecords.SqlJoin;
using System.Data;
using static Entity.Parameter.RelatorioParameter.EstoqueParameter.ProdutoParameter.ProdutoRelatorioBaseParameter;
using static Util.Extensions.IntExtension;
using static Util.Extensions.StringExtension;
using static Util.Extensions.GuidExtension;
using static Util.Extensions.EnumExtension;

namespace BLL.Reports
{
    public class RelEstoqueProdutoPorClasseImpostoBLL
    {
        /// <summary>
        /// Returns the rows matching the filters in `parameter`; a zero code or empty `Guid`/string
        /// in `parameter` means that filter is left out rather than matched against zero or empty.
        /// </summary>
        public static List<ProdutoClasseImpostoOperacaoRelatorio> getProdutoJoinWithClasseImpostoOperacaoAndUf(ProdutoClasseImpostoRelatorioParameter parameter)
        {
            var db = new ProdutoClasseImpostoOperacaoRelatorioDAL();

            // The `?? ""` keeps `select` a string even when the table helper returns null.
            db.select = db.tbl.selectForJoinDefaultWithOperacaoAndUf() ?? "";
            // Five `INNER JOIN`s, so a product appears only when it has a tax class, an operation
            // for that class, at least one UF row, a CEST row and an operation record. Only the
            // first join passes the product table alias as its last argument; the others pass an
            // empty string. The `"\r\n"` pieces only lay out the SQL text.
            db.join = join<int>(TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoDR.ClasseImpostoOperacaoCoreDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.ClasseImposto__Ide, () => db.tbl.ClasseImpostoOperacaoDR.ClasseImposto__Ide, db.tbl.ProdutoDR.TABLE_ALIAS)
                     + "\r\n                         "
                     + join<int>(TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoDR.ClasseImpostoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.ClasseImposto__Ide, () => db.tbl.ProdutoDR.ClasseImpostoDR.Ide, "")
                     + "\r\n                         "
                     + join<int>(TIPO_JOIN.INNER_JOIN, db.tbl.ClasseImpostoOperacaoUfDR.TABLE_ALIAS, () => db.tbl.ClasseImpostoOperacaoDR.Ide, () => db.tbl.ClasseImpostoOperacaoUfDR.ClasseImpostoOperacao__Ide, "")
                     + "\r\n                         "
                     + join<int>(TIPO_JOIN.INNER_JOIN, db.tbl.CestDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.CEST, () => db.tbl.CestDR.Ide, "")
                     + "\r\n                         "
                     + join<int>(TIPO_JOIN.INNER_JOIN, db.tbl.ClasseImpostoOperacaoDR.OperacaoDR.TABLE_ALIAS, () => db.tbl.ClasseImpostoOperacaoDR.Operacao__Codigo, () => db.tbl.ClasseImpostoOperacaoDR.OperacaoDR.Codigo, "");



            // Four status conditions, one per table, joined by `AND`. Each uses the parameter for
            // the same column built in the list below.
            db.where = notEqual<int>(() => db.tbl.ProdutoDR.Status) + " AND\r\n                          "
                     + notEqual<int>(() => db.tbl.ProdutoDR.ClasseImpostoDR.Status) + " AND \r\n                          "
                     + notEqual<int>(() => db.tbl.ClasseImpostoOperacaoDR.Status) + " AND \r\n                          "
                     + notEqual<int>(() => db.tbl.ClasseImpostoOperacaoUfDR.Status) + " \r\n                           ";

            db.param = new List<SqlParameter>()
                            { create(@get<int>(()=>db.tbl.ProdutoDR.Status),SqlDbType.Int,      Status.Todos.toInt()),
                              create(@get<int>(()=>db.tbl.ProdutoDR.ClasseImpostoDR.Status),SqlDbType.Int, Status.Todos.toInt()),
                              create(@get<int>(()=>db.tbl.ClasseImpostoOperacaoDR.Status),SqlDbType.Int, Status.Todos.toInt()),
                              create(@get<int>(()=>db.tbl.ClasseImpostoOperacaoUfDR.Status),SqlDbType.Int, Status.Todos.toInt())};

            // Optional filters are appended with a leading `" AND "`, which relies on the status
            // conditions above being present. For example, with `Operacao` 5 and every other
            // filter empty, `where` holds the four status conditions plus one operation condition,
            // and `param` holds five entries.
            if (parameter.Operacao.isNotZero())
            {
                db.where = db.where + " AND " + equal<int>(() => db.tbl.ClasseImpostoOperacaoDR.Operacao__Codigo, null);

                db.param.Add(create(@get<int>(() => db.tbl.ClasseImpostoOperacaoDR.Operacao__Codigo), SqlDbType.Int, (int)parameter.Operacao));
            }

            // The state filter is bound as a `VarChar` string; `equal` still gets `int` as its
            // type argument.
            if (parameter.Uf.isNotEmpty())
            {
                db.where = db.where + " AND " + equal<int>(() => db.tbl.ClasseImpostoOperacaoUfDR.Uf, null);

                db.param.Add(create(@get<int>(() => db.tbl.ClasseImpostoOperacaoUfDR.Uf), SqlDbType.VarChar, (string)parameter.Uf));
            }

            // Filters on the operation's tax class column, which the first join ties to the
            // product's tax class.
            if (parameter.ClasseImposto.Ide.isNotEmpty())
            {
                db.where = db.where + " AND " + equal<int>(() => db.tbl.ClasseImpostoOperacaoDR.ClasseImposto__Ide, null);

                db.param.Add(create(@get<int>(() => db.tbl.ClasseImpostoOperacaoDR.ClasseImposto__Ide), SqlDbType.UniqueIdentifier, (Guid)parameter.ClasseImposto.Ide));
            }
            // `Classe`, `Subclasse`, `Grupo` and `Familia` filters are independent of one another.
            // Each non-zero code adds its own `AND` condition, so setting several narrows the
            // result to products matching all of them.
            if (parameter.ClassificacaoCollection.Classe.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + equal<int>(() => db.tbl.ProdutoDR.Classe, null);

                db.param.Add(create(@get<int>(() => db.tbl.ProdutoDR.Classe), SqlDbType.Int, (int)parameter.ClassificacaoCollection.Classe.Codigo));
            }
            if (parameter.ClassificacaoCollection.Subclasse.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + equal<int>(() => db.tbl.ProdutoDR.Subclasse, null);

                db.param.Add(create(@get<int>(() => db.tbl.ProdutoDR.Subclasse), SqlDbType.Int, (int)parameter.ClassificacaoCollection.Subclasse.Codigo));
            }

            if (parameter.ClassificacaoCollection.Grupo.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + equal<int>(() => db.tbl.ProdutoDR.Grupo, null);

                db.param.Add(create(@get<int>(() => db.tbl.ProdutoDR.Grupo), SqlDbType.Int, (int)parameter.ClassificacaoCollection.Grupo.Codigo));
            }

            if (parameter.ClassificacaoCollection.Familia.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + equal<int>(() => db.tbl.ProdutoDR.Familia, null);

                db.param.Add(create(@get<int>(() => db.tbl.ProdutoDR.Familia), SqlDbType.Int, (int)parameter.ClassificacaoCollection.Familia.Codigo));
            }

            // `Marca` is matched by `Guid`, not by code, so an empty `Guid` skips it.
            if (parameter.ClassificacaoCollection.Marca.Ide.isNotEmpty())
            {
                db.where = db.where + " AND " + equal<int>(() => db.tbl.ProdutoDR.Marca, null);

                db.param.Add(create(@get<int>(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, (Guid)parameter.ClassificacaoCollection.Marca.Ide));
            }

            if (parameter.ClassificacaoMercadologica.Ide.isNotEmpty())
            {
                db.where = db.where + " AND " + equal<int>(() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide, null);

                db.param.Add(create(@get<int>(() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide), SqlDbType.UniqueIdentifier, (Guid)parameter.ClassificacaoMercadologica.Ide));
            }

            // A non-empty product `Guid` restricts the report to that single product, on top of
            // any other filters.
            if (parameter.Produto.Ide.isNotEmpty())
            {
                db.where = db.where + " AND " + equal<int>(() => db.tbl.ProdutoDR.Ide, null);

                db.param.Add(create(@get<int>(() => db.tbl.ProdutoDR.Ide), SqlDbType.UniqueIdentifier, (Guid)parameter.Produto.Ide));
            }

            // `orderby` is reset first. If `OrderBy` is neither `CODIGO` nor `NOME`, it stays
            // empty.
            db.orderby = "";
            if (parameter.OrderBy.Equals(ORDER.CODIGO))
            {
                db.orderby = db.orderby + SqlOrderBy.ascending<int>(() => db.tbl.ProdutoDR.Codigo_Ordenacao);
            }
            else if (parameter.OrderBy.Equals(ORDER.NOME))
            {
                db.orderby = db.orderby + SqlOrderBy.ascending<int>(() => db.tbl.ProdutoDR.Nome);
            }
            // Runs the query built from `select`, `join`, `where`, `param` and `orderby` as they
            // stand at this point.
            return db.listAndJoinClasseOperacaoAndUfs();
        }
    }
}
