/*
 * Holds the reader column ordinals for Cfop, one int per column. buildIndex sets them and fill
 * reads them.
 */
namespace DALCore.DataRecords
{
    using DALCore.Databases;
    using DALCore.Databases.SqlRecords;
    using Entity;
    using Util.Extensions;
    using System.Data.SqlClient;
    public partial class CfopCoreDR
    {
        public int Codigo;
        public int Nome;
        public int DataAlteracao;
        public int ClasseImposto__Codigo;
        public int Status;
    }
}
