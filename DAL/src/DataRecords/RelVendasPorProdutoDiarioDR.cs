/*
 * Maps rows of a daily per-product sales query into RelVendasPorProdutoDiario objects. Each object
 * carries product identity and type, the selected grade, the date, the quantity and the value.
 * buildIndex stores column positions, and buildIndexJoin simply calls it. fill reads the current
 * row through those positions, and fillJoin simply returns fill's result. Call the index step
 * first on the same reader.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class RelVendasPorProdutoDiarioDR : DataRecord<RelVendasPorProdutoDiario>
    {
        /// <summary>
        /// Column positions for date, quantity and value, set by buildIndex and read by fill.
        /// </summary>
        public int Data;
        public int Qtde;
        public int Valor;

        public ProdutoDR ProdutoDR = new ProdutoDR();
        /// <summary>
        /// MovimentoDR only supplies the member name used to locate the date column. Mov_ProdutoDR
        /// only holds the grade identifier's position.
        /// </summary>
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR Mov_ProdutoDR = new Movimento_ProdutoDR();
        public Movimento_NFeDR Movimento_NFeDR = new Movimento_NFeDR();

        public override string TABLE_NAME
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string TABLE_ALIAS
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string PK
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public int QtdeVendas { get; set; }

        public override SqlParameter[] getParameters(RelVendasPorProdutoDiario obj)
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

        public override RelVendasPorProdutoDiario fill(SqlDataReader dr)
        {
            RelVendasPorProdutoDiario obj = new RelVendasPorProdutoDiario();

            // ProdutoDR fills only the fields its matching IdeCodigoOrdenacaoAndNome index method
            // prepared. Tipo is then read through the position stored in ProdutoDR.Tipo.
            obj.Produto = ProdutoDR.fillIdeCodigoOrdenacaoAndNome(dr);
            obj.Produto.Tipo                = dr.toString(ProdutoDR.Tipo);
            // The grade identifier comes from the movement item's ProdutoGrade__Ide column, is
            // read as a Guid, and is placed on the product's SelectedGrade.
            obj.Produto.SelectedGrade.Ide   = dr.toGuid(Mov_ProdutoDR.ProdutoGrade__Ide);

            obj.Data    = dr.toDateTime(this.Data);
            obj.Qtde    = dr.toDecimal(this.Qtde);
            obj.Valor   = dr.toDecimal(this.Valor);

            return obj;
        }

        public override RelVendasPorProdutoDiario fillJoin(SqlDataReader dr)
        {
            return fill(dr);
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Product positions are set up first, in the same order fill consumes them.
            this.ProdutoDR.buildIndexIdeCodigoOrdenacaoAndNome(dr);
            this.ProdutoDR.Tipo                 = SqlFunction.getIndex(() => this.ProdutoDR.Tipo, dr, alias);
            // The date column is found by MovimentoDR's Data member, but its position is kept in
            // this record's own Data field.
            this.Data                           = SqlFunction.getIndex(() => this.MovimentoDR.Data, dr, alias);
            // Qtde and Valor are looked up by this record's own member names, not by those of a
            // nested record.
            this.Qtde                           = SqlFunction.getIndex(() => this.Qtde, dr, alias);
            this.Valor                          = SqlFunction.getIndex(() => this.Valor, dr, alias);
            // The grade position is stored in Mov_ProdutoDR's field, which fill reads back.
            this.Mov_ProdutoDR.ProdutoGrade__Ide = SqlFunction.getIndex(() => this.Mov_ProdutoDR.ProdutoGrade__Ide, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr);
        }

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }
    }
}
