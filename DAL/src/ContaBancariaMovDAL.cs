/*
 * ContaBancariaMov repository: a DbRepository paired with ContaBancariaMovDR, inheriting all
 * behaviour and adding no members.
 */
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using Util;

namespace DAL
{
    public class ContaBancariaMovDAL : DbRepository<Entity.ContaBancariaMov, ContaBancariaMovDR>
    {
    }
}
