/*
 * Builds and runs filtered queries over movements for three listings: movements joined with their
 * products, a composable wrapper query that includes note and operation data, and a paged list of
 * NFC-e movements awaiting contingency handling. The two SQL-based methods fill one MovimentoDAL's
 * select, join, where, param and orderby, then call a list method that runs the query. Each
 * placeholder written into the where text gets a parameter whose name comes from SqlFilter.get on
 * the same column and suffix, so text and parameters must be added together. listFull instead
 * chains LINQ predicates and hands them to MovimentoRepository.
 */
using DAL;
using DAL.Repositorys;
using Entity;
using Util;
using static Entity.Movimento;
using DALCore.Databases;
using System.Data;
using Util.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Data.Entity;
using System.Dynamic;
using Newtonsoft.Json;
using System.Data.Entity.Infrastructure;
using System.Runtime.InteropServices;
using ConstantManager;
using DALCore.Databases.SqlRecords;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Lists movements of one type whose products have an entry or exit type, with optional
        /// branch, sequence, date, client, operation, status and fiscal-note filters, ordered by
        /// Ide.
        /// </summary>
        public static List<Movimento> listMovimentosComProdutos(DateTime datain, DateTime datafn, string tipo, TIPO_BUSCA_MOVIMENTO tipoBuscaMovimento, int filial = 0, Guid cliente = new Guid(), int operacao = 0, bool onlyData = true, int sequencia = 0, bool filtrarMovsComDF = false)
        {
            isValidData(datain, datafn);

            MovimentoDAL db = new MovimentoDAL();
            // The product record must be set before selectForJoinProdutos and joinForJoinProdutos
            // are called, and the product Tipo filter below reads its column from it.
            db.tbl.Movimento_ProdutoDR = new DAL.DataRecords.Movimento_ProdutoDR();

            db.select = db.tbl.selectForJoinProdutos();
            db.join = db.tbl.joinForJoinProdutos();

            // Appended with += so it extends whatever db.where already holds; the product type
            // must fall in the list from Movimento_Produto.getTipoEntradaSaida.
            db.where += " " + SqlFilter.equal(() => db.tbl.Tipo) + " AND \r\n" +
                        "                            " + SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Movimento_Produto.getTipoEntradaSaida());

            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, tipo));

            // Zero means any branch; any other value, negative included, filters by it.
            if (filial.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Filial__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial));
            }
            // A positive sequence narrows to that sequence only and skips the date, client,
            // operation and status filters; zero or negative uses the date range instead.
            if (sequencia.isGreaterThanZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Sequencia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Sequencia), SqlDbType.Int, sequencia));
            }
            else
            {
                // With onlyData, datafn is moved to the end of its day, so a datafn at midnight
                // still takes in movements later that day rather than cutting them off.
                if (onlyData)
                    datafn = datafn.endOfDay();
                
                // The IN and FN suffixes give the two bounds of the same Data column distinct
                // parameter names.
                db.where += " AND " + SqlFilter.between(() => db.tbl.Data, "IN", "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), SqlDbType.DateTime, datain));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), SqlDbType.DateTime, datafn));

                if (cliente.isNotEmpty())
                {
                    db.where += " AND " + SqlFilter.equal(() => db.tbl.Cli_For__Ide);
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_For__Ide), SqlDbType.UniqueIdentifier, cliente));
                }
                if (operacao.isNotZero())
                {
                    db.where += " AND " + SqlFilter.equal(() => db.tbl.Operacao__Codigo);
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Operacao__Codigo), SqlDbType.Int, operacao));
                }
                
                if (!tipoBuscaMovimento.Equals(TIPO_BUSCA_MOVIMENTO.TODOS))
                {
                    if (tipoBuscaMovimento.Equals(TIPO_BUSCA_MOVIMENTO.ATIVO))
                    {
                        db.where += " AND " + SqlFilter.equal(() => db.tbl.Efetivado);
                        db.where += " AND " + SqlFilter.equal(() => db.tbl.Desefetivado);

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), SqlDbType.Bit, true));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado), SqlDbType.Bit, false));
                    }
                    else if (tipoBuscaMovimento.Equals(TIPO_BUSCA_MOVIMENTO.INATIVO))
                    {
                        db.where += " AND " + SqlFilter.equal(() => db.tbl.Efetivado);
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), SqlDbType.Bit, false));
                    }
                    else if (tipoBuscaMovimento.Equals(TIPO_BUSCA_MOVIMENTO.DESEFETIVADO))
                    {
                        db.where += " AND " + SqlFilter.equal(() => db.tbl.Desefetivado);
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado), SqlDbType.Bit, true));
                    }
                }
            }
            if (filtrarMovsComDF)
            {
                // The three comparisons are wrapped in parentheses so the OR does not break the
                // earlier AND chain; each is bound to 0 under its own suffix, so a row passes when
                // any one of the three note numbers differs from zero.
                db.where += " AND (" +
                            SqlFilter.notEqual(() => db.tbl.NFCeDR.Numero_Nota, "NFCe") + " OR\r\n" +
                            "                                     " + SqlFilter.notEqual(() => db.tbl.NFeDR.Numero_Nota, "NFe") + " OR\r\n" +
                            "                                     " + SqlFilter.notEqual(() => db.tbl.NFeDR.Numero_Nota, "CFe") + 
                            ")";

                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Numero_Nota, "NFCe"), SqlDbType.Int, 0));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Numero_Nota, "NFe"), SqlDbType.Int, 0));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Numero_Nota, "CFe"), SqlDbType.Int, 0));
            }

            // Ordering must be set before listJoinProdutos runs the assembled query.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Ide);
            return db.listJoinProdutos();
        }

        /// <summary>
        /// Returns a wrapper query filtered by date, type and optional branch, sequence, client,
        /// note number, operation, Ide, status and operation type, built as a LINQ predicate rather
        /// than SQL text.
        /// </summary>
        public static IQueryable<MovimentoWrapper> listFull(DateTime datain, DateTime datafn, string tipo, TIPO_BUSCA_MOVIMENTO tipoBuscaMovimento,
                                                                 string tipo_operacao = "",
                                                                 int filial = 0,
                                                                 Guid cliente = new Guid(),
                                                                 int sequecia = 0,
                                                                 int nota = 0,
                                                                 int operacao = 0,
                                                                 Guid ide = new Guid())
        {
            MovimentoRepository movimentoRepository = new MovimentoRepository();

            Expression<Func<MovimentoWrapper, bool>> queryWhere = null;
            // TruncateTime drops the time on the database side and .Date drops it on the
            // arguments, so both bounds are whole days and inclusive without an endOfDay step.
            queryWhere = p => System.Data.Entity.DbFunctions.TruncateTime(p.Mov.Data) >= datain.Date && System.Data.Entity.DbFunctions.TruncateTime(p.Mov.Data) <= datafn.Date;
            // Each And adds a condition to the predicate; zero, negative or empty-Guid arguments
            // add nothing.
            queryWhere = queryWhere.And(p => p.Mov.Tipo == tipo);
            if (filial > 0)
                queryWhere = queryWhere.And(p => p.Mov.Filial__Codigo == filial);
            if (sequecia > 0)
                queryWhere = queryWhere.And(p => p.Mov.Sequencia == sequecia);
            if(!cliente.Equals(Guid.Empty))
                queryWhere = queryWhere.And(p => p.Mov.Cli_For__Ide == cliente);
            if (nota > 0)
                queryWhere = queryWhere.And(p => p.NFCe.Numero_Nota == nota || p.NFe.Numero_Nota == nota);
            if (operacao > 0)
                queryWhere = queryWhere.And(p => p.Operacao.Codigo.Equals(operacao));
            if (!ide.Equals(Guid.Empty))
                queryWhere = queryWhere.And(p => p.Mov.Ide.Equals(ide));

            if (!tipoBuscaMovimento.Equals(TIPO_BUSCA_MOVIMENTO.TODOS))
            {
                if (tipoBuscaMovimento.Equals(TIPO_BUSCA_MOVIMENTO.ATIVO))
                    queryWhere = queryWhere.And(p => p.Mov.Efetivado && p.Mov.Desefetivado == false);
                else if (tipoBuscaMovimento.Equals(TIPO_BUSCA_MOVIMENTO.INATIVO))
                    queryWhere = queryWhere.And(p => p.Mov.Efetivado == false);
                else if (tipoBuscaMovimento.Equals(TIPO_BUSCA_MOVIMENTO.DESEFETIVADO))
                    queryWhere = queryWhere.And(p => p.Mov.Desefetivado);
            }
            
            // Only the empty string skips this filter; the default "" means no operation-type
            // condition.
            if(tipo_operacao != string.Empty)
            {

                queryWhere = queryWhere.And(p => p.Mov.Tipo_Operacao.Equals(tipo_operacao));
                
             }
            // The repository receives the combined predicate and its result is returned as an
            // IQueryable.
            return movimentoRepository.listFull(queryWhere);
        }
        /// <summary>
        /// Returns one page of outgoing NFC-e movements in a date range for the logged-in branch
        /// whose note is either pending with a number outside offline contingency or issued in
        /// offline contingency and not yet in status 100 or 150.
        /// </summary>
        public static ObservableCollection<Movimento> listByContingencia(int filial, Util.Collections.DateRange data, int sequecia, string tipo, Financeiro_Caixa_Mov caixa_mov, int skip, int take, string order_by = "")
        {
            MovimentoDAL db = new MovimentoDAL();
            db.select = db.tbl.allFields() + ", " +
                              db.tbl.NFCeDR.allFields() + ", " +
                              db.tbl.Cli_ForDR.allFields();
            // Left joins bring in the note by movement Ide and the client; the inner join on
            // NFCe_Identificador drops movements that have no matching note record.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.NFCeDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.NFCeDR.Movimento__Ide, db.tbl.TABLE_ALIAS) + "\r\n" +
                              "                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide, "") + "\r\n" +
                              "                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.NFCeDR.TABLE_ALIAS, () => db.tbl.NFCe_Identificador, () => db.tbl.NFCeDR.Ide, "", null, "NFCe");

            // The date filter compares dates only; the note must be the NFC-e model and either
            // have status 0, a number above 0, a non-offline emission type and not be voided, or
            // have offline emission, a status outside 100 and 150 and not be voided.
            db.where += "(" + SqlFilter.betweenOnlyDate(() => db.tbl.Data, "IN", "FN") + ") AND\r\n" +
                              "                        (" + SqlFilter.equal(() => db.tbl.Filial__Codigo) + ") AND\r\n" +
                              "                        (" + SqlFilter.equal(() => db.tbl.Tipo) + ") AND\r\n" +
                              "                        (" + SqlFilter.equal(() => db.tbl.NFCeDR.Modelo) + ") AND\r\n" +
                              "                        ((" + SqlFilter.equal(() => db.tbl.NFCeDR.Codigo_Status) + @"
                        AND " + SqlFilter.greater(() => db.tbl.NFCeDR.Numero_Nota) + @"
                        AND " + SqlFilter.notEqual(() => db.tbl.NFCeDR.Tipo_Emissao) + @"
                        AND " + SqlFilter.equal(() => db.tbl.NFCeDR.Inutilizada) + ") OR\r\n" +
                              "                        (" + SqlFilter.equal(() => db.tbl.NFCeDR.Tipo_Emissao) + @"
                        AND " + SqlFilter.notInForInt(() => db.tbl.NFCeDR.Codigo_Status, new List<int>() { 100,150}) + @"
                        AND " + SqlFilter.equal(() => db.tbl.NFCeDR.Inutilizada) + "))\r\n" +
                              "                        ";

            // The parameter list is replaced, not appended to; one Tipo_Emissao parameter serves
            // both the equal and not-equal tests, the branch comes from Login.get.Filial.Codigo
            // and the type is fixed to the SAIDA description.
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), SqlDbType.DateTime, data.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), SqlDbType.DateTime, data.EndDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, TIPO_MOVIMENTO.SAIDA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Modelo), SqlDbType.Int, Movimento_NFe.MODELO.NFCe.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Codigo_Status), SqlDbType.Int, 0),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Numero_Nota), SqlDbType.Int, 0),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Tipo_Emissao), SqlDbType.Int, Movimento_NFe.TIPO_EMISSAO.ContingenciaOffLine.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Inutilizada), SqlDbType.Bit, false)
            };

            // A non-empty caller order_by wins; otherwise rows are ordered by Data ascending, with
            // ?? "" covering a null result.
            db.orderby = !order_by.isEmpty() ? order_by : SqlOrderBy.ascending(() => db.tbl.Data) ?? "";
            // skip and take give the page that listJoinContigencia returns.
            db.skip = skip;
            db.take = take;

            return db.listJoinContigencia();
        }
    }
}
