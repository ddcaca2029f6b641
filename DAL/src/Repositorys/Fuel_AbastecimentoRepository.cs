/*
 * Repository for Fuel_Abastecimento entities, adding no members to the generic base.
 */
using System.Linq.Expressions;
using System.Data.Entity.Validation;
using DAL.Interfaces;
using Entity;
using Util;


namespace DAL.Repositorys
{
    public class Fuel_AbastecimentoRepository : Repository<Fuel_Abastecimento>, IFuel_Abastecimento
    {
        
    }
}
