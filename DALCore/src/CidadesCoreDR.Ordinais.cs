/*
 * Holds the reader column ordinals for Cidades, set by buildIndex and read by fill. Id appears
 * only on the read side.
 */
namespace DALCore.DataRecords
{
    using DALCore.Databases;
    using DALCore.Databases.SqlRecords;
    using Entity;
    using Util.Extensions;
    using System.Data.SqlClient;
    public partial class CidadesCoreDR
    {
        public int Cidade;
        public int UF;
        public int Id;
        public int Cod_UF;
        public int Cod_Cidade;
        public int Data_Alteracao;
        public int Ide;
        public int Status;
    }
}
