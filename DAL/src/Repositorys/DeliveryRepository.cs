using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Interfaces;
using Entity.Reports;

namespace DAL.Repositorys
{
    /// <summary>
    /// Dependente de Interface IDelivery
    /// </summary>
    public class DeliveryRepository : Repository<Entity.Delivery>, IDelivery
    {
        /// <summary>
        /// Public field of the context type; nothing in this class assigns it.
        /// </summary>
        public dbEntities Context;

        /// <summary>
        /// Movements with a delivery dated in the period, with their customer and courier when
        /// those exist (the same joins as the detailed delivery report).
        /// </summary>
        public List<Rel_Entregas_Detalhado> getEntregasDetalhadas(DateTime dtInicio, DateTime dtFinal)
        {
            Context = new dbEntities();
            var query = from m in Context.Movimento
                        join d in Context.Delivery on m.Delivery__Ide equals d.Ide
                        join c in Context.Cli_For on m.Cli_For__Codigo equals c.Codigo into clientes
                        from c in clientes.DefaultIfEmpty()
                        join e in Context.Funcionario on d.Entregador__Codigo equals e.Codigo into entregadores
                        from e in entregadores.DefaultIfEmpty()
                        where m.Data >= dtInicio && m.Data <= dtFinal
                        select new { m, d, c, e };

            return query.ToList().Select(i => new Rel_Entregas_Detalhado { Movimento = i.m, Delivery = i.d, Cliente = i.c, Entregador = i.e }).ToList();
        }
    }
}
