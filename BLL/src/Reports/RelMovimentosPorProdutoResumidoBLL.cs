/*
 * Builds and runs a per-product summary of stock movements for one branch, returning product code,
 * name, a signed quantity total and a signed final-value total. A single static method fills the
 * select, join, where, parameter list and group-by of a RelMovimentoPorProdutoResumidoDAL object,
 * then asks it to run the grouped query. Each optional filter appends a condition to the WHERE
 * text and adds the matching SqlParameter, so the text and the parameters grow together from the
 * report parameter object.
 */
using DAL;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using static Entity.Produto;
using Util.Extensions;

using DALCore.Databases.SqlRecords;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlFunction;
using static DALCore.Databases.SqlRecords.SqlJoin;
using static Util.Enumerators.Registro;
using System.Data.SqlClient;
using System.Data;
using Util;
using static Entity.Movimento;

namespace BLL.Reports
{
    public class RelMovimentosPorProdutoResumidoBLL
    {

        /// <summary>
        /// Takes the branch, date range and optional filters from parameter. A filter whose code is
        /// zero or whose Ide is empty is skipped, so an empty classification, operation, cash
        /// register, seller, operator or customer places no restriction on that column.
        /// </summary>
        public static List<RelMovimentoPorProdutoResumido> listMovimentoPorProdutoResumido(RelMovimentoPorProdutoResumidoParameter parameter)
        {
            // The DAL object carries the whole query state. Its select, join, where, groupby and
            // param must all be set before listJoinGroupBy runs at the end.
            var db = new RelMovimentoPorProdutoResumidoDAL();

            // Quantity and value are summed with a sign: SAIDA rows count positive and every other
            // type counts negative. For example, a SAIDA row with Qtde 5 and another-type row with
            // Qtde 2 for the same product give a quantity of 5 - 2 = 3. The value column is summed
            // the same way from Valor_Final.
            db.select = SqlField.get(() => db.tbl.ProdutoDR.Codigo) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Nome) + @",
                           " + getSum(() => db.tbl.Qtde, null, null, "CASE " + tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo) + " WHEN '" + TIPO_MOVIMENTO.SAIDA.toStringDescription() + "' THEN " + tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " ELSE  " + tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " * - 1 END", true, "", true) + @",
                           " + getSum(() => db.tbl.Valor, null, null, "CASE " + tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo) + " WHEN '" + TIPO_MOVIMENTO.SAIDA.toStringDescription() + "' THEN " + tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " ELSE  " + tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " * - 1 END", true, "", true);

            // Movimento_Produto is the driving table. Its Movimento__Ide links to Movimento and
            // its Produto__Ide links to Produto, which gives the later filters access to header
            // and product columns.
            db.join = join(TIPO_JOIN.LEFT_JOIN, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS) + @"
                         " + join(TIPO_JOIN.LEFT_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide, "");
            // The base conditions limit rows to one branch, to movements and products whose status
            // differs from the supplied value, and to the item types listed by
            // getTipoEntradaSaida.
            db.where = equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                          " + notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + notEqual(() => db.tbl.ProdutoDR.Status) + @" AND
                          " + inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Entity.Movimento_Produto.getTipoEntradaSaida());

            // These three values feed the placeholders of the base conditions: the branch code,
            // and EXCLUIDO for both status comparisons, so excluded movements and excluded
            // products drop out.
            db.param.AddRange(new List<SqlParameter>
			{
					create(get(()=>db.tbl.MovimentoDR.Filial__Codigo),SqlDbType.Int,parameter.ReportBase.Filial.Codigo),
					create(get(()=>db.tbl.ProdutoDR.Status),SqlDbType.Int, Status.EXCLUIDO.toInt()),
					create(get(()=>db.tbl.MovimentoDR.Status),SqlDbType.Int, Status.EXCLUIDO.toInt())
		  });

            // Only the posted and unposted states add the posted and unposted conditions. The
            // 'all' state and any other value leave posting state unfiltered.
            var TiposBuscaData = new List<TIPO_BUSCA_MOVIMENTO>() { TIPO_BUSCA_MOVIMENTO.TODOS, TIPO_BUSCA_MOVIMENTO.EFETIVADO, TIPO_BUSCA_MOVIMENTO.NAO_EFETIVADOS };

            // A value outside this list adds neither a condition nor any parameters.
            if (TiposBuscaData.Contains(parameter.Efetivacao))
            {

                // Except for the 'all' state, the condition is added once, and the branch below
                // supplies the two bit values. Both parameters must be added, or the query will
                // lack values for its placeholders.
                if (!parameter.Efetivacao.Equals(TIPO_BUSCA_MOVIMENTO.TODOS))
                    db.where = db.where + " AND " + equal(() => db.tbl.MovimentoDR.Efetivado) + @"
                                AND " + equal(() => db.tbl.MovimentoDR.Desefetivado);

                if (parameter.Efetivacao.Equals(TIPO_BUSCA_MOVIMENTO.TODOS))
                {

                    db.param.AddRange(new List<SqlParameter>
                    {
                        create(get(()=>db.tbl.MovimentoDR.Efetivado),SqlDbType.Bit,true),
                        create(get(()=>db.tbl.MovimentoDR.Desefetivado),SqlDbType.Bit,true)
                    });

                }
                else if (parameter.Efetivacao.Equals(TIPO_BUSCA_MOVIMENTO.EFETIVADO))
                {

                    // Posted movements are those that are posted and not unposted, so Efetivado is
                    // true and Desefetivado is false.
                    db.param.AddRange(new List<SqlParameter>
                    {
                        create(get(()=>db.tbl.MovimentoDR.Efetivado),SqlDbType.Bit,true),
                        create(get(()=>db.tbl.MovimentoDR.Desefetivado),SqlDbType.Bit,false)
                    });

                }
                else if (parameter.Efetivacao.Equals(TIPO_BUSCA_MOVIMENTO.NAO_EFETIVADOS))
                {

                    // Movements that are not posted have both flags false.
                    db.param.AddRange(new List<SqlParameter>
                    {
                        create(get(()=>db.tbl.MovimentoDR.Efetivado),SqlDbType.Bit,false),
                        create(get(()=>db.tbl.MovimentoDR.Desefetivado),SqlDbType.Bit,false)
                    });

                }

            }


            // At most one of the three date kinds applies, and any other TipoData leaves the date
            // unrestricted. The creation and reference kinds both filter Movimento.Data, while the
            // stock-posting kind filters the item's Efetivado_Estoque_Data.
            if (parameter.TipoData.Equals(Util.Enumerators.TipoData.DATA_CRIACAO))
            {

                db.where = db.where + " AND " + between(() => db.tbl.MovimentoDR.Data);
                // The "IN" and "FN" suffixes give the start and end bounds distinct parameter
                // names for the same field. The end date goes through endOfDay, while the start
                // date is passed as given.
                db.param.Add(create(get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(create(get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }

            else if (parameter.TipoData.Equals(Util.Enumerators.TipoData.DATA_REFERENCIA))
            {

                db.where = db.where + " AND " + between(() => db.tbl.MovimentoDR.Data);
                db.param.Add(create(get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(create(get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));

            }

            else if (parameter.TipoData.Equals(Util.Enumerators.TipoData.EFETIVACAO_ESTOQUE))
            {

                // Here the range applies to each item rather than to the movement header, so items
                // of one movement can fall on different sides of the bounds.
                db.where = db.where + " AND " + between(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data);
                db.param.Add(create(get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(create(get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));

            }


            // Classification filters combine with AND, so setting class and subclass together
            // requires a product to match both.
            if (parameter.Classificacao.Classe.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + equal(() => db.tbl.ProdutoDR.Classe);
                db.param.Add(create(get(() => db.tbl.ProdutoDR.Classe), SqlDbType.Int, parameter.Classificacao.Classe.Codigo));

            }

            if (parameter.Classificacao.Subclasse.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + equal(() => db.tbl.ProdutoDR.Subclasse);
                db.param.Add(create(get(() => db.tbl.ProdutoDR.Subclasse), SqlDbType.Int, parameter.Classificacao.Subclasse.Codigo));

            }

            if (parameter.Classificacao.Grupo.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + equal(() => db.tbl.ProdutoDR.Grupo);
                db.param.Add(create(get(() => db.tbl.ProdutoDR.Grupo), SqlDbType.Int, parameter.Classificacao.Grupo.Codigo));

            }

            if (parameter.Classificacao.Familia.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + equal(() => db.tbl.ProdutoDR.Familia);
                db.param.Add(create(get(() => db.tbl.ProdutoDR.Familia), SqlDbType.Int, parameter.Classificacao.Familia.Codigo));

            }

            // Brand is matched by its Ide as a uniqueidentifier, and this filter is skipped when
            // that Ide is empty, unlike the integer codes above, which are skipped when zero.
            if (parameter.Classificacao.Marca.Ide.isNotEmpty())
            {
                db.where = db.where + " AND " + equal(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(create(get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));

            }

            // Operation, cash register and operator are compared by integer code, while seller and
            // customer further down are compared by Ide.
            if (parameter.Operacao.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + equal(() => db.tbl.MovimentoDR.Operacao__Codigo);
                db.param.Add(create(get(() => db.tbl.MovimentoDR.Operacao__Codigo), SqlDbType.Int, parameter.Operacao.Codigo));

            }

            if (parameter.Caixa.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + equal(() => db.tbl.MovimentoDR.Caixa__Codigo);
                db.param.Add(create(get(() => db.tbl.MovimentoDR.Caixa__Codigo), SqlDbType.Int, parameter.Caixa.Codigo));

            }


            if (parameter.Vendedor.Ide.isNotEmpty())
            {
                db.where = db.where + " AND " + equal(() => db.tbl.MovimentoDR.Vendedor__Ide);
                db.param.Add(create(get(() => db.tbl.MovimentoDR.Vendedor__Ide), SqlDbType.UniqueIdentifier, parameter.Vendedor.Ide));

            }

            if (parameter.OperadorCx.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + equal(() => db.tbl.MovimentoDR.Operador__Codigo);
                db.param.Add(create(get(() => db.tbl.MovimentoDR.Operador__Codigo), SqlDbType.Int, parameter.OperadorCx.Codigo));

            }


            if (parameter.Cliente.Ide.isNotEmpty())
            {
                db.where = db.where + " AND " + equal(() => db.tbl.MovimentoDR.Cli_For__Ide);
                db.param.Add(create(get(() => db.tbl.MovimentoDR.Cli_For__Ide), SqlDbType.UniqueIdentifier, parameter.Cliente.Ide));

            }

            // The grouping columns must match the two non-aggregated select columns, since SQL
            // Server rejects a grouped query whose select lists a column that is neither grouped
            // nor aggregated. If either list changes, the other must change with it.
            db.groupby = tableAndField(() => db.tbl.ProdutoDR.Codigo) + @",
                            " + tableAndField(() => db.tbl.ProdutoDR.Nome);

            // Runs the assembled query and returns one RelMovimentoPorProdutoResumido for each
            // product code and name pair.
            return db.listJoinGroupBy();
        }


    }

}
