/*
 * Builds and runs the query behind the notes-by-situation report. listNFeBySituacao fills a
 * MovimentoDAL's select, join, where, param and orderby text, then calls listJoinNf to fetch the
 * Movimento rows. The document model picks which Movimento identifier column is inner-joined to
 * the NFeDR record, and a model that matches none of the four throws ExceptionFP. The where text
 * starts with branch, movement type and model filters, and date and status clauses are appended to
 * it with AND. Each SqlParameter is named through SqlFilter.get on the same field expression its
 * clause uses, so clause and parameter must change together; the ForBot flag replaces the user's
 * date type and status choice with fixed rules.
 */
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Comercial;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Método que retorna a lista de NFe para imprimir no relatório de notas por situação.
        /// </summary>
        public static List<Movimento> listNFeBySituacao(RelNfeParameter parameter)
        {
            // Status choices for which the validity-date filter also accepts notes without a real
            // authorization date (see the DATA_DE_VALIDADE case). It includes 0, the value that
            // adds no status clause further down because it fails isGreaterThanZero.
            List<int> statusToIgnore = new List<int>() { 
                0,
                (int)RelNfeParameter.STATUS_NFE.NOTAS_INUTILIZADAS,
                (int)RelNfeParameter.STATUS_NFE.NOTAS_EXCETO_CAN,
                (int)RelNfeParameter.STATUS_NFE.NOTAS_CAN_NO_MES,
            };

            // Holds the query pieces set below; tbl supplies the field expressions, including
            // those of the joined NFeDR record, that SqlField and SqlFilter turn into column and
            // parameter names.
            var db = new MovimentoDAL();

            // Columns come from both the movement table and the NFeDR record, so this select
            // depends on the join chosen next by model.
            db.select = $@"{SqlField.get(() => db.tbl.Ide)}, 
                           {SqlField.get(() => db.tbl.Data)}, 
                           {SqlField.get(() => db.tbl.NFeDR.Data_Autorizacao)}, 
                           {SqlField.get(() => db.tbl.Sequencia)},
                           {SqlField.get(() => db.tbl.NFeDR.Chave_Acesso)}, 
                           {SqlField.get(() => db.tbl.NFeDR.Protocolo_Autorizacao)}, 
                           {SqlField.get(() => db.tbl.NFeDR.Numero_Nota)}, 
                           {SqlField.get(() => db.tbl.Total_Final)},
                           {SqlField.get(() => db.tbl.NFeDR.Cancelado)}, 
                           {SqlField.get(() => db.tbl.NFeDR.Inutilizada)}, 
                           {SqlField.get(() => db.tbl.NFeDR.Encerrado)},
                           {SqlField.get(() => db.tbl.NFeDR.Codigo_Status)}, 
                           {SqlField.get(() => db.tbl.NFeDR.Tipo_Emissao)}, 
                           {SqlField.get(() => db.tbl.NFeDR.Modelo)},
                           {SqlField.get(() => db.tbl.NFeDR.XML_Documento)}, 
                           {SqlField.get(() => db.tbl.NFeDR.XML_Autorizacao)}, 
                           {SqlField.get(() => db.tbl.NFeDR.XML_Autorizacao)},
                           {SqlField.get(() => db.tbl.NFeDR.XML_Autorizacao)}, 
                           {SqlField.get(() => db.tbl.NFeDR.XML_Canc)}, 
                           {SqlField.get(() => db.tbl.NFeDR.XML_Retorno_Canc)},
                           {SqlField.get(() => db.tbl.NFeDR.Serie)}, 
                           {SqlField.get(() => db.tbl.NFeDR.Data_Emissao)}";

            //Verificar o Primeiro Join
            if (parameter.ModeloDfe.Equals(Movimento_NFe.MODELO.NFe))
                db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.NFeDR.TABLE_ALIAS, () => db.tbl.NFe_Identificador, () => db.tbl.NFeDR.Ide, db.tbl.TABLE_ALIAS) ?? "";
            else if (parameter.ModeloDfe.Equals(Movimento_NFe.MODELO.NFCe))
                db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.NFeDR.TABLE_ALIAS, () => db.tbl.NFCe_Identificador, () => db.tbl.NFeDR.Ide, db.tbl.TABLE_ALIAS) ?? "";
            else if (parameter.ModeloDfe.Equals(Movimento_NFe.MODELO.CFe))
                db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.NFeDR.TABLE_ALIAS, () => db.tbl.CFeIdentificador, () => db.tbl.NFeDR.Ide, db.tbl.TABLE_ALIAS) ?? "";
            else if (parameter.ModeloDfe.Equals(Movimento_NFe.MODELO.NFSe))
                db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.NFeDR.TABLE_ALIAS, () => db.tbl.NFSeIdentificador, () => db.tbl.NFeDR.Ide, db.tbl.TABLE_ALIAS) ?? "";
            else
                throw new ExceptionFP("Não foi possível definir o modelo da nota");

            //Verificar Filter
            db.where = $@"{SqlFilter.equal(() => db.tbl.Filial__Codigo)} AND 
                          {SqlFilter.equal(() => db.tbl.Tipo)} AND 
                          {SqlFilter.equal(() => db.tbl.NFeDR.Modelo)} ";


            // Parameters for the three base filters, each named by SqlFilter.get on the same
            // expression given to SqlFilter.equal above. The movement type is sent as its
            // description text, while the model goes as an int.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.VarChar, parameter.TipoMovimento.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Modelo), System.Data.SqlDbType.Int, parameter.ModeloDfe.toInt()),
            };

            //Verificar o tipo de data
            if (parameter.ForBot)
            {
                // Bot runs ignore TipoData and filter by authorization date.
                db.where += $" AND ({SqlFilter.between(() => db.tbl.NFeDR.Data_Autorizacao)})";
                // The "IN" and "FN" suffixes give the lower and upper bound parameters of the
                // between clause distinct names. The end date goes through endOfDay() while the
                // start date is used as given.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Data_Autorizacao, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Data_Autorizacao, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else
            {
                // Without the bot flag the user's date type picks the column; a TipoData value
                // matching none of the cases adds no date filter, so notes of any date are
                // returned.
                switch (parameter.TipoData)
                {
                    case Movimento_NFe.TIPO_DATA_RELATORIO.DATA_DE_MOVIMENTO:
                        // Filters on the date of the Movimento row itself, not of the NFe record.
                        db.where += $" AND ({SqlFilter.between(() => db.tbl.Data)})";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
                        break;
                    case Movimento_NFe.TIPO_DATA_RELATORIO.DATA_DE_VALIDADE:
                        // For the statuses in statusToIgnore, including 0 when no status is
                        // chosen, a note is also kept when its emission date is in range and its
                        // authorization date equals 1900-01-01. Example: a note emitted inside the
                        // range with Data_Autorizacao 1900-01-01 is listed, though the plain
                        // between on authorization date would drop it.
                        if (statusToIgnore.Contains(parameter.Status) && !parameter.ForBot)
                        {
                            db.where += $@" AND ({SqlFilter.between(() => db.tbl.NFeDR.Data_Autorizacao)} 
                                            OR ({SqlFilter.between(() => db.tbl.NFeDR.Data_Emissao)} 
                                            AND {SqlFilter.equal(() => db.tbl.NFeDR.Data_Autorizacao)}))";
                            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Data_Autorizacao, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Data_Autorizacao, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
                            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Data_Emissao, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Data_Emissao, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
                            // This unsuffixed parameter backs the equality test inside the OR,
                            // separate from the IN/FN bounds of the same column.
                            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Data_Autorizacao), System.Data.SqlDbType.DateTime, new DateTime(1900, 1, 1)));
                        }
                        else
                        {
                            // Any other positive status, such as cancelled or authorized, is
                            // matched on authorization date only.
                            db.where += $" AND ({SqlFilter.between(() => db.tbl.NFeDR.Data_Autorizacao)})";
                            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Data_Autorizacao, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Data_Autorizacao, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
                        }
                        break;
                    case Movimento_NFe.TIPO_DATA_RELATORIO.DATA_EMISSAO:
                        // Emission date from the NFe record, with the same IN/FN bound naming as
                        // the other date filters.
                        db.where += $" AND ({SqlFilter.between(() => db.tbl.NFeDR.Data_Emissao)})";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Data_Emissao, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Data_Emissao, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
                        break;
                }
            }

            //Verificar o tipo de status
            List<int> statusInCfe = Movimento_NFe.statusAutorizada;

            // Bot runs skip the chosen status and keep notes that are not cancelled, plus
            // cancelled ones whose status code is still in Movimento_NFe.statusAutorizada.
            if (parameter.ForBot)
            {
                // The third argument to SqlFilter.equal suffixes the parameter name, letting
                // Cancelado be compared with two values in one clause. inForInt receives the
                // status list directly, and no SqlParameter is added for it.
                db.where += $@" AND ({SqlFilter.equal(() => db.tbl.NFeDR.Cancelado, null, "false")} OR
                                    ({SqlFilter.inForInt(() => db.tbl.NFeDR.Codigo_Status, statusInCfe)} AND {SqlFilter.equal(() => db.tbl.NFeDR.Cancelado, null, "true")}))";
                // Bit parameters are given the strings "False" and "True" rather than bool values,
                // here and in the cases below.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Cancelado, "false"), System.Data.SqlDbType.Bit, "False"));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Cancelado, "true"), System.Data.SqlDbType.Bit, "True"));
            }
            else if (parameter.Status.isGreaterThanZero())
            {
                // Only positive status values reach this switch; a value matching no case adds no
                // status filter.
                switch (parameter.Status)
                {
                    case (int)RelNfeParameter.STATUS_NFE.NOTAS_CANCELADAS:
                        db.where += $" AND ({SqlFilter.equal(() => db.tbl.NFeDR.Cancelado)})";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Cancelado), System.Data.SqlDbType.Bit, "True"));
                        break;
                    case (int)RelNfeParameter.STATUS_NFE.NOTAS_INUTILIZADAS:
                        db.where += $" AND ({SqlFilter.equal(() => db.tbl.NFeDR.Inutilizada)})";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Inutilizada), System.Data.SqlDbType.Bit, "True"));
                        break;
                    // Authorized means a status code in statusAutorizada and Cancelado false; the
                    // unsuffixed Cancelado parameter carries False here.
                    case (int)RelNfeParameter.STATUS_NFE.NOTAS_AUTORIZADAS:
                        db.where += $@" AND (({SqlFilter.inForInt(() => db.tbl.NFeDR.Codigo_Status, statusInCfe)}) 
                                        AND {SqlFilter.equal(() => db.tbl.NFeDR.Cancelado)})";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Cancelado), System.Data.SqlDbType.Bit, "False"));
                        break;
                    // Keeps notes issued in offline contingency whose status code is not in the
                    // authorized list and that are not inutilized.
                    case (int)RelNfeParameter.STATUS_NFE.NOTAS_EXCETO_CAN:
                        db.where += $@" AND ({SqlFilter.equal(() => db.tbl.NFeDR.Tipo_Emissao)} 
                                        AND {SqlFilter.notInForInt(() => db.tbl.NFeDR.Codigo_Status, statusInCfe)} 
                                        AND {SqlFilter.equal(() => db.tbl.NFeDR.Inutilizada)})";
                        // Tipo_Emissao is compared as an int, so the enum value is converted with
                        // toInt().
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Tipo_Emissao), System.Data.SqlDbType.Int, Movimento_NFe.TIPO_EMISSAO.ContingenciaOffLine.toInt()));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Inutilizada), System.Data.SqlDbType.Bit, "False"));
                        break;
                    // Keeps notes with status code 0 that were not issued in offline contingency
                    // and are not inutilized.
                    case (int)RelNfeParameter.STATUS_NFE.NOTAS_CAN_NO_MES:
                        db.where += $@" AND ({SqlFilter.equal(() => db.tbl.NFeDR.Codigo_Status)} 
                                        AND {SqlFilter.notEqual(() => db.tbl.NFeDR.Tipo_Emissao)} 
                                        AND {SqlFilter.equal(() => db.tbl.NFeDR.Inutilizada)})";
                        // Status code is matched against the literal 0 here, unlike the list-based
                        // checks in the other cases.
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Codigo_Status), System.Data.SqlDbType.Int, 0));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Tipo_Emissao), System.Data.SqlDbType.Int, Movimento_NFe.TIPO_EMISSAO.ContingenciaOffLine.toInt()));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Inutilizada), System.Data.SqlDbType.Bit, "False"));
                        // Every model except NFSe also requires a note number above 0; for NFSe
                        // the number is left unchecked.
                        if (!parameter.ModeloDfe.Equals(Movimento_NFe.MODELO.NFSe))
                        {
                            db.where += $@" AND {SqlFilter.greater(() => db.tbl.NFeDR.Numero_Nota)}";
                            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Numero_Nota), System.Data.SqlDbType.Int, 0));
                        }
                        break;
                }
            }

            //Verificar o OrderBy
            if (parameter.OrderBy.Equals(RelNfeParameter.ORDERBY.DATA_DE_MOVIMENTO.toStringDescription()))
                db.orderby = SqlField.tableAndField(() => db.tbl.Data) ?? "";
            else if (parameter.OrderBy.Equals(RelNfeParameter.ORDERBY.NUMERO_DE_IDENTIFICACAO.toStringDescription()))
                db.orderby = SqlField.tableAndField(() => db.tbl.NFeDR.Numero_Nota) ?? "";
            else
                db.orderby = SqlField.tableAndField(() => db.tbl.NFeDR.Data_Autorizacao) ?? "";

            // Runs the assembled query. Rows are ordered by movement date, by note number, or, for
            // any other OrderBy text, by authorization date.
            return db.listJoinNf();
        }
    }
}
