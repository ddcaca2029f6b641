/*
 * Reads a sales-by-weekday report row of date, quantity and value. buildIndex resolves three
 * column indexes on the reader and fill converts them for the current row. The join variants only
 * delegate, because no child entity is attached, so buildIndex or buildIndexJoin must run first.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class RelVendasDiaSemanaDR : DataRecord<VendaDiaSemanaRelatorio>
    {
        public override string TABLE_NAME
        {
            get; 
        } = "RelVendasDiaSemana";
        public override string TABLE_ALIAS { get; } = "RelVendasDiaSemana AS RelVendasDiaSemanaDR";

        public override string PK => throw new NotImplementedException();

        public ProdutoDR ProdutoDR = new ProdutoDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        /// <summary>
        /// These ints are reader column indexes set by buildIndex; fill reads by them, and they
        /// default to 0 beforehand.
        /// </summary>
        public int Data;
        public int Qtde;
        public int Valor;

        public override SqlParameter[] getParameters(VendaDiaSemanaRelatorio obj)
        {
            throw new NotImplementedException();
        }

        public override string allInsert()
        {
            throw new NotImplementedException();
        }

        public override string allInsertValues()
        {
            throw new NotImplementedException();
        }

        public override string allUpdateValues()
        {
            throw new NotImplementedException();
        }

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }

        public override VendaDiaSemanaRelatorio fill(SqlDataReader dr)
        {
            VendaDiaSemanaRelatorio obj = new VendaDiaSemanaRelatorio()
            {
                Data = dr.toDateTime(Data),
                Qtde = dr.toDecimal(Qtde),
                Valor = dr.toDecimal(Valor),
            };
            return obj;
        }

        public override VendaDiaSemanaRelatorio fillJoin(SqlDataReader dr)
        {
            VendaDiaSemanaRelatorio obj = fill(dr);
            return obj;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Only the date is found through a table record; the quantity and value are looked up
            // through this record's own members.
            Data = SqlFunction.getIndex(() => MovimentoDR.Data, dr, alias);
            // The query must expose columns matching what getIndex derives from the Qtde and Valor
            // members, because no table record names them.
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
           // Unlike the other report records, this one forwards the alias, so joined and plain
           // reads resolve the same columns.
           buildIndex(dr, alias);
        }
    }
}
