/*
 * Transferencia repository contract adding an expression-filtered list of TransferenciaWrapper
 * rows and upSequencia for one Transferencia.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Entity;

namespace DAL.Interfaces {
    public interface ITransferencia : IRepository<Transferencia> {
        IQueryable<TransferenciaWrapper> list(Expression<Func<TransferenciaWrapper,bool>> expression);
        void upSequencia(Transferencia selObj);
    }
}
