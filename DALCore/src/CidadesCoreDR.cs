/*
 * Declares CidadesCoreDR as the DataRecord for Cidades, naming its table, its aliased form and the
 * key filter.
 */
namespace DALCore.DataRecords
{
    using DALCore.Databases;
    using DALCore.Databases.SqlRecords;
    using Entity;
    using Util.Extensions;
    using System.Data.SqlClient;
    public partial class CidadesCoreDR : DataRecord<Cidades>
    {
        public override string PK
        {
            get
            {
                // The key is Ide, not Id or Cod_Cidade, which is why allUpdateValues leaves Ide
                // out.
                return SqlFilter.equalOnlyField<int>(() => Ide);
            }
        }

        public override string TABLE_NAME { get; } = "Cidades";

        public override string TABLE_ALIAS { get; } = "Cidades AS CidadesCoreDR";
    }
}
