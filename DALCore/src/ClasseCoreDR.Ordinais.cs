/*
 * Holds the reader column ordinals for Classe, including the IdMercos and IdNuvemShop columns.
 */
namespace DALCore.DataRecords
{
    using DALCore.Databases;
    using DALCore.Databases.SqlRecords;
    using Entity;
    using Util.Extensions;
    using System.Data.SqlClient;
    public partial class ClasseCoreDR
    {
        public int Codigo;
        public int Nome;
        public int DataAlteracao;
        public int Status;
        public int IdMercos;
        public int IdNuvemShop;
    }
}
