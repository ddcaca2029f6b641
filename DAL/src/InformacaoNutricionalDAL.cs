/*
 * Repository for InformacaoNutricional, using the record class declared in this namespace.
 */
using DALCore.Databases;
using Entity;


namespace DAL
{
    public class InformacaoNutricionalDAL: DbRepository<InformacaoNutricional, InformacaoNutricionalDR>
    {
    }
}
