/*
 * Declares a repository for TabelaSimplesNacional with TabelaSimplesNacionalDR and adds no
 * members.
 */
using DALCore.Databases;
using Entity;
using DAL.DataRecords;

namespace DAL
{
    public class TabelaSimplesNacionalDAL : DbRepository<TabelaSimplesNacional, TabelaSimplesNacionalDR>
    {
    }
}
