/*
 * Typed email server record mapper that adds nothing to its base.
 */
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class Servidor_EmailDR : Servidor_EmailCoreDR
    {
        public Servidor_EmailDR() : base()
        {
        }
    }
}
