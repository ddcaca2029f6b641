/*
 * Gives IAdicional the generic Repository operations for Adicional entities, adding nothing.
 */
using System.Linq.Expressions;

using Entity;
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class AdicionalRepository : Repository<Entity.Adicional>, IAdicional { }
}
