/*
 * Keeps correction-letter records for an NFe movement: it validates them, inserts or updates them
 * by Ide, lists them per movement, counts and pages them within the sync date range, numbers them
 * and sends new ones. In sendCartaCorrecao, getNextSequencia picks the number, NFeBLL builds the
 * XML, NfBLL signs its infEvento element, and the signed XML goes to NFeBLL.NFeCancelamentoNFe.
 * Only a reply with status 135 becomes a record, which is appended to the movement's
 * CartasCorrecao and saved through MovimentoBLL.saveNfeTransaction. Each step reports progress and
 * adds a numbered line to the caller's history text.
 */
using static BLL.BridgeBLL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL;
using DAL.DataRecords;
using Entity;
using System.Data.SqlClient;
using System.Collections.Generic;
using Util.Extensions;
using Util.Exceptions;
using Util.Enumerators;
using System;

namespace BLL
{
    public class MovimentoNFeCartaCorrecaoBLL
    {
        #region Validação
        /// <summary>
        /// Throws ExceptionFP at the first empty field, checked in the order Ide, movement Ide,
        /// text, so only one message is reported at a time.
        /// </summary>
        public static void isValid(MovimentoNFeCartaCorrecao obj)
        {
            if (obj.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (obj.MovimentoNFe__Ide.isEmpty()) throw new ExceptionFP("Ide do Movimento NFe é obrigatório.");
            if (obj.Texto.isEmpty()) throw new ExceptionFP("É obrigatório informar a correção.");
        }
        #endregion

        #region Select
        /// <summary>
        /// Returns true when no row has obj.Ide; save relies on this to choose insert over update.
        /// </summary>
        public static bool valNotExists(MovimentoNFeCartaCorrecao obj)
        {
            var db = new MovimentoNFeCartaCorrecaoDAL();
            db.where = SqlFilter.equal(() => db.tbl.Ide) ?? "";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide), 
            };
            return db.notExists();
        }
        #endregion

        #region Save
        public static void save(MovimentoNFeCartaCorrecao obj)
        {
            // The Ide is filled before the existence check, so a new object gets a fresh Guid that
            // valNotExists cannot find, which sends it to insert.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            // During bridge sync, validation is skipped and DataAlteracao is not overwritten, so
            // incoming rows keep the timestamp they arrived with.
            if (!Login.get.IsSyncBridge)
            {
                isValid(obj);
                obj.DataAlteracao = DateTime.Now;
            }

            var db = new MovimentoNFeCartaCorrecaoDAL();
            // Insert-or-update depends on the Ide alone; a duplicate Ide overwrites the existing
            // row instead of raising an error.
            if (valNotExists(obj))
            {
                db.insert(obj);
            }
            else
            {
                db.update(obj);
            }
        }
        #endregion

        #region List
        /// <summary>
        /// Returns every letter of one movement, ordered by SequenciaCartaCorrecao ascending,
        /// deleted ones included since Status is not filtered.
        /// </summary>
        public static List<MovimentoNFeCartaCorrecao> list(Guid ideMovimentoNFe)
        {
            var db = new MovimentoNFeCartaCorrecaoDAL();
            db.where = SqlFilter.equal(() => db.tbl.MovimentoNFe__Ide) ?? "";
            db.orderby = SqlOrderBy.ascending(() => db.tbl.SequenciaCartaCorrecao) ?? "";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoNFe__Ide), System.Data.SqlDbType.UniqueIdentifier, ideMovimentoNFe),
            };

            return db.list();
        }
        #endregion

        #region Count
        /// <summary>
        /// Counts rows whose DataAlteracao falls between DateRangeToSync.StartDate and EndDate; the
        /// IN and FN suffixes pair each parameter with its end of the between filter.
        /// </summary>
        public static int countMovimentoNFeCartaCorrecao(bool returnNFe = false)
        {
            var db = new MovimentoNFeCartaCorrecaoDAL();
            db.where = SqlFilter.between(() => db.tbl.DataAlteracao, String_Conector: "IN", EqualEnd: "FN") ?? "";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, DateRangeToSync.EndDate)
            };

            return db.count();
        }
        #endregion

        #region List Sync Bridge
        /// <summary>
        /// Uses the same date window as the count but returns one page, set by SKIP and TAKE from
        /// BridgeBLL. Ordering by Id keeps the pages consistent from one call to the next.
        /// </summary>
        public static List<MovimentoNFeCartaCorrecao> listAllBridge()
        {
            var db = new MovimentoNFeCartaCorrecaoDAL();
            db.where = SqlFilter.between(() => db.tbl.DataAlteracao, String_Conector: "IN", EqualEnd: "FN") ?? "";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, DateRangeToSync.EndDate)
            };
            db.orderby = SqlField.onlyField(() => db.tbl.Id) ?? "";
            db.skip = SKIP;
            db.take = TAKE;

            return db.listPagination();
        }
        #endregion

        #region Sequencia Carta Correcao
        /// <summary>
        /// Reads the SequenciaCartaCorrecao value that getLast returns among this movement's
        /// letters whose Status is not EXCLUIDO, and adds one; if getLast yields 2, the next letter
        /// is numbered 3.
        /// </summary>
        public static int getNextSequencia(Guid MovimentoNFe__Ide)
        {
            var db = new MovimentoNFeCartaCorrecaoDAL();
            db.field = SqlField.tableAndField(() => db.tbl.SequenciaCartaCorrecao) ?? "";
            db.where = SqlFilter.equal(() => db.tbl.MovimentoNFe__Ide) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoNFe__Ide), System.Data.SqlDbType.UniqueIdentifier, MovimentoNFe__Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.EXCLUIDO.toInt())
            };
            return db.getLast() + 1;
        }
        #endregion

        #region Send Carta de Correção
        public static int sendCartaCorrecao(string cartaCorrecao, Movimento mov, IProgress<int> progress, ref string strHistory)
        {
            // Steps are numbered 2 to 5 in the history text; the caller owns the string through
            // ref and sees each line appended in order.
            strHistory += "2>   Gerando XML" + Environment.NewLine;
            progress.Report(10);

            //nextSequencia
            int nextSequencia = getNextSequencia(mov.Dados_NFe.Ide);

            //xml carta correcao
            string xmlCartaCorrecao = NFeBLL.getXML_CartaCorrecao(nextSequencia, cartaCorrecao, mov);

            strHistory += "3>   Assinando XML" + Environment.NewLine;
            progress.Report(20);

            //Assina a carta de correção
            string xmlAssinado = BLL.NFe.XML.NfBLL.AssinarXML(Login.get.Filial, xmlCartaCorrecao, "infEvento", mov, false);

            strHistory += "4>   Enviando Carta de Correção" + Environment.NewLine;
            progress.Report(30);

            //Envia a carta de correção
            Movimento_NFe NFeRetornoEnvioCartaCorrecao = NFeBLL.NFeCancelamentoNFe(mov.setTipo_NFe_Emissao, xmlAssinado, mov.Dados_NFe);

            //Grava a Carta de Correção
            if (NFeRetornoEnvioCartaCorrecao.Codigo_Status.Equals(135))
            {
                // Only status 135 gets here; the record takes the movement Ide from the reply and
                // the sequence computed before sending.
                var MovimentoNFeCartaCorrecao = new MovimentoNFeCartaCorrecao();
                MovimentoNFeCartaCorrecao.MovimentoNFe__Ide = NFeRetornoEnvioCartaCorrecao.Ide;
                MovimentoNFeCartaCorrecao.SequenciaCartaCorrecao = nextSequencia;
                MovimentoNFeCartaCorrecao.Protocolo = NFeRetornoEnvioCartaCorrecao.Protocolo_Cancelamento;
                // Splits Data_Hora_Recebimento by fixed positions, a yyyy-MM-ddTHH:mm:ss layout:
                // year 0–3, month 5–6, day 8–9, hour 11–12, minute 14–15, second 17–18. Anything
                // after position 19 is ignored, and a shorter string makes Substring throw
                // ArgumentOutOfRangeException.
                MovimentoNFeCartaCorrecao.Data = new DateTime(NFeRetornoEnvioCartaCorrecao.Data_Hora_Recebimento.Substring(0, 4).toInt(), 
                                                               NFeRetornoEnvioCartaCorrecao.Data_Hora_Recebimento.Substring(5, 2).toInt(),
                                                               NFeRetornoEnvioCartaCorrecao.Data_Hora_Recebimento.Substring(8, 2).toInt(),
                                                               NFeRetornoEnvioCartaCorrecao.Data_Hora_Recebimento.Substring(11, 2).toInt(),
                                                               NFeRetornoEnvioCartaCorrecao.Data_Hora_Recebimento.Substring(14, 2).toInt(),
                                                               NFeRetornoEnvioCartaCorrecao.Data_Hora_Recebimento.Substring(17, 2).toInt());
                MovimentoNFeCartaCorrecao.Xml = xmlAssinado;
                MovimentoNFeCartaCorrecao.XmlRetorno = NFeRetornoEnvioCartaCorrecao.XML_Retorno_Canc;
                MovimentoNFeCartaCorrecao.Texto = cartaCorrecao;
                // The letter is saved with the whole movement instead of through save here, so
                // isValid and the insert-or-update step are not applied to it directly.
                mov.Dados_NFe.CartasCorrecao.Add(MovimentoNFeCartaCorrecao);
                MovimentoBLL.saveNfeTransaction(mov);

                strHistory += "5>   Protocolo: " + NFeRetornoEnvioCartaCorrecao.Protocolo_Cancelamento + " " + Environment.NewLine;
                strHistory += string.Format("5>   {0} - {1} {2}",
                    NFeRetornoEnvioCartaCorrecao.Codigo_Status,
                    NFeRetornoEnvioCartaCorrecao.Descricao_Status,
                    Environment.NewLine);
            }
            else
            {
                // Any other status is only logged: nothing is stored, and the sequence is not used
                // up in the database.
                strHistory += string.Format("5>   {0} - {1} {2}",
                    NFeRetornoEnvioCartaCorrecao.Codigo_Status,
                    NFeRetornoEnvioCartaCorrecao.Descricao_Status,
                    Environment.NewLine);
            }

            progress.Report(100);
            // The computed sequence is returned whether or not the letter was accepted.
            return nextSequencia;
        }
        #endregion
    }
}
