/*
 * Extends the romaneio record with a query that joins the vehicle and the user who changed the
 * status, and with four totals computed over the romaneio's movements.
 * joinVeiculoCalculateFieldMovimento applies a correlated subquery that sums gross weight, net
 * weight and final total and counts the movements. selectrJoinVeiculoCalculateFieldMovimento lists
 * those totals. buildIndexJoinCalculateFieldMovimento then resolves their ordinals, and
 * fillJoinCalculateFieldMovimento reads them into the Romaneio entity.
 */
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using Entity;
using DALCore.DataRecords;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class RomaneioDR : RomaneioCoreDR
    {
        /// <summary>
        /// These four fields name the computed columns when the SQL is built and hold their reader
        /// ordinals once the build method runs.
        /// </summary>
        public int TotalMovimento__PesoBruto;
        public int TotalMovimento__PesoLiquido;
        public int TotalMovimento__TotalFinal;
        public int TotalMovimento__QtdeMovimento;

        /// <summary>
        /// Indexes the inherited join columns first, then finds the four totals under the "MT"
        /// alias used by the select list.
        /// </summary>
        public void buildIndexJoinCalculateFieldMovimento(SqlDataReader dr, string alias = null)
        {
            this.buildIndexJoin(dr);
            TotalMovimento__PesoBruto = SqlFunction.getIndex<int>(() => TotalMovimento__PesoBruto, dr, "MT");
            TotalMovimento__PesoLiquido = SqlFunction.getIndex<int>(() => TotalMovimento__PesoLiquido, dr, "MT");
            TotalMovimento__TotalFinal = SqlFunction.getIndex<int>(() => TotalMovimento__TotalFinal, dr, "MT");
            TotalMovimento__QtdeMovimento = SqlFunction.getIndex<int>(() => TotalMovimento__QtdeMovimento, dr, "MT");
        }

        /// <summary>
        /// Needs buildIndexJoinCalculateFieldMovimento to have run on this instance; the ordinals
        /// are ints, but the two weights and the total are read as decimals.
        /// </summary>
        public Romaneio fillJoinCalculateFieldMovimento(SqlDataReader dr)
        {
            var item = this.fillJoin(dr);
            item.TotalMovimento__PesoBruto = dr.toDecimal(TotalMovimento__PesoBruto);
            item.TotalMovimento__PesoLiquido = dr.toDecimal(TotalMovimento__PesoLiquido);
            item.TotalMovimento__TotalFinal = dr.toDecimal(TotalMovimento__TotalFinal);
            item.TotalMovimento__QtdeMovimento = dr.toInt(TotalMovimento__QtdeMovimento);
            return item;
        }


        /// <summary>
        /// Pairs with joinVeiculo, adding the vehicle and status-changer columns.
        /// </summary>
        public string selectJoinVeiculo() => allFields() + ", " + VeiculoDR.allFields() + ", " + SituacaoAlteradoPorDR.allFields();
        /// <summary>
        /// LEFT joins keep a romaneio that has no vehicle or no status-changer user.
        /// </summary>
        public string joinVeiculo() => $@"
            {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, VeiculoDR.TABLE_ALIAS, () => Veiculo__Ide, () => VeiculoDR.Ide, TABLE_ALIAS)}
            {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, SituacaoAlteradoPorDR.TABLE_ALIAS, () => SituacaoAlteradoPor__Ide, () => SituacaoAlteradoPorDR.Ide)}";

        /// <summary>
        /// Supplies the movement table and column names for the totals subquery.
        /// </summary>
        public MovimentoDR MovimentoDR = new MovimentoDR();
        /// <summary>
        /// Correlated on Romaneio__Ide = Ide, so each romaneio gets its own sums and count, each
        /// aliased to the name of the matching total field.
        /// </summary>
        public string joinMovimentoForCalculateField() => $@"SELECT 
            { SqlFunction.getSum(() => MovimentoDR.Peso_Bruto, () => MovimentoDR.Peso_Bruto, null, "", true, SqlField.onlyField(() => TotalMovimento__PesoBruto), true)},
            { SqlFunction.getSum(() => MovimentoDR.Peso_Liquido, () => MovimentoDR.Peso_Liquido, null, "", true, SqlField.onlyField(() => TotalMovimento__PesoLiquido), true)},
            { SqlFunction.getSum(() => MovimentoDR.Total_Final, () => MovimentoDR.Total_Final, null, "", true, SqlField.onlyField(() => TotalMovimento__TotalFinal), true)},
            { SqlFunction.getCount(() => MovimentoDR.Ide, () => MovimentoDR.Ide, null, "", SqlField.onlyField(() => TotalMovimento__QtdeMovimento))}
            FROM {MovimentoDR.TABLE_ALIAS} 
            WHERE { SqlField.tableAndField(() => MovimentoDR.Romaneio__Ide)} = { SqlField.tableAndField(() => Ide)}";

        /// <summary>
        /// The four totals come after the vehicle columns and must be present for
        /// buildIndexJoinCalculateFieldMovimento to find them.
        /// </summary>
        public string selectrJoinVeiculoCalculateFieldMovimento() => $@"
            {selectJoinVeiculo()},
            { SqlField.get(() => TotalMovimento__PesoBruto, "MT")},
            { SqlField.get(() => TotalMovimento__PesoLiquido, "MT")},
            { SqlField.get(() => TotalMovimento__TotalFinal, "MT")},
            { SqlField.get(() => TotalMovimento__QtdeMovimento, "MT")}";


        /// <summary>
        /// OUTER APPLY runs the totals subquery once per romaneio row and keeps the row even when
        /// the subquery returns nothing.
        /// </summary>
        public string joinVeiculoCalculateFieldMovimento() => $@"
            {joinVeiculo()}
            OUTER APPLY ({joinMovimentoForCalculateField()}) AS RomaneioDRMT";
    }
}
