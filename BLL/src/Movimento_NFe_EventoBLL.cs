/*
 * Validates, saves and queries NFe event records through one shared static repository. save fills
 * in missing dates and the identifier, validates, then uses val to choose between insert and
 * update before committing. The list methods filter either by access key with status 0 or by the
 * sync date range, which the bridge pages with SKIP and TAKE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static BLL.BridgeBLL;
using DAL.Repositorys;
using Entity;
using Util.Exceptions;

namespace BLL
{
    public class Movimento_NFe_EventoBLL
    {
        private static Movimento_NFe_EventoRepository db = new Movimento_NFe_EventoRepository();

        public static void isValid(Movimento_NFe_Evento o)
        {
            if (o.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Não foi gerado o identificador para o evento da NFe.");

            if (String.IsNullOrEmpty(o.Chave_Acesso))
                throw new ExceptionFP("Chave de acesso é obrigatório.");
        }

        public static void save(Movimento_NFe_Evento o)
        {

            // During a bridge sync the received Data_Alteracao is kept, so only local saves
            // restamp it.
            if (!Login.get.IsSyncBridge)
                o.Data_Alteracao = DateTime.Now;

            // A date of 1900-01-01 counts as unset and becomes the current time.
            if (o.Data == new DateTime(1900, 1, 1))
                o.Data = DateTime.Now;

            // The Guid is generated before isValid, so new records pass its empty-identifier
            // check.
            if (o.Ide.Equals(Guid.Empty))
                o.Ide = Guid.NewGuid();

            isValid(o);

            // val is true when no stored record has this Ide, so a new record is added and an
            // existing one updated.
            if (val(o.Ide))
                db.Add(o);
            else
                db.Update(o);

            db.Commit();
        }

        public static Boolean val(Guid identificador)
        {
            return db.First(i => i.Ide.Equals(identificador)) != null ? false : true;
        }

        public static List<Movimento_NFe_Evento> listByChave(string chave)
        {
            return db.Get(i => i.Chave_Acesso.Equals(chave) && i.Status.Equals(0)).ToList();
        }

        public static int countMovimentoNFeEvento()
        {
            return db.Get(i => i.Data_Alteracao >= DateRangeToSync.StartDate && i.Data_Alteracao <= DateRangeToSync.EndDate).Count();
        }

        /// <summary> Utilizado para acesso pela Bridge </summary>
        public static List<Movimento_NFe_Evento>  listByBridge(Boolean returnNFe = false)
        {
            // Uses the same date filter as countMovimentoNFeEvento, ordered by Data_Alteracao so
            // Skip and Take page through it.
            return db.Get(i => i.Data_Alteracao >= DateRangeToSync.StartDate && i.Data_Alteracao <= DateRangeToSync.EndDate).OrderBy(i => i.Data_Alteracao)
                    .Skip(SKIP)
                    .Take(TAKE)
                    .ToList();
        }
    }
}
