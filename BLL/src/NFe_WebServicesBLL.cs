/*
 * Stores and looks up web service endpoint records by state, environment and service, optionally
 * narrowed by city code. All calls share one static repository. save fills in a missing identifier
 * and stamps the change time unless running as the sync bridge, then adds or updates and commits.
 * Lookups keep the match with the highest Versao and fall back to a new empty record, so they
 * never return null. listAllBridge returns rows changed inside the bridge's sync window, and del
 * removes by identifier and commits.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Entity;
using DAL.Repositorys;

namespace BLL {
    public class NFe_WebServicesBLL {
        #region SaveOrUpdate
        /// <summary>
        /// This repository lives for the whole class lifetime, and every method here queries and
        /// commits through it.
        /// </summary>
        private static DAL.Repositorys.NFe_WebServiceRepository db = new DAL.Repositorys.NFe_WebServiceRepository();
        public static void save(NFe_WebService o) {
            if (o.Ide.Equals(Guid.Empty))
                o.Ide = Guid.NewGuid();

            if (!Login.get.IsSyncBridge)
                o.Data_Alteracao = DateTime.Now;

            // Find on the key decides the path, so a caller-supplied Ide that is not yet stored is
            // inserted rather than updated.
            if (db.Find(o.Ide) == null)
                db.Add(o);
            else
                db.Update(o);

            db.Commit();
        }
        #endregion
        #region RecoverObject
        public static NFe_WebService get(string uf, int ambiente, NFe_WebService.Servico_ID servico) {
            List<string> strServico = nomesServico(servico);
            // The name list lets the query match any enum spelling of the service. Ordering by
            // Versao and taking one keeps only the newest version of the endpoint.
            return db.Get(e => e.UF.Equals(uf) && 
                               e.Ambiente      == ambiente && 
                               strServico.Contains(e.Servico)).OrderByDescending(i => i.Versao).Take(1).FirstOrDefault() ?? new NFe_WebService();
        }
        public static NFe_WebService get(string uf, int codCidade, int ambiente, NFe_WebService.Servico_ID servico) {
            List<string> strServico = nomesServico(servico);
            // This matches the state-level overload with an extra CodCidade match, for services
            // that are resolved per city.
            return db.Get(e => e.UF.Equals(uf) && 
                               e.CodCidade.Equals(codCidade) && 
                               e.Ambiente == ambiente && 
                               strServico.Contains(e.Servico)).OrderByDescending(i => i.Versao).Take(1).FirstOrDefault() ?? new NFe_WebService();
        }
        /// <summary>
        /// A row names its service by any spelling of it (ToString of a value with several names gives just one of them).
        /// </summary>
        private static List<string> nomesServico(NFe_WebService.Servico_ID servico) =>
            Enum.GetNames(typeof(NFe_WebService.Servico_ID)).Where(n => Enum.Parse(typeof(NFe_WebService.Servico_ID), n).Equals(servico)).ToList();
        #endregion
        #region Listar
        public static List<NFe_WebService>listAllBridge() {
            return db.Get(i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate && 
                        i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate).ToList();
        }
        #endregion
        #region Excluir
        public static void del(Guid ide) {
            db.Delete(i => i.Ide.Equals(ide));
            db.Commit();
        }
        #endregion


    }
}
