using DAL.DataRecords;
using DALCore.Databases;
using Entity;

namespace DAL
{
    /// <summary>
    /// Adds nothing to DbRepository.
    /// </summary>
    public class Familia_FotoDAL : DbRepository<Familia_Foto, Familia_FotoDR>
    {
    }
}
