/*
 * Reads rows of a sales tax report that carry Quantidade, ValorTotal, ICMS ST base and value,
 * retained ICMS ST base and value, and effective ICMS base and value, plus the product's ordering
 * code, name and NCM. buildIndex and buildIndexJoin store column positions in this class's int
 * fields and in ProdutoDR. fill and fillJoin then read the current row through those positions.
 * The matching build call must therefore run once per reader before any fill.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using DAL.DataRecords;
using Entity;
using Entity.Reports;
using Entity.Reports.ComercialRelatorio.VendaPorProdutoRelatorio;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class VendaSituacaoTributariaRelatorioDR : DataRecord<VendaSituacaoTributariaRelatorio>
    {
        /// <summary>
        /// These eight fields hold column positions, not amounts. buildIndex sets each one from the
        /// reader, and fill reads the column at that position as a decimal into the report property
        /// of the same name.
        /// </summary>
        public int Quantidade;
        public int ValorTotal;
        public int BaseIcmsSt;
        public int ValorIcmsSt;
        public int BaseIcmsStRet;
        public int ValorIcmsStRet;
        public int IcmsEfetivoBc;
        public int IcmsEfetivoValor;

        public ProdutoDR ProdutoDR = new ProdutoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();

        public override string TABLE_NAME
        {
            get { throw new NotImplementedException(); }
        }

        public override string TABLE_ALIAS
        {
            get { throw new NotImplementedException(); }
        }

        public override string PK
        {
            get { throw new NotImplementedException(); }
        }

        public override SqlParameter[] getParameters(VendaSituacaoTributariaRelatorio obj)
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

        /// <summary>
        /// Reads only the eight value columns and leaves Produto unset. A caller that ran
        /// buildIndex alone can use this method, but not fillJoin, whose product positions would
        /// not be built.
        /// </summary>
        public override VendaSituacaoTributariaRelatorio fill(SqlDataReader dr)
        {
            VendaSituacaoTributariaRelatorio retorno = new VendaSituacaoTributariaRelatorio();

            retorno.Quantidade = dr.toDecimal(Quantidade);
            retorno.ValorTotal = dr.toDecimal(ValorTotal);
            retorno.BaseIcmsSt = dr.toDecimal(BaseIcmsSt);
            retorno.ValorIcmsSt = dr.toDecimal(ValorIcmsSt);
            retorno.BaseIcmsStRet = dr.toDecimal(BaseIcmsStRet);
            retorno.ValorIcmsStRet = dr.toDecimal(ValorIcmsStRet);
            retorno.IcmsEfetivoBc = dr.toDecimal(IcmsEfetivoBc);
            retorno.IcmsEfetivoValor = dr.toDecimal(IcmsEfetivoValor);

            return retorno;
        }

        /// <summary>
        /// Starts from fill, then sets Produto from ProdutoDR.fillCodigoOrdenacaoAndNome. It adds
        /// NCM using the position that buildIndexJoin stored in ProdutoDR.NCM.
        /// </summary>
        public override VendaSituacaoTributariaRelatorio fillJoin(SqlDataReader dr)
        {
            VendaSituacaoTributariaRelatorio retorno = fill(dr);
            
            retorno.Produto = ProdutoDR.fillCodigoOrdenacaoAndNome(dr);
            retorno.Produto.NCM = dr.toString(ProdutoDR.NCM);

            return retorno;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Quantidade = SqlFunction.getIndex(() => Quantidade, dr, alias);
            ValorTotal = SqlFunction.getIndex(() => ValorTotal, dr, alias);
            BaseIcmsSt = SqlFunction.getIndex(() => BaseIcmsSt, dr, alias);
            ValorIcmsSt = SqlFunction.getIndex(() => ValorIcmsSt, dr, alias);
            BaseIcmsStRet = SqlFunction.getIndex(() => BaseIcmsStRet, dr, alias);
            ValorIcmsStRet = SqlFunction.getIndex(() => ValorIcmsStRet, dr, alias);
            IcmsEfetivoBc = SqlFunction.getIndex(() => IcmsEfetivoBc, dr, alias);
            IcmsEfetivoValor = SqlFunction.getIndex(() => IcmsEfetivoValor, dr, alias);
        }

        /// <summary>
        /// Indexes the value columns and NCM with the caller's alias, but the product ordering code
        /// and name columns with null. With a non-null alias, the two groups are therefore looked
        /// up differently.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);

            ProdutoDR.buildIndexCodigoOrdenacaoAndNome(dr, null);
            ProdutoDR.NCM = SqlFunction.getIndex(() => ProdutoDR.NCM, dr, alias);
        }
    }
}
