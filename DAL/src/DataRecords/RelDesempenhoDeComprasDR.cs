/*
 * Reads rows of a purchase performance report, where each row joins purchase and sale figures with
 * product, brand and current stock columns. buildIndexJoin first resolves column positions and
 * stores them in this record's int fields and in fields of the nested ProdutoDR, its MarcaDR and
 * EstoqueAtualDR. fillJoin then reads the current row through those positions into a
 * RelDesempenhoDeCompras. buildIndexJoin must run on the reader before any fillJoin call, and the
 * two methods must cover the same set of columns.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class RelDesempenhoDeComprasDR : DataRecord<RelDesempenhoDeCompras>
    {

        public override string TABLE_NAME
        {
            get
            {
                return "Rel_Entradas";
            }
        }

        public override string TABLE_ALIAS
        {
            get
            {
                return "Rel_Entradas AS Rel_EntradasDR";
            }
        }

        /// <summary>
        /// Nested records whose index fields receive column positions in buildIndexJoin; the brand
        /// name is reached through ProdutoDR.MarcaDR.
        /// </summary>
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR MovimentoProdutoDR = new Movimento_ProdutoDR();
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public MarcaDR MarcaDR = new MarcaDR();
        public Estoque_AtualDR EstoqueAtualDR = new Estoque_AtualDR();
        public TamanhoDR SelectedGrade__TamanhoDR = new TamanhoDR();
        public CorDR SelectedGrade__CorDR = new CorDR();

        /// <summary>
        /// These hold column ordinals for the report's own columns, not the values themselves;
        /// buildIndexJoin sets them and fillJoin reads through them.
        /// </summary>
        public int Produto__Codigo_Grade;
        public int Tabela;
        public int ProdutoCodigo;
        public int ProdutoNome;
        public int EstoqueAtual;
        public int Lucro;
        public int CompraData;
        public int CompraValorTotal;
        public int CompraValorUnit;
        public int CompraQtde;
        public int SaidaData;
        public int SaidaValorTotal;
        public int SaidaValorUnit;
        public int SaidaQtde;

        public override string PK
        {
            get { return SqlFilter.equalOnlyField<int>(() => ProdutoCodigo); }
        }
        public override SqlParameter[] getParameters(RelDesempenhoDeCompras obj)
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

        /// <summary>
        /// Builds one report row from the reader's current position, converting each column through
        /// the ordinal cached by buildIndexJoin. Purchase and sale quantities and amounts come back
        /// as decimal and dates as DateTime.
        /// </summary>
        public override RelDesempenhoDeCompras fillJoin(SqlDataReader dr)
        {
            RelDesempenhoDeCompras obj = new RelDesempenhoDeCompras();

            obj.CompraData = dr.toDateTime(this.CompraData);
            obj.CompraQtde = dr.toDecimal(this.CompraQtde);
            obj.CompraValorTotal = dr.toDecimal(this.CompraValorTotal);
            obj.CompraValorUnit = dr.toDecimal(this.CompraValorUnit);
            obj.SaidaData = dr.toDateTime(this.SaidaData);
            obj.SaidaQtde = dr.toDecimal(this.SaidaQtde);
            obj.SaidaValorTotal = dr.toDecimal(this.SaidaValorTotal);
            obj.SaidaValorUnit = dr.toDecimal(this.SaidaValorUnit);
            // Product columns go into obj.Produto field by field, through ordinals stored on the
            // nested ProdutoDR rather than on this record.
            obj.Produto.Codigo = dr.toString(this.ProdutoDR.Codigo);
            obj.Produto.Codigo_Ordenacao = dr.toString(this.ProdutoDR.Codigo_Ordenacao);
            obj.Produto.Codigo_Fabricante1 = dr.toString(this.ProdutoDR.Codigo_Fabricante1);
            obj.Produto.Codigo_Fabricante1_Ordenacao = dr.toString(this.ProdutoDR.Codigo_Fabricante1_Ordenacao);
            obj.Produto.Codigo_Fabricante2 = dr.toString(this.ProdutoDR.Codigo_Fabricante2);
            obj.Produto.Codigo_Fabricante2_Ordenacao = dr.toString(this.ProdutoDR.Codigo_Fabricante2_Ordenacao);
            obj.Produto.Codigo_EAN = dr.toString(this.ProdutoDR.Codigo_EAN);
            obj.Produto.Codigo_EAN_Ordenacao = dr.toString(this.ProdutoDR.Codigo_EAN_Ordenacao);
            obj.Produto.Nome = dr.toString(this.ProdutoDR.Nome);
            obj.Produto.Tipo = dr.toString(this.ProdutoDR.Tipo);
            // Fracionado is read as a bool and Qtde_Decimal as an int, unlike the text product
            // codes above.
            obj.Produto.Fracionado = dr.toBool(this.ProdutoDR.Fracionado);
            obj.Produto.Qtde_Decimal = dr.toInt(this.ProdutoDR.Qtde_Decimal);
            // Stock quantity and grade code use ordinals held on EstoqueAtualDR, which are set in
            // the same buildIndexJoin pass.
            obj.EstoqueAtual = dr.toDecimal(EstoqueAtualDR.Qtde);
            obj.Produto__Codigo_Grade = dr.toString(EstoqueAtualDR.Produto__Codigo_Grade);
            // Brand name is read through ProdutoDR.MarcaDR, the same nested record indexed in
            // buildIndexJoin, so both methods use one ordinal.
            obj.Produto.objMarca.Nome = dr.toString(this.ProdutoDR.MarcaDR.Nome);
            return obj;
        }

        public override RelDesempenhoDeCompras fill(SqlDataReader dr)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Looks up every column this report reads and stores its ordinal back into the member
        /// named by each lambda. The same optional alias applies to all of them, including those
        /// kept on ProdutoDR, its MarcaDR and EstoqueAtualDR. Child ordinals are assigned directly
        /// here instead of through each child's buildIndex, so any column added to fillJoin needs a
        /// matching line in this method.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.CompraData = SqlFunction.getIndex<int>(() => this.CompraData, dr, alias);
            this.CompraQtde = SqlFunction.getIndex<int>(() => this.CompraQtde, dr, alias);
            this.CompraValorUnit = SqlFunction.getIndex<int>(() => this.CompraValorUnit, dr, alias);
            this.CompraValorTotal = SqlFunction.getIndex<int>(() => this.CompraValorTotal, dr, alias);
            this.SaidaData = SqlFunction.getIndex<int>(() => this.SaidaData, dr, alias);
            this.SaidaQtde = SqlFunction.getIndex<int>(() => this.SaidaQtde, dr, alias);
            this.SaidaValorUnit = SqlFunction.getIndex<int>(() => this.SaidaValorUnit, dr, alias);
            this.SaidaValorTotal = SqlFunction.getIndex<int>(() => this.SaidaValorTotal, dr, alias);
            // Child-record ordinals are resolved with this method's alias rather than one of the
            // child's own, so a non-null alias applies to the product columns as well.
            this.ProdutoDR.Codigo = SqlFunction.getIndex<int>(() => this.ProdutoDR.Codigo, dr, alias);
            this.ProdutoDR.Codigo_Ordenacao = SqlFunction.getIndex<int>(() => this.ProdutoDR.Codigo_Ordenacao, dr, alias);
            this.ProdutoDR.Codigo_Fabricante1 = SqlFunction.getIndex<int>(() => this.ProdutoDR.Codigo_Fabricante1, dr, alias);
            this.ProdutoDR.Codigo_Fabricante1_Ordenacao = SqlFunction.getIndex<int>(() => this.ProdutoDR.Codigo_Fabricante1_Ordenacao, dr, alias);
            this.ProdutoDR.Codigo_Fabricante2 = SqlFunction.getIndex<int>(() => this.ProdutoDR.Codigo_Fabricante2, dr, alias);
            this.ProdutoDR.Codigo_Fabricante2_Ordenacao = SqlFunction.getIndex<int>(() => this.ProdutoDR.Codigo_Fabricante2_Ordenacao, dr, alias);
            this.ProdutoDR.Codigo_EAN = SqlFunction.getIndex<int>(() => this.ProdutoDR.Codigo_EAN, dr, alias);
            this.ProdutoDR.Codigo_EAN_Ordenacao = SqlFunction.getIndex<int>(() => this.ProdutoDR.Codigo_EAN_Ordenacao, dr, alias);
            this.ProdutoDR.Nome = SqlFunction.getIndex<int>(() => this.ProdutoDR.Nome, dr, alias);
            this.ProdutoDR.Tipo = SqlFunction.getIndex<int>(() => this.ProdutoDR.Tipo, dr, alias);
            this.ProdutoDR.Fracionado = SqlFunction.getIndex<int>(() => this.ProdutoDR.Fracionado, dr, alias);
            this.ProdutoDR.Qtde_Decimal = SqlFunction.getIndex<int>(() => this.ProdutoDR.Qtde_Decimal, dr, alias);
            // Stock columns are indexed alongside the product columns, in the same pass and under
            // the same alias.
            this.EstoqueAtualDR.Qtde = SqlFunction.getIndex<int>(() => EstoqueAtualDR.Qtde, dr, alias);
            this.EstoqueAtualDR.Produto__Codigo_Grade = SqlFunction.getIndex<int>(() => EstoqueAtualDR.Produto__Codigo_Grade, dr, alias);
            this.ProdutoDR.MarcaDR.Nome = SqlFunction.getIndex<int>(() => this.ProdutoDR.MarcaDR.Nome, dr, alias);
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            throw new NotImplementedException();
        }

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }

    }
}
