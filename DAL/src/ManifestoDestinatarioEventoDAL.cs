using DAL.DataRecords;
using DALCore.Databases;
using System.Data.SqlClient;
using Entity;
using Util;

namespace DAL
{
    /// <summary>
    /// Classe de acesso ao banco de dados.
    /// </summary>
    public class ManifestoDestinatarioEventoDAL : DbRepository<ManifestoDestinatarioEvento, ManifestoDestinatarioEventoDR>
    {
    }
}
