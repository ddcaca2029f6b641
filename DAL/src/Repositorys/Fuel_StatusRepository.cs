/*
 * Repository for Fuel_Status that adds nothing to the generic base.
 */
using System.Linq.Expressions;
using System.Data.Entity.Validation;
using DAL.Interfaces;
using Entity;
using Util;

namespace DAL.Repositorys
{
    public class Fuel_StatusRepository : Repository<Fuel_Status>, IFuel_Status
    {

    }
}
