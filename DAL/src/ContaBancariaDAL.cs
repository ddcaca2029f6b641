using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using Util;

namespace DAL
{
    /// <summary>
    /// Classe de acesso ao banco de dados.
    /// </summary>
    public class ContaBancariaDAL : DbRepository<Entity.ContaBancaria, ContaBancariaDR>
    {
    }
}
