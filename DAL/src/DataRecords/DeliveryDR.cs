/*
 * Builds the SQL fragments that load deliveries together with their Entregador and that
 * Entregador's Veiculo.
 */
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;
using DALCore.DataRecords;

namespace DAL.DataRecords
{
    public class DeliveryDR : DeliveryCoreDR
    {
        /// <summary>
        /// Columns come in the order delivery, Entregador, then Veiculo.
        /// </summary>
        public string selectJoinEntregador() => allFields() + ", " + EntregadorDR.allFields() + ", " + EntregadorDR.VeiculoDR.allFields();

        /// <summary>
        /// Joins Entregador__Ide to the Entregador's Ide, then the Entregador's Veiculo__Ide to the
        /// Veiculo's Ide. Both joins are LEFT, so a delivery without an Entregador still appears,
        /// with nulls in the joined columns.
        /// </summary>
        public string joinEntregador() => SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, EntregadorDR.TABLE_ALIAS, () => Entregador__Ide, () => EntregadorDR.Ide, TABLE_ALIAS) + @"
                                             " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, EntregadorDR.VeiculoDR.TABLE_ALIAS, () => EntregadorDR.Veiculo__Ide, () => EntregadorDR.VeiculoDR.Ide);
    }
}
