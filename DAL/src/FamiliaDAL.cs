using DAL.DataRecords;
using DALCore.Databases;
using Entity;

namespace DAL
{
    /// <summary>
    /// Adds nothing to DbRepository.
    /// </summary>
    public class FamiliaDAL : DbRepository<Familia, FamiliaDR>
    {
    }
}
