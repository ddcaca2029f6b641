/*
 * Maps rows of several entry-report queries into RelEntradas objects, with one buildIndex/fill
 * pair per query shape: full join, Contagem, Relatorio and summarised entry list. Each buildIndex
 * method stores column positions in this record's int fields and in the nested records, and the
 * matching fill reads the current row through them. Each pair must be used together on one reader,
 * because different pairs store different positions in the same fields. For example, Data points
 * at the column for this record's own Data in buildIndex, but at the column for MovimentoDR.Data
 * in the Contagem and Relatorio pairs.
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
    public class RelEntradasDR : DataRecord<RelEntradas>
    {
        /// <summary>
        /// These int fields are column positions filled by a buildIndex method, not report values.
        /// </summary>
        public int Valor_Compra;
        public int Total_Compra;
        public int Estoque_Atual;
        public int Data;
        public int ProdutoPreco;

        /// <summary>
        /// One instance of each nested record is shared by every pair below, so the positions from
        /// the most recent buildIndex call are the ones a fill uses.
        /// </summary>
        public FilialDR FilialDR = new FilialDR();
        public Cli_ForDR FornecedorDR = new Cli_ForDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public MarcaDR MarcaDR = new MarcaDR();
        public ProdutoPrecoDR Produto_PrecoDR = new ProdutoPrecoDR();
        public ProdutoGradeDR ProdutoGradeDR = new ProdutoGradeDR();
        public Estoque_AtualDR Estoque_AtualDR = new Estoque_AtualDR();
        public CorDR CorDR = new CorDR();
        public TamanhoDR TamanhoDR = new TamanhoDR();
        public FuncionarioDR FuncionarioDR = new FuncionarioDR();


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

        public override SqlParameter[] getParameters(RelEntradas obj)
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

        public override RelEntradas fill(SqlDataReader dr)
        {
            RelEntradas obj = new RelEntradas();

            // Reads only the four scalar columns. fillJoin adds the nested objects on top.
            obj.Valor_Compra        = dr.toDecimal(this.Valor_Compra);
            obj.Total_Compra        = dr.toDecimal(this.Total_Compra);
            obj.Estoque_Atual       = dr.toDecimal(this.Estoque_Atual);
            obj.Data                = dr.toDateTime(this.Data);

            return obj;
        }

        public override RelEntradas fillJoin(SqlDataReader dr)
        {
            // Starts from fill, which is why buildIndexJoin calls buildIndex before indexing the
            // nested records.
            RelEntradas obj = fill(dr);
            obj.Filial = this.FilialDR.fill(dr);
            obj.Fornecedor = this.FornecedorDR.fill(dr);
            obj.Movimento = this.MovimentoDR.fill(dr);
            obj.Movimento_Produto = this.Movimento_ProdutoDR.fill(dr);
            obj.Produto = this.ProdutoDR.fill(dr);
            obj.Produto_Preco = this.Produto_PrecoDR.fill(dr);
            obj.ProdutoGrade = this.ProdutoGradeDR.fill(dr);
            obj.Cor = this.CorDR.fill(dr);
            obj.Tamanho = this.TamanhoDR.fill(dr);
            return obj;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Each lookup uses this record's own member name and the given alias.
            this.Valor_Compra = SqlFunction.getIndex(() => this.Valor_Compra, dr, alias);
            this.Total_Compra = SqlFunction.getIndex(() => this.Total_Compra, dr, alias);
            this.Estoque_Atual = SqlFunction.getIndex(() => this.Estoque_Atual, dr, alias);
            this.Data = SqlFunction.getIndex(() => this.Data, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);

            // Nested records are indexed without the alias, which applies only to the four columns
            // above.
            this.FilialDR.buildIndex(dr);
            this.FornecedorDR.buildIndex(dr);
            this.MovimentoDR.buildIndex(dr);
            this.Movimento_ProdutoDR.buildIndex(dr);
            this.ProdutoDR.buildIndex(dr);
            this.Produto_PrecoDR.buildIndex(dr);
            this.ProdutoGradeDR.buildIndex(dr);
            this.Estoque_AtualDR.buildIndex(dr);
            this.CorDR.buildIndex(dr);
            this.TamanhoDR.buildIndex(dr);
        }
         
        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }



        public void buildIndexJoinContagem(SqlDataReader dr, string alias = null)
        {
            // Data is looked up by MovimentoDR's Data member and Estoque_Atual by
            // Estoque_AtualDR's Qtde member, so this query needs those columns instead of the ones
            // buildIndex looks for.
            this.Data = SqlFunction.getIndex(() => this.MovimentoDR.Data, dr, alias);
            this.Estoque_Atual = SqlFunction.getIndex(() => this.Estoque_AtualDR.Qtde, dr, alias);

            this.MovimentoDR.buildIndex(dr);
            this.Movimento_ProdutoDR.buildIndex(dr);
            this.ProdutoDR.buildIndex(dr);
            this.Produto_PrecoDR.buildIndex(dr);
            this.ProdutoGradeDR.buildIndex(dr);
            this.Estoque_AtualDR.buildIndex(dr);
            this.CorDR.buildIndex(dr);
            this.TamanhoDR.buildIndex(dr);
        }


        public RelEntradas fillJoinContagem(SqlDataReader dr)
        {
            // Builds a new object instead of calling fill, because this pair never sets positions
            // for Valor_Compra or Total_Compra and those properties are not read.
            RelEntradas obj = new RelEntradas();
            obj.Estoque_Atual = dr.toDecimal(this.Estoque_Atual);
            obj.Data = dr.toDateTime(this.Data);
            obj.Movimento = this.MovimentoDR.fill(dr);
            obj.Movimento_Produto = this.Movimento_ProdutoDR.fill(dr);
            obj.Produto = this.ProdutoDR.fill(dr);
            obj.Produto_Preco = this.Produto_PrecoDR.fill(dr);
            obj.ProdutoGrade = this.ProdutoGradeDR.fill(dr);
            obj.Cor = this.CorDR.fill(dr);
            obj.Tamanho = this.TamanhoDR.fill(dr);
            return obj;
        }

        public void buildIndexJoinRelatorio(SqlDataReader dr, string alias = null)
        {
            // Data and Estoque_Atual are resolved as in buildIndexJoinContagem. ProdutoPreco is
            // resolved by this record's own member name.
            this.Data = SqlFunction.getIndex(() => this.MovimentoDR.Data, dr, alias);
            this.Estoque_Atual = SqlFunction.getIndex(() => this.Estoque_AtualDR.Qtde, dr, alias);
            this.ProdutoPreco = SqlFunction.getIndex(() => this.ProdutoPreco, dr, alias);

            // Brand, supplier and employee are indexed here, while the price, grade, colour and
            // size records are not, matching what fillJoinRelatorio reads.
            this.MovimentoDR.buildIndex(dr);
            this.Movimento_ProdutoDR.buildIndex(dr);
            this.ProdutoDR.buildIndex(dr);
            this.Estoque_AtualDR.buildIndex(dr);
            this.FornecedorDR.buildIndex(dr);
            this.FuncionarioDR.buildIndex(dr);
            this.MarcaDR.buildIndex(dr);
        }

        public RelEntradas fillJoinRelatorio(SqlDataReader dr)
        {
            RelEntradas obj = new RelEntradas();
            obj.Estoque_Atual = dr.toDecimal(this.Estoque_Atual);
            obj.Data = dr.toDateTime(this.Data);
            // Sets Preco on the Produto_Preco instance already carried by the new object. It does
            // not go through Produto_PrecoDR, which this pair never indexes.
            obj.Produto_Preco.Preco = dr.toDecimal(this.ProdutoPreco);
            obj.Movimento = this.MovimentoDR.fill(dr);
            obj.Movimento_Produto = this.Movimento_ProdutoDR.fill(dr);
            obj.Produto = this.ProdutoDR.fill(dr);
            obj.Fornecedor = this.FornecedorDR.fill(dr);
            obj.Funcionario = this.FuncionarioDR.fill(dr);
            // The brand is attached to the product filled above, so this line has to follow the
            // Produto assignment.
            obj.Produto.objMarca = this.MarcaDR.fill(dr);
            return obj;
        }


        /// <summary>
        /// Indexes single members of the nested records directly and calls no nested buildIndex.
        /// This overwrites any positions a full buildIndex stored in those fields.
        /// </summary>
        public void buildIndexEntradaResumido(SqlDataReader dr, string alias = null)
        {
            this.MovimentoDR.Filial__Codigo = SqlFunction.getIndex(() => this.MovimentoDR.Filial__Codigo, dr, alias);
            this.MovimentoDR.Sequencia = SqlFunction.getIndex(() => this.MovimentoDR.Sequencia, dr, alias);
            this.MovimentoDR.Nota_Entrada = SqlFunction.getIndex(() => this.MovimentoDR.Nota_Entrada, dr, alias);
            // The supplier columns are resolved through FornecedorDR's members but stored back
            // into its own fields.
            this.FornecedorDR.Codigo = SqlFunction.getIndex(() => this.FornecedorDR.Codigo, dr, alias);
            this.FornecedorDR.Nome = SqlFunction.getIndex(() => this.FornecedorDR.Nome, dr, alias);
            this.FornecedorDR.Fantasia = SqlFunction.getIndex(() => this.FornecedorDR.Fantasia, dr, alias);
            this.MovimentoDR.Nota_Entrada_Emissao = SqlFunction.getIndex(() => this.MovimentoDR.Nota_Entrada_Emissao, dr, alias);
            this.MovimentoDR.NotaEntradaRecebimento = SqlFunction.getIndex(() => this.MovimentoDR.NotaEntradaRecebimento, dr, alias);
            this.MovimentoDR.Data = SqlFunction.getIndex(() => this.MovimentoDR.Data, dr, alias);
            this.MovimentoDR.Total_Final = SqlFunction.getIndex(() => this.MovimentoDR.Total_Final, dr, alias);
        }


        public RelEntradas fillEntradaResumido(SqlDataReader dr)
        {
            // Fills individual properties of the new object's Movimento and Fornecedor instead of
            // assigning whole nested objects, so only the ten indexed columns are set.
            RelEntradas obj = new RelEntradas();

            obj.Movimento.Filial__Codigo = dr.toInt(this.MovimentoDR.Filial__Codigo);
            obj.Movimento.Sequencia = dr.toInt(this.MovimentoDR.Sequencia);
            obj.Movimento.Nota_Entrada = dr.toInt(this.MovimentoDR.Nota_Entrada);
            // The supplier code is read as a long, while the movement codes above are read as int.
            obj.Fornecedor.Codigo = dr.toLong(this.FornecedorDR.Codigo);
            obj.Fornecedor.Nome = dr.toString(this.FornecedorDR.Nome);
            obj.Fornecedor.Fantasia = dr.toString(this.FornecedorDR.Fantasia);
            obj.Movimento.Nota_Entrada_Emissao = dr.toDateTime(this.MovimentoDR.Nota_Entrada_Emissao);
            obj.Movimento.NotaEntradaRecebimento = dr.toDateTime(this.MovimentoDR.NotaEntradaRecebimento);
            obj.Movimento.Data = dr.toDateTime(this.MovimentoDR.Data);
            obj.Movimento.Total_Final = dr.toDecimal(this.MovimentoDR.Total_Final);

            return obj;
        }
    }
}
