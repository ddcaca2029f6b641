/*
 * Declares CfopCoreDR as the DataRecord for Cfop. It names the table, its aliased form and the
 * primary-key filter on Codigo.
 */
namespace DALCore.DataRecords
{
    using DALCore.Databases;
    using DALCore.Databases.SqlRecords;
    using Entity;
    using Util.Extensions;
    using System.Data.SqlClient;
    public partial class CfopCoreDR : DataRecord<Cfop>
    {
        /// <summary>
        /// Created together with this record, so fillJoin and buildIndexJoin can use it right away.
        /// </summary>
        public ClasseImpostoCoreDR ClasseImpostoDR = new ClasseImpostoCoreDR();

        public override string PK
        {
            get
            {
                return SqlFilter.equalOnlyField<int>(() => Codigo);
            }
        }

        public override string TABLE_NAME { get; } = "Cfop";

        public override string TABLE_ALIAS { get; } = "Cfop AS CfopCoreDR";
    }
}
