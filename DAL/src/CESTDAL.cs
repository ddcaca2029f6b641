using DAL.DataRecords;
using DALCore.Databases;
using Util;

namespace DAL
{
    /// <summary>
    /// Classe de acesso ao banco de dados.
    /// </summary>
    public class CESTDAL : DbRepository<Entity.CEST, CESTDR>
    {
    }
}
