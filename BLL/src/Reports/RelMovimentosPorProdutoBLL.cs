/*
 * Builds and runs a grouped SQL query that reports, for one branch, the net quantity and net final
 * value of each product in each movement. The single static method fills the select, join, where,
 * parameter and group-by parts of a new RelMovimentoPorProdutoDAL, then calls listJoinGroupBy to
 * run it and return the rows. Fixed filters drop deleted movements and products and keep only
 * entry and exit lines. Each optional field of the parameter object adds one more AND clause
 * together with its matching SqlParameter. The DAL object is created inside the call, so no state
 * is kept between calls.
 */
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using System.Collections.Generic;
using System.Data.SqlClient;
using System;
using Util.Enumerators;
using DAL;
using Util.Extensions;
using DAL.DataRecords;
using DALCore.Databases;

namespace BLL.Reports
{
    /// <summary>
    /// Has no fields and only one static member, so every call starts from a new, empty DAL object.
    /// </summary>
    public class RelMovimentosPorProdutoBLL
    {
        /// <summary>
        /// Reads ReportBase (branch and date range), Efetivacao, TipoData, Classificacao, Operacao,
        /// Caixa, Vendedor, OperadorCx and Cliente from the parameter without null checks. For the
        /// optional filters, a zero code or an empty Ide means no filter.
        /// </summary>
        public static List<RelMovimentoPorProduto> listMovimentos(RelMovimentoPorProdutoParameter parameter)
        {
            // Every clause below is written into this one object. The parameters added to db.param
            // are built from the same field expressions that the filter helpers put in db.where,
            // which keeps each placeholder paired with its value.
            RelMovimentoPorProdutoDAL db = new RelMovimentoPorProdutoDAL();
            // The two sums give each line a sign from its type: an entry line counts as positive
            // and any other line as negative. Example: in one movement a product has an entry of 5
            // units worth 50 and an exit of 2 units worth 30, which gives Qtde 3 and Valor 20.
            // Every column here that is not summed must appear again in db.groupby.
            db.select = SqlField.get(() => db.tbl.MovimentoDR.Data) + @",
                           " + SqlField.get(() => db.tbl.MovimentoDR.Sequencia) + @",
                           " + SqlField.get(() => db.tbl.MovimentoDR.Efetivado) + @",
                           " + SqlField.get(() => db.tbl.MovimentoDR.Desefetivado) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.VendedorDR.Apelido) + @",
                           " + SqlFunction.getSum(() => db.tbl.Qtde, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo) + " WHEN '" + Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription() + "' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " ELSE  " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " * - 1 END") + @",
                           " + SqlFunction.getSum(() => db.tbl.Valor, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo) + " WHEN '" + Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription() + "' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " ELSE  " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " * - 1 END") + @"";

            // These are inner joins, so a product line stays only when its movement, its product
            // and the movement's seller row all match. A movement with no matching seller row
            // drops out of the report.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.VendedorDR.TABLE_ALIAS, () => db.tbl.VendedorDR.Ide, () => db.tbl.MovimentoDR.Vendedor__Ide);

            // These base filters apply on every run: the branch, the movement and product status,
            // and a line type limited to the list from getTipoEntradaSaida. Within that list, the
            // CASE in the select treats entry as positive and every other type as negative.
            db.where = SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.ProdutoDR.Status) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Movimento_Produto.getTipoEntradaSaida(), null);

            // Both status parameters hold EXCLUIDO, which the notEqual filters compare against, so
            // deleted movements and deleted products are left out. The branch code comes from
            // ReportBase.Filial.
            db.param.AddRange(new List<SqlParameter>() {
                                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Status), System.Data.SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
                                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Registro.Status.EXCLUIDO.toInt())});

            // Of these three search types only the finalised and open ones add a finalisation filter;
            // any other value of Efetivacao leaves finalised, reversed and open movements all in the result.
            List<Movimento.TIPO_BUSCA_MOVIMENTO> listEfetivacao_Sefe = new List<Movimento.TIPO_BUSCA_MOVIMENTO>() { Entity.Movimento.TIPO_BUSCA_MOVIMENTO.TODOS,
                                                                                                                      Entity.Movimento.TIPO_BUSCA_MOVIMENTO.EFETIVADOS,
                                                                                                                      Entity.Movimento.TIPO_BUSCA_MOVIMENTO.EM_ABERTO_SEFAZ_AUTORIZADAS };

            if (listEfetivacao_Sefe.Contains(parameter.Efetivacao) && !parameter.Efetivacao.Equals(Movimento.TIPO_BUSCA_MOVIMENTO.TODOS))
            {
                // Both flag columns are compared for equality. EFETIVADOS binds Efetivado true and
                // Desefetivado false, while the open SEFAZ search binds both as false. A movement
                // with Desefetivado true therefore matches neither search.
                db.where = db.where + " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @"
                                AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado);

                if (parameter.Efetivacao.Equals(Movimento.TIPO_BUSCA_MOVIMENTO.TODOS))
                    db.param.AddRange(new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, true),
                                                                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, true) });
                else if (parameter.Efetivacao.Equals(Movimento.TIPO_BUSCA_MOVIMENTO.EFETIVADOS))
                    db.param.AddRange(new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, true),
                                                                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false) });
                else if (parameter.Efetivacao.Equals(Movimento.TIPO_BUSCA_MOVIMENTO.EM_ABERTO_SEFAZ_AUTORIZADAS)) //Aberto SEFAZ
                    db.param.AddRange(new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, false),
                                                                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false) });
            }

            // Chooses which date column the range applies to: the movement date, the movement
            // finalisation date, or the stock finalisation date on the product line. Any other
            // TipoData adds no date filter, so all dates are reported.
            if (parameter.TipoData.Equals(TipoData.DATA_MOVIMENTO)) //Abertura do Mov.
            {
                // The IN and FN suffixes name the two bounds. The two parameters below must use
                // the same suffixes so that they bind to these bounds.
                db.where = db.where + " AND " + SqlFilter.between(() => db.tbl.MovimentoDR.Data, null, "IN", "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                // The end date is passed through endOfDay, while the start date is used as given.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(TipoData.DATA_FINALIZACAO_MOV)) //Fim do movimento ou Efetivação
            {
                // A row whose Efetivado_Data is NULL never satisfies BETWEEN, so it drops out when
                // this date type is chosen.
                db.where = db.where + " AND " + SqlFilter.between(() => db.tbl.MovimentoDR.Efetivado_Data, null, "IN", "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado_Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado_Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(TipoData.DATA))
            {
                // Unlike the other two choices, this filters on the date of each product line
                // rather than of its movement. Lines of one movement can therefore fall partly
                // inside and partly outside the range.
                db.where = db.where + " AND " + SqlFilter.between(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, null, "IN", "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }

            // Each classification level is checked on its own, so class, subclass, group, family
            // and brand filters can be combined freely. A code of zero leaves that level open.
            if (parameter.Classificacao.Classe.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classe);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe), System.Data.SqlDbType.Int, parameter.Classificacao.Classe.Codigo));
            }

            if (parameter.Classificacao.Subclasse.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), System.Data.SqlDbType.Int, parameter.Classificacao.Subclasse.Codigo));
            }

            if (parameter.Classificacao.Grupo.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), System.Data.SqlDbType.Int, parameter.Classificacao.Grupo.Codigo));
            }

            if (parameter.Classificacao.Familia.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Familia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia), System.Data.SqlDbType.Int, parameter.Classificacao.Familia.Codigo));
            }

            // The brand is matched by its unique identifier rather than by a code, and an empty
            // Ide means any brand.
            if (parameter.Classificacao.Marca.Ide.isNotEmpty())
            {
                db.where = db.where + " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), System.Data.SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
            }

            // The remaining filters all follow one pattern: a zero code or empty Ide skips the
            // clause; otherwise one AND clause and its single parameter are added together.
            if (parameter.Operacao.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Operacao__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operacao__Codigo), System.Data.SqlDbType.Int, parameter.Operacao.Codigo));
            }

            if (parameter.Caixa.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Caixa__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Caixa__Codigo), System.Data.SqlDbType.Int, parameter.Caixa.Codigo));
            }

            // This filters on the movement's seller, which the inner join on VendedorDR also
            // requires to exist.
            if (parameter.Vendedor.Ide.isNotEmpty())
            {
                db.where = db.where + " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Vendedor__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Vendedor__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Vendedor.Ide));
            }

            // OperadorCx is compared with the movement's Operador__Codigo, not with the seller.
            if (parameter.OperadorCx.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Operador__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operador__Codigo), System.Data.SqlDbType.Int, parameter.OperadorCx.Codigo));
            }

            // The customer is compared with the movement's Cli_For__Ide column.
            if (parameter.Cliente.Ide.isNotEmpty())
            {
                db.where = db.where + " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Cli_For__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Cli_For__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Cliente.Ide));
            }

            // Repeats the seven non-summed columns of db.select. Each resulting row is one product
            // within one movement, identified by date and sequence, along with its flags and
            // seller nickname. Adding a plain column to the select without adding it here would
            // break the grouped query.
            db.groupby = SqlField.tableAndField(() => db.tbl.MovimentoDR.Data) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Sequencia) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Efetivado) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Desefetivado) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome) + @",
                            " + SqlField.tableAndField(() => db.tbl.VendedorDR.Apelido);

            // Runs the query assembled above with the collected parameters and returns its rows as
            // the report list.
            return db.listJoinGroupBy();
        }
    }
}
