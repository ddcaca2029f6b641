using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;
using Util;

namespace DAL
{
    /// <summary>
    /// Classe de acesso ao banco de dados.
    /// </summary>
    public class MovimentoDeliveryIfoodConhecimentoDAL : DbRepository<MovimentoDeliveryIfoodConhecimento, MovimentoDeliveryIfoodConhecimentoDR>
    {
    }
}
