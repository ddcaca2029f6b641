/*
 * Repository for Tamanho records; every query is inherited from DbRepository.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class TamanhoDAL: DbRepository<Tamanho, TamanhoDR>
    {
    }
}
