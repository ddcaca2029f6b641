/*
 * Declares a repository for MoedaCotacao with MoedaCotacaoDR; every query and mapping comes from
 * DbRepository.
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
    public class MoedaCotacaoDAL : DbRepository<MoedaCotacao, MoedaCotacaoDR>
    {
    }
}
