/*
 * Declares a repository for LayoutImpressaoField with FieldDR mapping; it adds nothing to
 * DbRepository.
 */
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using Util.Extensions;

namespace DAL
{
    public class LayoutImpressaoFieldDAL : DbRepository<LayoutImpressaoField, LayoutImpressaoFieldDR>
    {
    }
}
