/*
 * Reads a report row of sales with a surcharge: branch, seller, product, sequence, date, and the
 * item's values. buildIndex resolves every column index, some into this record's int fields and
 * some into fields of the nested ProdutoDR and MovimentoProdutoDR. fill then reads the current row
 * by those indexes and derives the normal value. The join variant adds the cancellation reason
 * through MotivoDR, whose indexes come from buildIndexJoin. The index calls must therefore run
 * first on the same reader.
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
    public class RelVendasPorAcrescimoDR : DataRecord<RelVendasPorAcrescimo>
    {
        public override string TABLE_NAME
        {
            get; 
        } = "RelVendasPorAcrescimo";
        public override string TABLE_ALIAS { get; } = "RelVendasPorAcrescimo AS RelVendasPorAcrescimoDR";

        public override string PK => throw new NotImplementedException();

        /// <summary>
        /// The nested records supply column names, and two of them also store indexes
        /// (ProdutoDR.Tipo and MovimentoProdutoDR.ProdutoGrade__Ide), so an instance belongs to one
        /// reader.
        /// </summary>
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR MovimentoProdutoDR = new Movimento_ProdutoDR();
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public FuncionarioDR VendedorDR = new FuncionarioDR();
        public MotivoCancelamentoDR MotivoDR = new MotivoCancelamentoDR();

        /// <summary>
        /// Every int here is a reader column index, not data; all of them are 0 until buildIndex
        /// runs.
        /// </summary>
        public int Filial__Codigo;
        public int Vendedor__Nome;
        public int Vendedor__Codigo;
        public int Produto__Nome;
        public int Sequencia;
        public int Data;
        public int ValorNormal;
        public int ValorAcrescimo;
        public int ValorFinal;

        public override RelVendasPorAcrescimo fill(SqlDataReader dr)
        {
            // The Produto block sets members on the Produto object the result already holds rather
            // than creating one, so RelVendasPorAcrescimo must construct Produto itself.
            // ValorNormal is the final value less the surcharge: 110.00 final and 10.00 surcharge
            // give 100.00.
            RelVendasPorAcrescimo obj = new RelVendasPorAcrescimo()
            {
                Filial__Codigo = dr.toInt(Filial__Codigo),
                Vendedor__Codigo = dr.toInt(Vendedor__Codigo),
                Vendedor__Nome = dr.toString(Vendedor__Nome),
                Produto =
                {
                    Nome = dr.toString(Produto__Nome),
                    Tipo = dr.toString(ProdutoDR.Tipo),
                },
                Sequencia = dr.toInt(Sequencia),
                Data = dr.toDateTime(Data),
                ValorNormal = dr.toDecimal(ValorFinal) - dr.toDecimal(ValorAcrescimo),
                ValorAcrescimo = dr.toDecimal(ValorAcrescimo),
                ValorFinal = dr.toDecimal(ValorFinal),
            };
            // Like Produto, SelectedGrade must already exist on the new object; its Ide is read
            // through the index stored on MovimentoProdutoDR.
            obj.Produto.SelectedGrade.Ide = dr.toGuid(MovimentoProdutoDR.ProdutoGrade__Ide);
            return obj;
        }

        public override RelVendasPorAcrescimo fillJoin(SqlDataReader dr)
        {
            RelVendasPorAcrescimo obj = fill(dr);
            // The reason is filled from the same current row by the indexes MotivoDR stored during
            // buildIndexJoin.
            obj.Motivo = MotivoDR.fill(dr);
            return obj;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Filial__Codigo = SqlFunction.getIndex(() => MovimentoDR.Filial__Codigo, dr, alias);
            Vendedor__Nome = SqlFunction.getIndex(() => VendedorDR.Nome, dr, alias);
            Vendedor__Codigo = SqlFunction.getIndex(() => VendedorDR.Codigo, dr, alias);
            Produto__Nome = SqlFunction.getIndex(() => ProdutoDR.Nome, dr, alias);
            // The product type's index is stored on the nested ProdutoDR's own Tipo member, which
            // fill reads back; this record has no field of its own for it.
            ProdutoDR.Tipo = SqlFunction.getIndex(() => ProdutoDR.Tipo, dr, alias);
            Sequencia = SqlFunction.getIndex(() => MovimentoDR.Sequencia, dr, alias);
            Data = SqlFunction.getIndex(() => MovimentoDR.Data, dr, alias);
            // ValorNormal is the unit value (fill does not read it: the normal value is the final
            // value less the surcharge), ValorAcrescimo the item's other value, ValorFinal the final
            // value.
            ValorNormal = SqlFunction.getIndex(() => MovimentoProdutoDR.Valor_Unit, dr, alias);
            ValorAcrescimo = SqlFunction.getIndex(() => MovimentoProdutoDR.Valor_Outro, dr, alias);
            ValorFinal = SqlFunction.getIndex(() => MovimentoProdutoDR.Valor_Final, dr, alias);
            MovimentoProdutoDR.ProdutoGrade__Ide = SqlFunction.getIndex(() => MovimentoProdutoDR.ProdutoGrade__Ide, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            // MotivoDR resolves its columns without the alias that buildIndex received.
            MotivoDR.buildIndex(dr);
        }

        public override string allFields(string alias = null)
        {
            // Gives an empty select list, so the report query must name its columns itself.
            return string.Empty;
        }

        public override SqlParameter[] getParameters(RelVendasPorAcrescimo obj)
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
    }
}
