/*
 * Declares ClasseCoreDR as the DataRecord for Classe on the Classes table, with the primary key
 * filtered on Codigo.
 */
namespace DALCore.DataRecords
{
    using DALCore.Databases;
    using DALCore.Databases.SqlRecords;
    using Entity;
    using Util.Extensions;
    using System.Data.SqlClient;
    public partial class ClasseCoreDR : DataRecord<Classe>
    {
        /// <summary>
        /// Has no initializer, so it stays null until something assigns it.
        /// </summary>
        public Classificacao_MercadologicaCoreDR Classificacao_MercadologicaCoreDR;

        public override string PK
        {
            get
            {
                return SqlFilter.equalOnlyField<int>(() => Codigo);
            }
        }

        public override string TABLE_NAME { get; } = "Classes";

        public override string TABLE_ALIAS { get; } = "Classes AS ClasseCoreDR";

        /// <summary>
        /// Unlike the field above, this photo record is created together with the Classe record.
        /// </summary>
        public Classe_FotoCoreDR FotoDR = new Classe_FotoCoreDR();
    }
}
