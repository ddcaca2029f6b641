/*
 * Looks up Usuarios_Ativos_Log rows by filter or by MAC and branch. It also builds wrappers that
 * pair each row with a count of rows sharing its MAC and Tipo, over a window from midnight thirty
 * days ago to now. Each method replaces Context with a new dbEntities. The single-row lookups run
 * their query at once, while listAll_PDVeBRIDGE returns a deferred query. The window bounds are
 * computed before the query, so they enter it as fixed values.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys
{
    public class Usuarios_Ativos_LogRepository : Repository<Usuarios_Ativos_Log>, IUsuarios_Ativos_Log
    {

        public Usuarios_Ativos_Log get(Expression<Func<Usuarios_Ativos_Log, bool>> expression)
        {
            Context = new dbEntities();

            Usuarios_Ativos_Log model;
            IQueryable<Usuarios_Ativos_Log> query = Context.Usuarios_Ativos_Log.Select(ua => ua).AsQueryable();

            query = query.Where(expression);

            // Returns null when nothing matches, and with no ordering, which of several matches
            // comes first is up to the database.
            model = query.FirstOrDefault();

            return model;

        }

        public Usuarios_Ativos_Log getByMac(string mac, int filial)
        {

            Context = new dbEntities();

            Usuarios_Ativos_Log model;
            IQueryable<Usuarios_Ativos_Log> query = Context.Usuarios_Ativos_Log.Select(ua => ua).AsQueryable();

            // Sorting by Status then Data_Login picks the earliest-logged row of the lowest Status
            // in the database's ordering.
            query = query
                    .Where(i => i.MAC.Equals(mac) && i.Filial__Codigo.Equals(filial))
                    .OrderBy(i=>i.Status)
                    .ThenBy(i=>i.Data_Login);

            model = query.FirstOrDefault();

            // Callers get an empty object rather than null when no row matches.
            return (model == null ? new Usuarios_Ativos_Log() : model);
        }

        public Usuarios_Ativos_Log get(Expression<Func<Usuarios_Ativos_LogWrapper, bool>> expression)
        {
            Context = new dbEntities();

            Usuarios_Ativos_LogWrapper model;
            DateTime periodoDataINI = DateTime.Now.Date.AddDays(-30), periodoDataFIN = DateTime.Now;


            // For each row, counts rows sharing its MAC and Tipo whose Inativado lies in the
            // window, including the row itself if it qualifies. AtivacaoRestante here holds that
            // raw count, which the caller's expression can test.
            IQueryable<Usuarios_Ativos_LogWrapper> query = (from ua in Context.Usuarios_Ativos_Log
                                                            select new { ua = ua, qtdAtivados = (from qtd in Context.Usuarios_Ativos_Log
                                                                                                  where
                                                                                                      qtd.MAC == ua.MAC
                                                                                                   && (qtd.Inativado >= periodoDataINI) && (qtd.Inativado <= periodoDataFIN)
                                                                                                   && qtd.Tipo == ua.Tipo
                                                                                                  select qtd).Count()
                                                            }).Select(h => new Usuarios_Ativos_LogWrapper { UALog = h.ua, AtivacaoRestante = h.qtdAtivados }).AsQueryable()
                       .Where(expression);

            model = query.FirstOrDefault();

            // Only the log row is returned, or a new empty one when no wrapper matches.
            return (model?.UALog ?? new Usuarios_Ativos_Log());
        }

        public IQueryable<Usuarios_Ativos_LogWrapper> listAll_PDVeBRIDGE(Expression<Func<Usuarios_Ativos_LogWrapper, bool>> expression)
        {
            Context = new dbEntities();

            DateTime periodoDataINI = DateTime.Now.Date.AddDays(-30), periodoDataFIN = DateTime.Now;


            // Counts rows of the same MAC and Tipo logged in within the window whose Status is not
            // P, then subtracts that count from 3, so two such rows give AtivacaoRestante 1 and
            // four give -1.
            IQueryable<Usuarios_Ativos_LogWrapper> query = (from ua in Context.Usuarios_Ativos_Log
                                                            select new { ua = ua, qtdAtivados = (from qtd in Context.Usuarios_Ativos_Log
                                                                                                  where
                                                                                                      qtd.MAC == ua.MAC
                                                                                                   && (qtd.Data_Login >= periodoDataINI) && (qtd.Data_Login <= periodoDataFIN)
                                                                                                   && !qtd.Status.Equals("P")
                                                                                                   && qtd.Tipo == ua.Tipo
                                                                                                  select qtd).Count()
                                                            }).Select(h => new Usuarios_Ativos_LogWrapper { UALog = h.ua, AtivacaoRestante = 3-h.qtdAtivados }).AsQueryable()
                                                            .Where(expression)
                                                            ;


            return query;
        }
    }
}
