/*
 * Declares a repository for Moeda with MoedaDR and adds no members to DbRepository.
 */
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;
using Util;
using Util.Extensions;

namespace DAL
{
    public class MoedaDAL : DbRepository<Moeda, MoedaDR>
    {
    }
}
