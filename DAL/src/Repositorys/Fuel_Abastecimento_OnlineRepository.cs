/*
 * Repository for Fuel_Abastecimento_Online entities, adding no members to the generic base class.
 */
using System.Linq.Expressions;
using System.Data.Entity.Validation;
using DAL.Interfaces;
using Entity;
using Util;


namespace DAL.Repositorys
{
    public class Fuel_Abastecimento_OnlineRepository : Repository<Fuel_Abastecimento_Online>, IFuel_Abastecimento_Online
    {
        
    }
}
