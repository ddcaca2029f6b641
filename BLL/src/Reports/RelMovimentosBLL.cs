/*
 * Builds a report of outgoing movements: each movement comes with its product lines, products,
 * operation and seller joined in, and its financial entries attached afterwards. One static method
 * fills the select, join, where, param and orderby fields of a MovimentoDAL instance, then calls
 * listJoinRelMovimentos, which reads them. Each optional filter in the RelMovimentoParameter adds
 * one WHERE condition and one named parameter, always in pairs. Financial rows are then loaded in
 * a single batch for all returned movement ids and split among the movements in memory.
 */
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Linq;
using System.Collections.Generic;
using Util.Exceptions;
using static Entity.Parameters.Reports.Comercial.RelMovimentoParameter;
using System.Data.SqlClient;
using System.Data;
using Entity.Parameters.Reports.Comercial;
using Util.Extensions;

namespace BLL.Reports
{
    public class RelMovimentosBLL
    {
        #region Report

        /// <summary>
        /// Every nested object on parameter (ReportBase, the five Classificacao levels, Operacao,
        /// Caixa, Vendedor, OperadorCx, Cliente) is dereferenced unconditionally, so none may be
        /// null. An unset filter is signalled by a zero Codigo or an empty Ide, not by null.
        /// </summary>
        public static List<Movimento> listMovimentosProdutosFinanceiro(RelMovimentoParameter parameter)
        {
            var db = new DAL.MovimentoDAL();

            // Must be assigned before the select and join are built, because both read this
            // record's fields, alias and nested ProdutoDR.
            db.tbl.Movimento_ProdutoDR = new DAL.DataRecords.Movimento_ProdutoDR();

            db.select = db.tbl.allFields() + ", \r\n" +
                           db.tbl.OperacaoDR.allFields() + ", \r\n" +
                           db.tbl.Movimento_ProdutoDR.allFields() + ", \r\n" +
                           db.tbl.Movimento_ProdutoDR.ProdutoDR.allFields() + ",\r\n" +
                           db.tbl.VendedorDR.allFields();

            // The product join keys on the product line's Produto__Ide, not on the movement, so a
            // product is reached only through a line. A movement with several lines therefore
            // yields one joined row per line.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.Ide, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS) + "\r\n" +
                          SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Movimento_ProdutoDR.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.Movimento_ProdutoDR.ProdutoDR.Ide) + "\r\n" +
                          SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.OperacaoDR.TABLE_ALIAS, () => db.tbl.Operacao__Codigo, () => db.tbl.OperacaoDR.Codigo) + "\r\n" +
                          SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.VendedorDR.TABLE_ALIAS, () => db.tbl.Vendedor__Ide, () => db.tbl.VendedorDR.Ide);


            // These three conditions always apply. Only the first two get parameters below; no
            // parameter is added here for the IN list of line types from getTipoEntradaSaida.
            db.where = SqlFilter.equal(() => db.tbl.Filial__Codigo) + " AND\r\n" +
                          SqlFilter.equal(() => db.tbl.OperacaoDR.Entrada_Saida) + " AND\r\n" +
                          SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Movimento_Produto.getTipoEntradaSaida());

            // SqlFilter.get must receive the same column expression as the matching SqlFilter
            // condition so the parameter name lines up. The direction value is the description
            // string of SAIDA, sent as VarChar.
            db.param.AddRange(new List<SqlParameter>() {
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.OperacaoDR.Entrada_Saida), SqlDbType.VarChar, Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription())
           });

            // These four modes all exclude deleted records. EXCLUIDOS takes the else branch
            // instead. Any other Efetivacao value adds no status or effectivation condition, so
            // deleted and live movements are both returned.
            var tiposEfetivacaoCorretos = new List<Movimento.TIPO_BUSCA_MOVIMENTO> {
                Movimento.TIPO_BUSCA_MOVIMENTO.TODOS,
                Movimento.TIPO_BUSCA_MOVIMENTO.NAO_EFETIVADO,
                Movimento.TIPO_BUSCA_MOVIMENTO.NAO_DESEFETIVADO,
                Movimento.TIPO_BUSCA_MOVIMENTO.EFETIVADO
            };

            if (tiposEfetivacaoCorretos.Contains(parameter.Efetivacao))
            {
                // Deleted movements are dropped by requiring a Status different from EXCLUIDO.
                db.where += " AND " + SqlFilter.notEqual(() => db.tbl.Status);

                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt()));

                if (!parameter.Efetivacao.Equals(Movimento.TIPO_BUSCA_MOVIMENTO.TODOS))
                {
                    //Filtra efetivação e desefetivação
                    db.where += " AND " + SqlFilter.equal(() => db.tbl.Efetivado) + @"
                                    AND " + SqlFilter.equal(() => db.tbl.Desefetivado);

                    if (parameter.Efetivacao.Equals(Movimento.TIPO_BUSCA_MOVIMENTO.EFETIVADO))
                    {
                        //Efetivada e desefetivada
                        db.param.AddRange(new List<SqlParameter>() {
                            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), SqlDbType.Bit, true),
                            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado), SqlDbType.Bit, true)
                        });
                    }
                    else if (parameter.Efetivacao.Equals(Movimento.TIPO_BUSCA_MOVIMENTO.NAO_EFETIVADO))
                    {
                        //Efetivada e NÃO desefetivada
                        db.param.AddRange(new List<SqlParameter>() {
                            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), SqlDbType.Bit, true),
                            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado), SqlDbType.Bit, false)
                        });
                    }
                    else if (parameter.Efetivacao.Equals(Movimento.TIPO_BUSCA_MOVIMENTO.NAO_DESEFETIVADO))
                    {
                        //NÃO efetivada e NÃO desefetivada
                        db.param.AddRange(new List<SqlParameter>() {
                            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), SqlDbType.Bit, false),
                            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado), SqlDbType.Bit, false)
                        });
                    }
                }
            }
            else if (parameter.Efetivacao.Equals(Movimento.TIPO_BUSCA_MOVIMENTO.EXCLUIDOS))
            {
                //Filtra somente os movimentos excluídos
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Status);

                // Uses the same parameter name and value as the non-deleted branch; only the
                // operator is reversed, from not-equal to equal.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt()));
            }

            //Tipo de data
            switch (parameter.TipoData)
            {
                // dtEmissao and dtEmissaoNF both filter on the movement's Data column. Only this
                // case extends the end date with endOfDay. For example, an end date of the 10th at
                // midnight becomes the last instant of the 10th, so movements later that day are
                // included. A TipoData not listed here adds no date condition at all.
                case Util.Enumerators.TipoData.dtEmissao:
                    //Filtra data do movimento
                    db.where += " AND " + SqlFilter.between(() => db.tbl.Data, "IN", "FN");

                    // The "IN" and "FN" suffixes give two distinct parameter names for the same
                    // column; they must match those passed to between.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
                    break;
                case Util.Enumerators.TipoData.dtEmissaoNF:
                    //Filtra data do movimento
                    db.where += " AND " + SqlFilter.between(() => db.tbl.Data, "IN", "FN");

                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                    // EndDate is passed unchanged. If it carries midnight, rows later on that
                    // final day fall outside the range.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
                    break;
                // Filters on the product line's stock-effectivation date instead of the movement
                // date, so lines of one movement can match or not independently.
                case Util.Enumerators.TipoData.dtEntSaida:
                    //Filtra data do movimento dos produtos
                    db.where += " AND " + SqlFilter.between(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "IN", "FN");

                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
                    break;
            }

            // The classification levels are independent. Each non-zero code adds its own ANDed
            // condition, so choosing both a class and a group requires a product to match both.
            if (parameter.Classificacao.Classe.Codigo.isNotZero())
            {
                //Somente a classe informada
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Classe);

                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Classe), SqlDbType.Int, parameter.Classificacao.Classe.Codigo));
            }

            if (parameter.Classificacao.Subclasse.Codigo.isNotZero())
            {
                //Somente a subclasse informada
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Subclasse);

                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Subclasse), SqlDbType.Int, parameter.Classificacao.Subclasse.Codigo));
            }

            if (parameter.Classificacao.Grupo.Codigo.isNotZero())
            {
                //Somente o grupo informado
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Grupo);

                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Grupo), SqlDbType.Int, parameter.Classificacao.Grupo.Codigo));
            }

            if (parameter.Classificacao.Familia.Codigo.isNotZero())
            {
                //Somente a família informada
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Familia);

                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Familia), SqlDbType.Int, parameter.Classificacao.Familia.Codigo));
            }

            // Brand is keyed by a unique identifier rather than an int code, hence the emptiness
            // check and the UniqueIdentifier type.
            if (parameter.Classificacao.Marca.Ide.isNotEmpty())
            {
                //Somente a marca informada
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Marca);

                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
            }

            // Operacao__Codigo is also the join key to the operation. This condition narrows the
            // report to one operation, which is still subject to the SAIDA direction filter.
            if (parameter.Operacao.Codigo.isNotZero())
            {
                //Filtra CFOP, caso informado
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Operacao__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Operacao__Codigo), SqlDbType.Int, parameter.Operacao.Codigo));
            }

            // The cash register, operator and customer filters apply to movement columns, so they
            // keep or drop every product line of a movement together.
            if (parameter.Caixa.Codigo.isNotZero())
            {
                //Filtra caixa, caso informado
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Caixa__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Caixa__Codigo), SqlDbType.Int, parameter.Caixa.Codigo));
            }

            if (parameter.Vendedor.Ide.isNotEmpty())
            {
                //Filtra vendedor, caso informado
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Vendedor__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vendedor__Ide), SqlDbType.UniqueIdentifier, parameter.Vendedor.Ide));
            }

            if (parameter.OperadorCx.Codigo.isNotZero())
            {
                //Filtra operador CX, caso informado
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Operador__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Operador__Codigo), SqlDbType.Int, parameter.OperadorCx.Codigo));
            }

            if (parameter.Cliente.Ide.isNotEmpty())
            {
                //Filtra cliente, caso informado
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Cli_For__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_For__Ide), SqlDbType.UniqueIdentifier, parameter.Cliente.Ide));
            }

            // The ?? "" guarantees orderby is never null even if ascending returns null.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Data) ?? "";

            //buscando os dados
            var lstMovimento = db.listJoinRelMovimentos();

            // Starts as an empty list so the loop below works when the financial query is skipped.
            // The query runs only when there is at least one movement, so listByMovimentos is
            // never called with an empty id list. The id list can repeat a movement once per
            // joined line; the arguments true and null are passed as is.
            var lstMovFinanceiro = new List<Movimento_Financeiro>();
            //Atribuindo os produtos em uma List<List>
            if (lstMovimento.Any())
                lstMovFinanceiro = Movimento_FinanceiroBLL.listByMovimentos(lstMovimento.Select(i => i.Ide).ToList(), true, null);

            // Each movement gets its own list, which is empty when no financial row matches its
            // Ide. The lookup scans all financial rows once per movement, so the cost grows with
            // movements times financial rows.
            foreach (var mov in lstMovimento)
                mov.Financeiro = lstMovFinanceiro.Where(i => i.Movimento__Ide.Equals(mov.Ide)).ToList();

            // May be empty when no movement matches. Every returned movement has Financeiro set,
            // never left unassigned.
            return lstMovimento;
        }
        #endregion
    }
}
