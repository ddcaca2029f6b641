/*
 * Repository for FormaPagamento that adds nothing to the generic base.
 */
using System.Linq.Expressions;
using System.Data.Entity.Validation;
using DAL.Interfaces;
using Entity;
using Util;

namespace DAL.Repositorys
{
    public class Forma_PagamentoRepository : Repository<FormaPagamento>, IForma_Pagamento
    {

    }
}
