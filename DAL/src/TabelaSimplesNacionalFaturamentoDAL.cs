/*
 * Declares a repository for TabelaSimplesNacionalFaturamento that adds no members to DbRepository.
 */
using DALCore.Databases;
using Entity;
using DAL.DataRecords;

namespace DAL
{
    public class TabelaSimplesNacionalFaturamentoDAL : DbRepository<TabelaSimplesNacionalFaturamento, TabelaSimplesNacionalFaturamentoDR>
    {
    }
}
