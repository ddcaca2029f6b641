/*
 * Typed record mapper that adds nothing to its DALCore base class.
 */
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class ObrigacaoIcmsDR : DALCore.DataRecords.ObrigacaoIcmsCoreDR
    {
        public ObrigacaoIcmsDR() : base()
        {
        }
    }
}
