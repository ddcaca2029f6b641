/*
 * Adds two read queries to the Mesa repository, and the caller enumerates both later.
 * listByJoinSetor pairs each table with a copy of its Setor and filters in memory.
 * oldListByJoinMovMesa runs on the database and adds the latest Movimento_Mesa dates for the
 * tables of one Setor. Each method first gives Context a new dbEntities.
 */
using System.Data.Entity;
using System;
using System.Linq;
using Entity;

namespace DAL.Repositorys
{
    public partial class MesaRepository : Repository<Entity.Mesa>, Interfaces.IMesa
    {
        public IQueryable<Entity.Mesa> listByJoinSetor(System.Linq.Expressions.Expression<Func<Entity.Mesa, bool>> expression)
        {
            Context = new DAL.dbEntities();

            // AsEnumerable loads every Mesa and Setor row, so the left join, the caller's
            // expression and the sort by Numero all run in memory. A Mesa with no matching Setor
            // gets an empty Setor instead of null.
            var query = (from m in Context.Mesa.AsEnumerable()
                         join st in Context.Setor.AsEnumerable() on m.SetorIde equals st.Ide into g
                         from subSet in g.DefaultIfEmpty()
                         select new Entity.Mesa {
                             Ide = m.Ide,
                             Limite = m.Limite,
                             Lugares = m.Lugares,
                             Numero = m.Numero,
                             SetorIde = m.SetorIde,
                             Setor = subSet != null ? new Entity.Setor() { Codigo = subSet.Codigo, Ide = subSet.Ide, Nome = subSet.Nome } : new Entity.Setor()
                         }
            ).AsQueryable().Where(expression).OrderBy(i => i.Numero);

            return query;
        }

        public IQueryable<Entity.MesaWrapper> oldListByJoinMovMesa(Guid setorIde)
        {
            Context = new DAL.dbEntities();
            // Takes the newest movement whose Movimento_Pai__Ide equals Guid.Empty, or else the
            // newest movement of any kind. If there is none, both dates become 1 Jan 1900.
            var result = (from m in Context.Mesa
                          let mmm = Context.Movimento_Mesa.Where(mm => mm.Mesa__Ide.Equals(m.Ide) && mm.Movimento_Pai__Ide.Equals(Guid.Empty)).OrderByDescending(mm => mm.Data_Abertura).FirstOrDefault()
                                    ?? Context.Movimento_Mesa.Where(mm => mm.Mesa__Ide.Equals(m.Ide)).OrderByDescending(mm => mm.Data_Abertura).FirstOrDefault()
                          where m.SetorIde.Equals(setorIde)
                          select
                            new Entity.MesaWrapper
                            {
                                Mesa = m,
                                Data_Abertura_Original = (mmm == null ? new DateTime(1900, 1, 1) : mmm.Data_Abertura),
                                Data_Fechamento = (mmm == null ? new DateTime(1900, 1, 1) : mmm.Data_Fechamento)
                            }).AsQueryable()
                .OrderBy(i => i.Mesa.Numero);

            return result;
        }
    }
}
