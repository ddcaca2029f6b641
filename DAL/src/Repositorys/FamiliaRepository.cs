/*
 * Repository for Familia, with only the inherited Repository<Familia> members.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys
{
    public class FamiliaRepository : Repository<Familia>, IFamilia
    {

    }
}
