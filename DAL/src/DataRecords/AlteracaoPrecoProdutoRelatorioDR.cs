/*
 * Maps rows of a report query on product price changes into AlteracaoPrecoProdutoRelatorio
 * objects. Reading is a two-step sequence on the same reader. First, buildIndexJoin stores column
 * positions for the unit, price table name, price and change date in the int fields, and ProdutoDR
 * stores its own positions. Then fillJoin reads each row through those positions. Both calls must
 * therefore see the same result-set layout.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System.Data.SqlClient;
using System;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class AlteracaoPrecoProdutoRelatorioDR : DataRecord<AlteracaoPrecoProdutoRelatorio>
    {
        /// <summary>
        /// Each int field holds a column position, not a value, and fillJoin passes it to the
        /// reader extension methods. For example, if getIndex yields 4 for UnidadesDR.Unidade,
        /// Unidade becomes 4 and every row's unit is read as a string from column 4.
        /// </summary>
        public int Unidade;
        public int NomeTabela;
        public int NomeProduto;
        public int CodigoProduto;
        public int CodigoProdutoOrdenacao;
        public int Valor;
        public int DataReajuste;
        /// <summary>
        /// ProdutoDR indexes and fills the product columns itself. The other three records are only
        /// used to name the members that getIndex looks up.
        /// </summary>
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public UnidadesDR UnidadesDR = new UnidadesDR();
        public ProdutoPrecoDR ProdutoPrecoDR = new ProdutoPrecoDR();
        public TabelaPrecoDR TabelaPrecoDR = new TabelaPrecoDR();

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

        public override SqlParameter[] getParameters(AlteracaoPrecoProdutoRelatorio obj)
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

        public override AlteracaoPrecoProdutoRelatorio fill(SqlDataReader dr)
        {
            throw new NotImplementedException();
        }

        public override AlteracaoPrecoProdutoRelatorio fillJoin(SqlDataReader dr)
        {
            AlteracaoPrecoProdutoRelatorio obj = new AlteracaoPrecoProdutoRelatorio();

            // ProdutoDR reads through positions it stored during buildIndexJoin, so it fails to
            // line up if buildIndexJoin was not called on this reader first.
            obj.Produto = ProdutoDR.fill(dr);
            obj.Unidade = dr.toString(Unidade);
            obj.NomeTabela = dr.toString(NomeTabela);
            obj.Valor = dr.toDecimal(Valor);
            obj.DataReajuste = dr.toDateTime(DataReajuste);

            return obj;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            throw new NotImplementedException();
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            ProdutoDR.buildIndex(dr);
            // Positions are found by members of the helper records, not by this class's fields,
            // and are kept here for fillJoin. The alias applies to these four lookups only, not to
            // ProdutoDR.
            Unidade = SqlFunction.getIndex(() => UnidadesDR.Unidade, dr, alias);
            NomeTabela = SqlFunction.getIndex(() => TabelaPrecoDR.Nome, dr, alias);
            Valor = SqlFunction.getIndex(() => ProdutoPrecoDR.Preco, dr, alias);
            DataReajuste = SqlFunction.getIndex(() => ProdutoPrecoDR.DataAlteracao, dr, alias);
        }
         
        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }
    }
}
