/*
 * Reads transfers joined to their branches for listing and per-branch reporting, and updates one
 * column of a transfer. Each method replaces Context with a new dbEntities, and the queries it
 * returns are deferred, running on that context only when enumerated.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using DAL.Interfaces;
using Entity;
using Entity.Reports;

namespace DAL.Repositorys
{
    public class TransferenciaRepository : Repository<Transferencia>, ITransferencia
    {
        public IQueryable<TransferenciaWrapper> list(Expression<Func<TransferenciaWrapper,bool>> expression)
        {
            Context = new dbEntities();
            IQueryable<TransferenciaWrapper> query;

            // Inner joins: a transfer whose origin or destination code matches no Filial row is
            // left out.
            query = from t in Context.Transferencia
                    join o in Context.Filial on t.Filial_Origem equals o.Codigo
                    join d in Context.Filial on t.Filial_Destino equals d.Codigo
                    select new TransferenciaWrapper { Transferencia  = t, Origem = o, Destino = d };

            query = query.Where(expression);

            return query;
        }

        /// <summary>
        /// Received, not reversed transfers dated in the period, totalled per origin branch; the
        /// filter runs against those totals.
        /// </summary>
        public IQueryable<RelTransferenciasPorFilialResumido> listTransferenciasByFilial(Expression<Func<RelTransferenciasPorFilialResumido, bool>> expression, DateTime datain, DateTime datafn)
        {
            Context = new dbEntities();

            // Origin lines of Qtde 2 and 3 give Qtde_Total 5, transfers without product lines add
            // nothing, and both date bounds are inclusive.
            var query = from t in Context.Transferencia
                        join f in Context.Filial on t.Filial_Origem equals f.Codigo
                        join p in Context.Transferencia_Produto on t.Ide equals p.Transferencia__Ide
                        where t.Recebido && !t.Desefetivado && t.Data >= datain && t.Data <= datafn
                        group p by f into g
                        select new RelTransferenciasPorFilialResumido { Filial = g.Key, Qtde_Total = g.Sum(i => i.Qtde), Valor_Total = g.Sum(i => i.Valor_Total) };

            return query.Where(expression);
        }

        public void upSequencia(Transferencia selObj)
        {
            Context = new dbEntities();
            // Flagging only Sequencia makes SaveChanges update that column alone, for the row with
            // selObj's key.
            Context.Transferencia.Attach(selObj);
            Context.Entry(selObj).Property(i=>i.Sequencia).IsModified = true;
            Context.SaveChanges();

        }
    }


}
