/*
 * Repository for Transferencia records; every query is inherited from DbRepository.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class TransferenciaDAL : DbRepository<Transferencia, TransferenciaDR>
    {
    }
}
