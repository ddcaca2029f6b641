/*
 * Keeps a table of fiscal notes (NF-e) addressed to each branch, and drives the recipient side of
 * the tax web services for them. Records are validated, then inserted or updated by Ide. Deletion
 * is physical, or a Status change when the bridge is on. Queries always exclude records marked
 * Excluido, except the sync and update paths. Imported NSU documents become records,
 * acknowledgement events are sent and logged, and full XMLs are downloaded and later exported to
 * disk. runSyncMDe runs three passes over every branch that has a certificate, in order: import,
 * acknowledge, download. Progress and errors go into static strings through the static
 * BackgroundWorker that it assigns.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml;
using Util;
using Util.Collections;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Stateless except for the static log fields and worker near the end. Every method builds a
    /// fresh ManifestoDestinatarioDAL and sets its where, field and param before the call that runs
    /// it.
    /// </summary>
    public class ManifestoDestinatarioBLL
    {
        #region valid - valNotExists 
        /// <summary>
        /// The only rule enforced is a 44-character access key. A null ChaveAcesso fails with
        /// NullReferenceException rather than ExceptionFP.
        /// </summary>
        public static void isValid(ManifestoDestinatario obj)
        {
            if (obj.ChaveAcesso.Length != 44)
                throw new ExceptionFP("Chave de acesso da nota inválida.");
        }

        public static void isValidDelete(Guid pk)
        {

        }

        /// <summary>
        /// Matches on Ide alone, with no Status filter, so a soft-deleted row still counts as
        /// existing. save relies on this to pick update over insert for such rows.
        /// </summary>
        public static bool valNotExists(ManifestoDestinatario obj)
        {
            var db = new ManifestoDestinatarioDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }
        #endregion

        #region save - del - saveTransaction - saveTransaction - delAll - del
        public static void save(ManifestoDestinatario obj)
        {
            // Runs validation before any write, so a bad key leaves the database untouched.
            isValid(obj);
            // While the sync bridge is writing, the incoming DataAlteracao is kept, so the
            // timestamp from the other side survives. Local edits get the current time, which
            // brings them into listByBridge's DataAlteracao filter.
            if (Login.get.IsSyncBridge == false)
                obj.DataAlteracao = DateTime.Now;

            // An empty Ide gets a new Guid here, so the following valNotExists finds no row and
            // the record is inserted.
            if (obj.Ide.isEmpty())
                obj.Ide = Guid.NewGuid();

            var db = new ManifestoDestinatarioDAL();
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);

            // Events are saved after their parent row. No transaction is opened here, so
            // saveTransaction or another caller must supply one for atomicity.
            foreach (var i in obj.Eventos)
                ManifestoDestinatarioEventoBLL.save(i);
        }

        public static void saveTransaction(ManifestoDestinatario obj)
        {
            try
            {
                // The parent row and its events commit or roll back together. The bare throw
                // rethrows the original exception with its stack.
                DbHelper.get.BeginTransaction();
                save(obj);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Reconciles a record from the bridge with what the bridge already holds for the same key
        /// and branch.
        /// </summary>
        public static void saveByBridge(ManifestoDestinatario obj)
        {
            try
            {
                Connection.Instance.changeToBridge();
                // Looks up the non-deleted record for this key and branch on the bridge
                // connection. Callers elsewhere treat an empty Ide on the result as not found.
                var mde = getByChaveAcesso(obj.ChaveAcesso, obj.Filial__Codigo);

                // Saves normally when the bridge has no record for the key, or has it under the
                // same Ide.
                if (mde.Ide.isEmpty() || obj.Ide.Equals(mde.Ide))
                    save(obj);
                else
                {
                    // Otherwise the same note exists on the bridge under another Ide. The local
                    // row and its events are then re-keyed to the bridge's Ide in one local
                    // transaction, and obj itself is not saved. Example: local Ide A and bridge
                    // Ide B for key K make the local A rows become B.
                    Connection.Instance.changeToLocal();
                    DbHelper.get.BeginTransaction();
                    updateIde(obj.Ide, mde.Ide);
                    ManifestoDestinatarioEventoBLL.updateManifestoIde(obj.Ide, mde.Ide);
                    DbHelper.get.Commit();
                }
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        
        public static void del(Guid pk)
        {
            try
            {
                isValidDelete(pk);
                DbHelper.get.BeginTransaction();
                // Without the bridge the row is physically removed. With the bridge it is marked
                // Excluido and saved, so it stays in the table and carries a fresh DataAlteracao
                // unless the sync bridge itself is writing.
                if (!Login.get.BridgeOn)
                {
                    var db = new ManifestoDestinatarioDAL();
                    db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";
                    db.param = new List<SqlParameter>()
                    {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk)
                    };
                    db.del();
                }
                else
                {
                    // get ignores rows already marked Excluido.
                    var obj = get(pk);
                    obj.Status = Registro.Status.Excluido.toInt();
                    save(obj);
                }
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static void delAll()
        {
            // Runs outside any transaction and removes rows regardless of Status.
            new ManifestoDestinatarioDAL().delAll();
        }
        #endregion

        #region updateIde
        /// <summary>
        /// Método exclusivo para sincronia, que atualiza a Ide do Manifesto    
        /// </summary>
        /// <param name="ideAntiga"></param>
        /// <param name="ideNova"></param>
        public static void updateIde(Guid ideAntiga, Guid ideNova)
        {
            // Rewrites only the Ide column. Events keep the old value unless
            // ManifestoDestinatarioEventoBLL.updateManifestoIde is also called, as saveByBridge
            // does.
            var db = new ManifestoDestinatarioDAL();
            db.field = $"{SqlFilter.equalOnlyField(() => db.tbl.Ide)}" ?? "";
            // The where parameter carries the suffix "old", so the old and new values on the same
            // column get distinct parameter names.
            db.where = $"{SqlFilter.equalOnlyField(() => db.tbl.Ide, "old")}" ?? "";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ideNova),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide, "old"), SqlDbType.UniqueIdentifier, ideAntiga)
            };
            db.updateField();
        }
        #endregion

        #region updateStatusManifesto
        /// <summary>
        /// Método responsável por atualizar a situacao do Manifesto para ser usada na listagem e poder enviar a Ciência da operaçao     
        /// </summary>
        /// <param name="chave">chave da nota</param>
        /// <param name="filial__Codigo">código da filial da nota</param>
        /// <param name="status">evento que está sendo salvo para poder tratar a situacao do Manifesto</param>
        public static void updateStatusManifesto(string chave, int filial__Codigo, Movimento_NFe_Evento.TIPO_EVENTO status)
        {
            // Maps the event just sent to a SituacaoManifesto value. It then updates every row
            // with this key and branch, including soft-deleted ones, since Status is not filtered.
            var db = new ManifestoDestinatarioDAL();

            // Event types not handled below write 0.
            var situacao = 0;
            if (status.Equals(Movimento_NFe_Evento.TIPO_EVENTO.Confirmacao))
                situacao = ManifestoDestinatario.SITUACAO_MANIFESTO.ConfirmarCiencia.toInt();
            else if (status.Equals(Movimento_NFe_Evento.TIPO_EVENTO.OperacaoDesconhcido))
                situacao = ManifestoDestinatario.SITUACAO_MANIFESTO.OperacaoDesconhecida.toInt();
            else if (status.Equals(Movimento_NFe_Evento.TIPO_EVENTO.OperacaoNaoRealizada))
                situacao = ManifestoDestinatario.SITUACAO_MANIFESTO.OperacaoNaoRealizada.toInt();
            else if (status.Equals(Movimento_NFe_Evento.TIPO_EVENTO.Ciencia))
            {
                // An acknowledgement only applies to rows whose situation is still 0. Example: a
                // row already set to ConfirmarCiencia is left as is when Ciencia arrives later.
                situacao = ManifestoDestinatario.SITUACAO_MANIFESTO.Ciencia.toInt();
                // The where clause starts with the old-situation test and a trailing AND, and the
                // key and branch conditions are appended after it with +=. The "OldSit" suffix
                // keeps this parameter apart from the new SituacaoManifesto value.
                db.where = $"{SqlFilter.equalOnlyField(() => db.tbl.SituacaoManifesto, "OldSit")} AND ";
                // Adds to the param list the DAL already holds. The AddRange below reuses that
                // same list, so this parameter stays in it.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.SituacaoManifesto, "OldSit"), SqlDbType.Int, 0));
            }

            #region Update
            // Sets the situation and stamps DataAlteracao, which puts the change within reach of
            // the DataAlteracao filter used by listByBridge.
            db.field = $"{SqlFilter.equalOnlyField(() => db.tbl.SituacaoManifesto)},\r\n                          {SqlFilter.equalOnlyField(() => db.tbl.DataAlteracao)}";
            db.where += $"{SqlFilter.equalOnlyField(() => db.tbl.ChaveAcesso)} AND \r\n                           {SqlFilter.equalOnlyField(() => db.tbl.Filial__Codigo)}";
            var p = db.param;
            p.AddRange(new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.SituacaoManifesto), SqlDbType.Int, situacao),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao), SqlDbType.DateTime, DateTime.Now),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ChaveAcesso), SqlDbType.VarChar, chave),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial__Codigo)
            });
            db.updateField();
            #endregion
        }
        #endregion

        #region countManifestoDestinatario
        /// <summary>
        /// Uses the same filter as listByBridge: rows changed at or after the sync range end,
        /// deleted rows included. The count therefore describes the rows that paging will return.
        /// </summary>
        public static int countManifestoDestinatario()
        {
            var db = new ManifestoDestinatarioDAL();
            db.where = $"{SqlFilter.greaterEqual(() => db.tbl.DataAlteracao)}" ?? "";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.count();
        }
        #endregion
        #region get - getByChaveAcesso
        public static ManifestoDestinatario get(Guid pk)
        {
            var db = new ManifestoDestinatarioDAL();

            // Rows marked Excluido are filtered out, so a soft-deleted record looks absent to
            // callers.
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()),
            };
            return db.get();
        }

        public static ManifestoDestinatario getByChaveAcesso(string chaveAcesso, int filial__Codigo)
        {
            var db = new ManifestoDestinatarioDAL();

            // A key is only unique per branch here, so both are matched, and deleted rows are
            // skipped.
            db.where = $"({SqlFilter.equal(() => db.tbl.ChaveAcesso)}) AND " +
                          $"({SqlFilter.equal(() => db.tbl.Filial__Codigo)}) AND" +
                          $"({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ChaveAcesso), SqlDbType.VarChar, chaveAcesso),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial__Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()),
            };
            return db.get();
        }
        #endregion

        #region list - list - listByBridge - listNFes
        /// <summary>
        /// Returns the branch's non-deleted records, newest emission first, paged by skip and take.
        /// runSyncMDe leaves both at 0.
        /// </summary>
        public static List<ManifestoDestinatario> list(bool filtrarSemManifesto, int filialCodigo, int skip = 0, int take = 0)
        {
            var db = new ManifestoDestinatarioDAL();
            db.where = $"{SqlFilter.equal(() => db.tbl.Filial__Codigo)} AND \r\n                          {SqlFilter.notEqual(() => db.tbl.Status)}";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filialCodigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()),
            };

            // When set, only records still SemManifestacao are returned. runSyncMDe uses this to
            // pick the notes that need an acknowledgement.
            if (filtrarSemManifesto)
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.SituacaoManifesto)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.SituacaoManifesto), SqlDbType.Int, ManifestoDestinatario.SITUACAO_MANIFESTO.SemManifestacao.toInt()));
            }

            db.orderby = $"{SqlOrderBy.descending(() => db.tbl.DataEmissao)}" ?? "";
            db.skip = skip;
            db.take = take;
            var wrapper = db.listOrderByPagination();
            return wrapper;
        }

        public static List<ManifestoDestinatario> listAutorizadosSemXml(bool filtrarSemManifesto, int filialCodigo)
        {
            var db = new ManifestoDestinatarioDAL();
            // Selects authorized notes of the branch that already have some manifestation, an
            // empty XmlDocumento, and are not deleted. filtrarSemManifesto plays no part in the
            // query.
            db.where = $"{SqlFilter.equal(() => db.tbl.Filial__Codigo)} AND \r\n                          {SqlFilter.equal(() => db.tbl.Situacao)} AND\r\n                          {SqlFilter.notEqual(() => db.tbl.SituacaoManifesto)} AND\r\n                          {SqlFilter.equal(() => db.tbl.XmlDocumento)} AND\r\n                          {SqlFilter.notEqual(() => db.tbl.Status)}";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filialCodigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.Int, ManifestoDestinatario.SITUACAO_NFE.Autorizado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.SituacaoManifesto), SqlDbType.Int, ManifestoDestinatario.SITUACAO_MANIFESTO.SemManifestacao.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.XmlDocumento), SqlDbType.VarChar, string.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()),
            };
            var wrapper = db.list();
            return wrapper;
        }

        public static List<ManifestoDestinatario> listXmlPeriodo(int filialCodigo, DateRange periodo)
        {
            var db = new ManifestoDestinatarioDAL();
            // Selects the branch's non-deleted records that have XML and whose DataAutorizacao
            // falls in the period. The two DataAutorizacao parameters, suffixed IN and FN, carry
            // the start and end.
            db.where = $"{SqlFilter.equal(() => db.tbl.Filial__Codigo)} AND \r\n                          {SqlFilter.notEqual(() => db.tbl.Status)} AND\r\n                          {SqlFilter.notEqual(() => db.tbl.XmlDocumento)} AND\r\n                          {SqlFilter.betweenOnlyDate(() => db.tbl.DataAutorizacao)} ";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filialCodigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.XmlDocumento), SqlDbType.VarChar, string.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAutorizacao, "IN"), SqlDbType.DateTime, periodo.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAutorizacao, "FN"), SqlDbType.DateTime, periodo.EndDate),
            };
            var wrapper = db.list();
            return wrapper;
        }

        public static List<ManifestoDestinatario> listByBridge()
        {
            var db = new ManifestoDestinatarioDAL();
            // Rows changed at or after the sync range end, deleted ones included, so soft
            // deletions also travel to the bridge.
            db.where = $"({SqlFilter.greaterEqual(() => db.tbl.DataAlteracao)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            // Ascending DataAlteracao gives a stable oldest-first order for the SKIP/TAKE pages
            // requested by BridgeBLL.
            db.orderby = $"{SqlOrderBy.ascending(() => db.tbl.DataAlteracao)}" ?? "";
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;
            return db.listPagination();
        }
        #endregion

        #region listNFs - genManifesto
        /// <summary>
        /// Pulls document batches from the distribution service starting at ultimoNsu, persists the
        /// new NSU, then turns the batches into records and events.
        /// </summary>
        public static void listNFs(Filial filial, int ultimoNsu)
        {
            int maxNsu;
            var documentos = new List<ManifestoDocumentoNsu>();
            do {
                // Progress goes to the splash screen when one is shown, otherwise to the sync log.
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.SetState($"{"Importando documentos. NSU inicial:"} {ultimoNsu}");
                else
                    insertLog($"{"Importando documentos. NSU inicial:"} {ultimoNsu}", filial);

                string resp = NFeBLL.getXmlDownloadNfe(filial, ultimoNsu);
                // The parse step moves ultimoNsu forward and reports maxNsu through out
                // parameters. Example: a start of 100 that returns last 150 and max 300 loops
                // again from 150, and stops once a batch returns last 300 and max 300.
                documentos.AddRange(NFeBLL.nfeDownloadDocumentosXML(filial, resp, out ultimoNsu, out maxNsu));
            } while (ultimoNsu != maxNsu);
            // The branch's NSU is stored before genManifesto runs, so it is already saved even if
            // building the records fails.
            filial.NfeUltimoNsu = ultimoNsu;
            FilialBLL.upLastNsu(filial);

            // Summaries and cancellations are handled first, then the events are generated from
            // the same documents.
            if (documentos.Any())
            {
                genManifesto(filial, documentos);
                ManifestoDestinatarioEventoBLL.genManifestoEvento(filial, documentos);
            }

            if (DXSplashScreen.IsActive)
                DXSplashScreen.SetState("Finalizando processo de importação...");
            else                
                insertLog("Finalizando processo de importação dos manifestos...", filial);

        }

        private static void genManifesto(Entity.Filial filial, List<ManifestoDocumentoNsu> documentos)
        {
            // One XmlDocument is reused. Each LoadXml replaces its whole content.
            var xmlNFe = new XmlDocument { PreserveWhitespace = false };
            if (DXSplashScreen.IsActive)
                DXSplashScreen.SetState("Processando notas...");
            // Ascending NSU order applies a note's summary before a later cancellation of it from
            // the same import.
            foreach (var d in documentos.OrderBy(i => i.Nsu))
            {
                xmlNFe.LoadXml(d.Documento);
                // A note summary updates the existing record for this key and branch, or fills a
                // fresh one that save then gives a new Ide. The situation fields of an existing
                // record are not touched here.
                if (xmlNFe.FirstChild.Name.Equals("resNFe"))
                {
                    var man = getByChaveAcesso(xmlNFe.GetElementsByTagName("chNFe").toString(), filial.Codigo);
                    man.Filial__Codigo = filial.Codigo;
                    man.TipoAmbiente = filial.getNFe_Ambiente(Movimento_NFe.MODELO.NFe);
                    man.Nsu = d.Nsu;
                    man.ChaveAcesso = xmlNFe.GetElementsByTagName("chNFe").toString();
                    // Uses the sender's CNPJ when present, otherwise the CPF.
                    man.Cnpj = xmlNFe.GetElementsByTagName("CNPJ").toString().isNotEmpty() ? xmlNFe.GetElementsByTagName("CNPJ").toString() : xmlNFe.GetElementsByTagName("CPF").toString();
                    man.Nome = xmlNFe.GetElementsByTagName("xNome").toString(); ;
                    man.Inscricao = xmlNFe.GetElementsByTagName("IE").toString(); ;
                    man.DataEmissao = xmlNFe.GetElementsByTagName("dhEmi").toDateTime();
                    man.TipoOperacao = xmlNFe.GetElementsByTagName("tpNF").toInt();
                    man.ValorNf = xmlNFe.GetElementsByTagName("vNF").toDecimal();
                    man.DigestValue = xmlNFe.GetElementsByTagName("digVal").toString();
                    man.DataAutorizacao = xmlNFe.GetElementsByTagName("dhRecbto").toDateTime();
                    man.Situacao = xmlNFe.GetElementsByTagName("cSitNFe").toInt();
                    man.XmlAutorizacao = d.Documento;
                    man.DataAlteracao = DateTime.Now;
                    save(man);
                }
                else if (xmlNFe.FirstChild.Name.Equals("procEventoNFe") &&
                         xmlNFe.GetElementsByTagName("tpEvento").toString().Equals(Movimento_NFe_Evento.TIPO_EVENTO.Cancelamento.toStringDescription()))
                {
                    var man = getByChaveAcesso(xmlNFe.GetElementsByTagName("chNFe").toString(), filial.Codigo);
                    if (man.Ide.isNotEmpty())
                    {
                        man.Filial__Codigo = filial.Codigo;
                        man.DataCancelamento = xmlNFe.GetElementsByTagName("dhEvento").toDateTime();
                        man.XmlCancelamento = d.Documento;
                        man.Situacao = ManifestoDestinatario.SITUACAO_NFE.Cancelado.toInt();
                        man.DataAlteracao = DateTime.Now;
                        save(man);
                    }
                }
            }
        }
        #endregion

        #region sendManifestoDestinatario - validManifesto
        /// <summary>
        /// Sends one recipient event for a key and validates the two-level reply. A successful
        /// event is recorded and the manifest situation is updated. forDownload relaxes which
        /// replies count as acceptable.
        /// </summary>
        public static void sendManifestoDestinatario(Entity.Filial filial, string chave, Movimento_NFe_Evento.TIPO_EVENTO tipoServico, string nomeServico, string uf = "91", Movimento mov = null, bool forDownload = false)
        {
            try
            {
                // Rejects a bad key before any XML is built or signed.
                validManifesto(chave);
                string xml_evento = NFe.XML.NfEventoBLL.getXMLEvento(filial, Movimento_NFe.MODELO.NFe, uf, tipoServico.toStringDescription(), nomeServico, chave);
                string xmldoc = NFe.XML.NfEventoBLL.AssinarXML(filial, xml_evento, new Movimento());
                var certificado = filial.getCertificado();

                var Id_serv = NFe_WebService.Servico_ID.RecepcaoEventoNFe;
                // The default uf "91" sends to the national service registered under "AN". Any
                // other value uses the branch's own state.
                string urlWS = NFe_WebServicesBLL.get(uf.Equals("91") ? "AN" : filial.UF, filial.NFe_Ambiente, Id_serv).URL;

                string xmlEnvio = string.Empty;
                string xml_ok = string.Empty;
                // The TLS 1.2 client is used only for branch endpoints with the flag set, never
                // for the national one.
                if (filial.NFeTSL12 && uf.Equals("91") == false)
                {
                    xml_ok = NFe.SOAP.SoapEventoBLL.soapXmlEvento(Movimento_NFe.MODELO.NFe, xmldoc);

                    // ServicePointManager settings are process-wide, so they also affect later
                    // requests from the rest of the program.
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.DefaultConnectionLimit = filial.TimeoutEnvioNota;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                    var EnviarNota = new NFe.Evento.RecepcaoEvento4(urlWS, certificado, filial.TimeoutEnvioNota);
                    var soap = new XmlDocument();
                    soap.LoadXml(xml_ok);
                    XmlNode RespostaXML = EnviarNota.Execute(soap);
                    // An empty reply from the client becomes an ExceptionFP.
                    if (RespostaXML == null)
                        throw new ExceptionFP("Erro de comunicação, o E-Trade não conseguiu retorno da Sefaz.");
                    else
                        xmlEnvio = RespostaXML.OuterXml;
                }
                else
                {
                    xml_ok = NFe.SOAP.SoapEventoBLL.soapXmlEventoWS(Movimento_NFe.MODELO.NFe, xmldoc);
                    xmlEnvio = NFe.XML.NfBLL.RequestWebService(filial, urlWS, xml_ok, certificado);
                }

                XmlDocument xmlRetorno = new XmlDocument() { PreserveWhitespace = false };
                xmlRetorno.LoadXml(xmlEnvio);
                // Without any cStat the reply cannot be judged.
                if (xmlRetorno.GetElementsByTagName("cStat").Count.isZero())
                    throw new ExceptionFP("Erro ao recuperar dados, não foi encontrado Tag de Status no XML de retorno!");
                // The first cStat/xMotivo pair is the batch result.
                int STATUS = int.Parse(xmlRetorno.GetElementsByTagName("cStat").Item(0).InnerText);
                string MOTIVO = xmlRetorno.GetElementsByTagName("xMotivo").Item(0).InnerText;

                // The batch must report 128, and a second cStat must exist. Otherwise the first
                // pair is thrown as the error.
                if (xmlRetorno.GetElementsByTagName("cStat").Count <= 1 || STATUS != 128)
                    throw new ExceptionFP(string.Format("{0} - {1}", STATUS, MOTIVO));

                // The second pair is the result for the event itself.
                STATUS = int.Parse(xmlRetorno.GetElementsByTagName("cStat").Item(1).InnerText);
                MOTIVO = xmlRetorno.GetElementsByTagName("xMotivo").Item(1).InnerText;

                // Status 573 updates the situation even though no event record is created below.
                if (STATUS == 573)
                    updateStatusManifesto(chave, filial.Codigo, tipoServico);

                var STATUS_OK = new List<int>() { 573, 650, 655 };
                // Accepts 135 always. With forDownload it also accepts 573, 650 and 655. Example:
                // forDownload true and 650 passes with nothing saved, while forDownload false and
                // 573 updates the situation above and then throws.
                if (STATUS != 135 && (!forDownload || !STATUS_OK.Contains(STATUS)))
                    throw new ExceptionFP(string.Format("{0} - {1}", STATUS, MOTIVO));

                if (STATUS == 135) //O envio e o retorno do evento foram bem sucedidos
                {
                    // The record is built from the first occurrence of each tag in the reply.
                    // Movimento__Ide is an empty Guid when no movement was passed.
                    Movimento_NFe_Evento nfe_e = new Movimento_NFe_Evento();
                    nfe_e.Ide = Guid.NewGuid();
                    nfe_e.Data = DateTime.Now;
                    nfe_e.Movimento__Ide = mov == null ? Guid.Empty : mov.Ide;
                    nfe_e.Chave_Acesso = xmlRetorno.GetElementsByTagName("chNFe").Item(0).InnerText;
                    nfe_e.Lote = xmlRetorno.GetElementsByTagName("idLote").Item(0).InnerText;
                    nfe_e.Ambiente = int.Parse(xmlRetorno.GetElementsByTagName("tpAmb").Item(0).InnerText);
                    nfe_e.Tipo_Evento = xmlRetorno.GetElementsByTagName("tpEvento").Item(0).InnerText;
                    nfe_e.Nome_Evento = xmlRetorno.GetElementsByTagName("xEvento").Item(0).InnerText;
                    nfe_e.Num_Seq_Evento = int.Parse(xmlRetorno.GetElementsByTagName("nSeqEvento").Item(0).InnerText);
                    nfe_e.Data_Evento = xmlRetorno.GetElementsByTagName("dhRegEvento").Item(0).InnerText;
                    nfe_e.Protocolo = xmlRetorno.GetElementsByTagName("nProt").Item(0).InnerText;
                    nfe_e.XML_Envio = xml_ok;
                    nfe_e.XML_Resposta = xmlEnvio;
                    Movimento_NFe_EventoBLL.save(nfe_e);
                    // Saving the event and updating the situation are separate writes, with no
                    // transaction covering both.
                    updateStatusManifesto(chave, filial.Codigo, tipoServico);
                }

                Entity.Common.setSplashScreenState("Aguardando validação da Ciência de Comunicação com o AN...");
                // The 4-second pause only happens in download mode, which runSyncMDe uses once per
                // acknowledged note.
                if (forDownload)
                    Thread.Sleep(4000);//4 Segundos
            }
            catch (Exception ex)
            {
                // Only this exact runtime message is turned into the certificate error. Every
                // other exception is rethrown unchanged.
                if (ex.Message.Equals("The request was aborted: Could not create SSL/TLS secure channel."))
                    throw new ExceptionFP("Não foi encontrado um certificado válido!");
                else
                    throw;
            }
        }

        /// <summary>
        /// Same 44-character rule as isValid, applied to the raw key.
        /// </summary>
        private static void validManifesto(string chave)
        {
            if (chave.Length != 44)
                throw new ExceptionFP("Chave de acesso da nota inválida.");
        }
        #endregion

        #region genXML - createDirectoryExportXML - exportXML
        /// <summary>
        /// Exports the branch's stored XMLs authorized in the period into the NFeRecebida subfolder
        /// of strDestino.
        /// </summary>
        public static void genXML(Entity.Filial selFilial, DateRange periodo, string strDestino)
        {
            var list = listXmlPeriodo(selFilial.Codigo, periodo);
            exportXML(list, createDirectoryExportXML(strDestino));
        }

        /// <summary>
        /// Example: "C:\Export" becomes "C:\Export\NFeRecebida\". The result always ends in a
        /// backslash, so file names can be appended directly.
        /// </summary>
        public static string createDirectoryExportXML(string path)
        {
            if (!path.EndsWith("\\"))
                path += "\\";

            path += "NFeRecebida\\";

            // CreateDirectory also creates any missing parent folders.
            if (!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);

            return path;
        }

        /// <summary>
        /// Writes each record's XmlDocument to &lt;access key&gt;.xml in cam. Existing files are
        /// overwritten because of FileMode.Create.
        /// </summary>
        public static void exportXML(List<ManifestoDestinatario> listManisfestos, string cam)
        {
            foreach (var item in listManisfestos)
            {
                // Encoding.UTF8.GetBytes emits no byte-order mark, so files hold exactly the UTF-8
                // bytes of the stored text. A null XmlDocumento would throw here, and
                // listXmlPeriodo only returns rows with XML.
                System.IO.MemoryStream stream = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(item.XmlDocumento));
                using (var fl = new System.IO.FileStream(cam + item.ChaveAcesso + ".xml", System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    byte[] ba = new byte[stream.Length];
                    stream.Read(ba, 0, (int)stream.Length);
                    fl.Write(ba, 0, ba.Length);
                    stream.Close();
                }
            }
        }
        #endregion

        #region saveXmlDocumento
        /// <summary>
        /// Updates only the XML and DataAlteracao of the row with this Ide, leaving every other
        /// column as stored. DataAlteracao is the column that listByBridge and
        /// countManifestoDestinatario filter on.
        /// </summary>
        public static void saveXmlDocumento(ManifestoDestinatario manifesto)
        {
            var db = new ManifestoDestinatarioDAL();
            db.field = $"{SqlFilter.equalOnlyField(() => db.tbl.XmlDocumento)},\r\n                          {SqlFilter.equalOnlyField(() => db.tbl.DataAlteracao)}";
            db.where = $"{SqlFilter.equalOnlyField(() => db.tbl.Ide)}" ?? "";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, manifesto.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.XmlDocumento), SqlDbType.VarChar, manifesto.XmlDocumento),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao), SqlDbType.DateTime, DateTime.Now)
            };
            db.updateField();
        }
        #endregion

        #region runSyncMDe - insertLog - isValid - Variables    

        /// <summary>
        /// These static fields are shared by every caller. logHistory and errorHistory are only
        /// ever appended to in this class, while step is reset by runSyncMDe.
        /// </summary>
        public static string logHistory = string.Empty;
        public static string errorHistory = string.Empty;
        public static int step = 0;
        /// <summary>
        /// insertLog reports through this worker, and runSyncMDe replaces it with the caller's
        /// worker at the start of each run.
        /// </summary>
        public static BackgroundWorker worker = new BackgroundWorker();

        public static void runSyncMDe(BackgroundWorker workerMDe, Entity.Configs.Bridge_Config configBridge)
        {
            // All three passes run against the local connection.
            Connection.Instance.changeToLocal();

            step = 0;
            worker = workerMDe;
            // Throws before any work when MDe sync is disabled or its configuration is rejected.
            isValidRunMdDe();

            //carregar todas as filiais que tem certificado
            var filiais = FilialBLL.listAll().Where(i => i.NFe_Cert_Serie.isNotEmpty()).ToList();

            // Import pass. A failure is logged and the next branch still runs.
            foreach (var filial in filiais)
            {
                try
                {
                    insertLog("Retornando últimos manifestos...", filial);
                    var ultimoNsu = FilialBLL.lastNSU(filial.Codigo);
                    listNFs(filial, ultimoNsu);
                }
                catch (Exception ex)
                {
                    insertLog(ex.getCompleteExceptionMessage(), filial, true);
                }
            }

            // Acknowledgement pass. Each note still SemManifestacao gets a Ciencia to the national
            // service in download mode. One note's failure is logged and does not stop the others.
            foreach (var filial in filiais)
            {
                insertLog("Enviando ciência das operações dos manifestos", filial);
                //Enviar ciência das operações
                var lstMDeByFilial = list(true, filial.Codigo);

                foreach (var item in lstMDeByFilial)
                {
                    try
                    {
                        sendManifestoDestinatario(filial, item.ChaveAcesso, Movimento_NFe_Evento.TIPO_EVENTO.Ciencia, Movimento_NFe_Evento.NOME_EVENTO.Ciencia.toStringDescription(), "91", null, true);
                    }
                    catch (Exception ex)
                    {
                        insertLog(ex.getCompleteExceptionMessage(), filial, true);
                    }
                }
            }

            // Download pass over authorized notes that already have a manifestation but no XML,
            // which the acknowledgement pass may have just produced. Each XML is stored through
            // saveXmlDocumento.
            foreach (var filial in filiais)
            {
                try
                {
                    insertLog("Efetuando o download dos arquivos XML", filial);
                    //Efetuar o download dos arquivos XML
                    var lstMDeByFilial = listAutorizadosSemXml(true, filial.Codigo);
                    foreach (var item in lstMDeByFilial)
                    {
                        try
                        {
                            string resp = NFeBLL.getXmlDownloadNfe(filial, item.ChaveAcesso);
                            item.XmlDocumento = NFeBLL.nfeDownloadXML(filial, item.ChaveAcesso, resp, false);
                            saveXmlDocumento(item);
                        }
                        catch (Exception ex)
                        {
                            insertLog(ex.getCompleteExceptionMessage(), filial, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    insertLog(ex.getCompleteExceptionMessage(), filial, true);
                }
            }

            // Only reached when no exception escapes the passes above.
            Configs.Bridge_ConfigBLL.saveLastSyncMDe();
        }

        /// <summary>
        /// Appends to the static log and signals the worker. Errors go to both histories without a
        /// step number. Other messages take the next step first, so the first line after a reset
        /// reads "1 - Filial: &lt;code&gt; - ...".
        /// </summary>
        public static void insertLog(string log, Filial filial, bool error = false)
        {
            if (error)
            {
                logHistory += $"Erro: {log}{Environment.NewLine}";
                errorHistory += $"Erro: {log}{Environment.NewLine}";
            }
            else
                logHistory += $"{++step} - Filial: {filial.Codigo} - {log}{Environment.NewLine}";

            // The reported value is fixed at 10 on every call.
            worker.ReportProgress(10);
        }

        public static void isValidRunMdDe()
        {
            // Requires MDe to be enabled on the logged-in bridge configuration. Further checks are
            // delegated to Bridge_ConfigBLL.validMDe.
            if (!Login.get.Bridge.isMDe)
                throw new ExceptionFP("A sincronia do manifesto do destinatário está desativada.");

            Configs.Bridge_ConfigBLL.validMDe(Login.get.Bridge);
        }
        #endregion
    }
}
