/*
 * Keeps the manifesto events in the database. save upserts one event by Ide after validation, and
 * get finds an event by its natural key of manifesto, event type and sequence. The two re-keying
 * methods rewrite an Ide column in place with a single field update. genManifestoEvento reads
 * downloaded XML documents in NSU order and resolves each manifesto through
 * ManifestoDestinatarioBLL.getByChaveAcesso. It then fills the event found by get before saving,
 * so processing the same document again updates the stored row instead of adding a second one. The
 * bridge region counts and pages the events changed within BridgeBLL.DateRangeToSync.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Business rules for the events (acknowledgement, cancellation, ...) received for the NF-e
    /// addressed to the branch (manifesto do destinatário).
    /// </summary>
    public class ManifestoDestinatarioEventoBLL
    {
        /// <summary>
        /// Only the two key fields are required. Values taken from the XML, such as ChaveAcesso or
        /// TipoEvento, are not checked here.
        /// </summary>
        public static void isValid(ManifestoDestinatarioEvento o)
        {
            if (o.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (o.ManifestoDestinatario__Ide.isEmpty()) throw new ExceptionFP("Manifesto do evento é obrigatório.");
        }

        /// <summary>
        /// Existence is by Ide alone, so save picks insert or update on the primary key, not on
        /// manifesto, type and sequence.
        /// </summary>
        public static bool valNotExists(Guid ide)
        {
            ManifestoDestinatarioEventoDAL db = new ManifestoDestinatarioEventoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            return db.notExists();
        }

        public static void save(ManifestoDestinatarioEvento obj)
        {
            // The timestamp is set before validation. isValid reads only the two Ide fields, so a
            // failed validation leaves just these in-memory changes on obj.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
            isValid(obj);

            ManifestoDestinatarioEventoDAL db = new ManifestoDestinatarioEventoDAL();
            if (valNotExists(obj.Ide))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// The event of the same manifesto, type and sequence, or an empty one.
        /// </summary>
        public static ManifestoDestinatarioEvento get(Guid manifestoIde, string tipoEvento, int sequencia)
        {
            ManifestoDestinatarioEventoDAL db = new ManifestoDestinatarioEventoDAL();
            // All three conditions must match. TipoEvento is a VarChar parameter, so the text read
            // from the XML has to equal the stored text exactly.
            db.where = $"({SqlFilter.equal(() => db.tbl.ManifestoDestinatario__Ide)}) AND ({SqlFilter.equal(() => db.tbl.TipoEvento)}) AND ({SqlFilter.equal(() => db.tbl.Sequencia)})";
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ManifestoDestinatario__Ide), SqlDbType.UniqueIdentifier, manifestoIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TipoEvento), SqlDbType.VarChar, tipoEvento),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Sequencia), SqlDbType.Int, sequencia)
            };
            return db.get();
        }

        /// <summary>
        /// The synchronised event keeps the Ide of the other database: the local event of the same
        /// manifesto, type and sequence is re-keyed before the save.
        /// </summary>
        public static void saveByBridge(ManifestoDestinatarioEvento obj)
        {
            ManifestoDestinatarioEvento local = get(obj.ManifestoDestinatario__Ide, obj.TipoEvento, obj.Sequencia);
            // Re-keys only when a local event exists under a different Ide. Example: local Ide A,
            // incoming Ide B. Row A gets Ide B, and save then finds B and updates it, so no second
            // event with the same manifesto, type and sequence is inserted.
            if (local.Ide.isNotEmpty() && !local.Ide.Equals(obj.Ide))
            {
                ManifestoDestinatarioEventoDAL db = new ManifestoDestinatarioEventoDAL();
                // field holds the column being set and where holds the old key, both on the Ide
                // column. The "old" suffix keeps the two parameters apart: one carries the new
                // value, the other the old one.
                db.field = SqlFilter.equalOnlyField(() => db.tbl.Ide);
                db.where = SqlFilter.parenteses(SqlFilter.equalOnlyField(() => db.tbl.Ide, "old"));
                db.param = new List<System.Data.SqlClient.SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide, "old"), SqlDbType.UniqueIdentifier, local.Ide)
                };
                db.updateField();
            }
            // After re-keying, obj.Ide exists, so save updates it; with no local match, save
            // inserts.
            save(obj);
        }

        /// <summary>
        /// Points the events of a manifesto at the manifesto's new Ide.
        /// </summary>
        public static void updateManifestoIde(Guid ideAntigo, Guid ideNovo)
        {
            ManifestoDestinatarioEventoDAL db = new ManifestoDestinatarioEventoDAL();
            // One statement moves every event of ideAntigo to ideNovo, with no other condition.
            db.field = SqlFilter.equalOnlyField(() => db.tbl.ManifestoDestinatario__Ide);
            db.where = SqlFilter.parenteses(SqlFilter.equalOnlyField(() => db.tbl.ManifestoDestinatario__Ide, "old"));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ManifestoDestinatario__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ManifestoDestinatario__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }

        /// <summary>
        /// Stores the event documents (procEventoNFe) among the downloaded ones, each under the
        /// manifesto of its access key; events of a key with no stored manifesto are skipped.
        /// </summary>
        public static void genManifestoEvento(Entity.Filial filial, List<ManifestoDocumentoNsu> documentos)
        {
            // A single XmlDocument is reused; LoadXml replaces its content on each pass.
            var xml = new XmlDocument { PreserveWhitespace = false };
            // Ascending NSU order means that for a repeated event key the document with the
            // highest NSU is saved last, and its values are the ones that remain.
            foreach (var d in documentos.OrderBy(i => i.Nsu))
            {
                xml.LoadXml(d.Documento);
                // Documents whose first node is not procEventoNFe are ignored.
                if (!xml.FirstChild.Name.Equals("procEventoNFe")) continue;

                var man = ManifestoDestinatarioBLL.getByChaveAcesso(xml.GetElementsByTagName("chNFe").toString(), filial.Codigo);
                // An empty manifesto Ide means no manifesto is stored for this key and branch. The
                // event is skipped and is not saved by this call.
                if (man.Ide.isEmpty()) continue;

                string tipoEvento = xml.GetElementsByTagName("tpEvento").toString();
                int sequencia = xml.GetElementsByTagName("nSeqEvento").toInt();
                // An event already stored under this manifesto, type and sequence is reused with
                // its Ide, so save updates it. Otherwise a new event is inserted.
                ManifestoDestinatarioEvento evento = get(man.Ide, tipoEvento, sequencia);
                evento.ManifestoDestinatario__Ide = man.Ide;
                evento.Nsu = d.Nsu;
                evento.ChaveAcesso = xml.GetElementsByTagName("chNFe").toString();
                evento.DataEvento = xml.GetElementsByTagName("dhEvento").toDateTime();
                evento.TipoEvento = tipoEvento;
                evento.Sequencia = sequencia;
                evento.NomeEvento = xml.GetElementsByTagName("xEvento").toString();
                evento.DataAutorizacao = xml.GetElementsByTagName("dhRegEvento").toDateTime();
                // The whole source document is stored, besides the fields read from it.
                evento.XmlEvento = d.Documento;
                save(evento);
            }
        }

        #region bridge
        /// <summary>
        /// Uses the same DataAlteracao window filter as listByBridge, so the count matches the rows
        /// that the pages will deliver.
        /// </summary>
        public static int countManifestoDestinatarioEvento()
        {
            ManifestoDestinatarioEventoDAL db = new ManifestoDestinatarioEventoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN"));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.count();
        }

        public static List<ManifestoDestinatarioEvento> listByBridge()
        {
            ManifestoDestinatarioEventoDAL db = new ManifestoDestinatarioEventoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN"));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            // Ordering by Id keeps the pages stable between calls. Paging uses the shared
            // BridgeBLL.SKIP and TAKE values.
            db.orderby = SqlField.onlyField(() => db.tbl.Id);
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;
            return db.listPagination();
        }
        #endregion
    }
}
