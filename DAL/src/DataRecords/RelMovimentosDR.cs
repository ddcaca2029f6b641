/*
 * Reads rows of a movements report from a SqlDataReader into RelMovimentos objects in two steps:
 * an index call first stores column ordinals in the int fields, then a fill call reads the current
 * row with those ordinals. There are two pairings. buildIndex with fill, and buildIndexJoin with
 * fillJoin, look up columns by this class's own field names. buildIndexMovimentos with
 * fillMovimentos look up columns through members of the nested Produto, Movimento and
 * Movimento_Produto records. Both pairings write the same ordinal fields, so the last index call
 * decides which columns the next fill reads.
 */
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class RelMovimentosDR : DALCore.Databases.DataRecord<RelMovimentos>
    {
        public override string TABLE_NAME => throw new NotImplementedException();

        public override string TABLE_ALIAS => throw new NotImplementedException();

        public override string PK => throw new NotImplementedException();

        /// <summary>
        /// Nested records whose members name the columns in buildIndexMovimentos. ProdutoDR also
        /// keeps its own ordinals, set by its buildIndex, and builds the Prod object in fillJoin
        /// and fillMovimentos.
        /// </summary>
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public OperacaoDR OperacaoDR = new OperacaoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        public Cli_ForDR ClienteDR = new Cli_ForDR();

        /// <summary>
        /// Each int field holds a column ordinal, not a value, and stays 0 until an index call sets
        /// it, so calling fill first would pass ordinal 0 for every property. On the entity, Qtde,
        /// Valor, ValorUnitario and Desconto are read as decimal, Cli_For__Ide and Movimento__Ide
        /// as Guid, Cliente as long, Data as DateTime, and Efetivado and Desefetivado as bool.
        /// </summary>
        public int Ordem;
        public int Cliente__Nome;
        public int Qtde;
        public int Valor;
        public int Classificacao;
        public int Vendedor;
        public int Filial;
        public int ValorUnitario;
        public int Cli_For__Ide;
        public int Cliente;
        public int ClienteTelefone;
        public int Cliente__CNPJ;
        public int Produto;
        public int Produto_Descricao;
        public int Sequencia;
        public int Data;
        public int Efetivado;
        public int Desefetivado;
        public int Tipo_Operacao;
        public int Operacao;
        public int Tipo;
        public int TipoMP;
        public int Desconto;
        public int Operacao__Codigo;
        public int Movimento__Ide;

        public override SqlParameter[] getParameters(RelMovimentos obj) => throw new NotImplementedException();

        public override string allInsert() => throw new NotImplementedException();

        public override string allInsertValues() => throw new NotImplementedException();

        public override string allUpdateValues() => throw new NotImplementedException();

        /// <summary>
        /// Builds one RelMovimentos from the reader's current row using the ordinals set by
        /// buildIndex, and leaves Prod unset. For example, if buildIndex found Valor at ordinal 4,
        /// entity.Valor becomes dr.toDecimal(4).
        /// </summary>
        public override RelMovimentos fill(SqlDataReader dr)
        {
            RelMovimentos entity = new RelMovimentos();

            entity.Ordem = dr.toInt(this.Ordem);
            entity.Cliente__Nome = dr.toString(this.Cliente__Nome);
            entity.Qtde = dr.toDecimal(this.Qtde);
            entity.Valor = dr.toDecimal(this.Valor);
            entity.Classificacao = dr.toString(this.Classificacao);
            entity.Vendedor = dr.toInt(this.Vendedor);
            entity.Filial = dr.toInt(this.Filial);
            entity.ValorUnitario = dr.toDecimal(this.ValorUnitario);
            entity.Cli_For__Ide = dr.toGuid(this.Cli_For__Ide);
            entity.Cliente = dr.toLong(this.Cliente);
            entity.ClienteTelefone = dr.toString(this.ClienteTelefone);
            entity.Cliente__CNPJ = dr.toString(this.Cliente__CNPJ);
            entity.Produto = dr.toString(this.Produto);
            entity.Produto_Descricao = dr.toString(this.Produto_Descricao);
            entity.Sequencia = dr.toInt(Sequencia);
            entity.Data = dr.toDateTime(this.Data);
            entity.Efetivado = dr.toBool(this.Efetivado);
            entity.Desefetivado = dr.toBool(this.Desefetivado);
            entity.Tipo_Operacao = dr.toString(this.Tipo_Operacao);
            entity.Operacao = dr.toString(this.Operacao);
            entity.Tipo = dr.toString(this.Tipo);
            entity.TipoMP = dr.toString(this.TipoMP);
            entity.Desconto = dr.toDecimal(this.Desconto);
            entity.Operacao__Codigo = dr.toInt(this.Operacao__Codigo);
            entity.Movimento__Ide = dr.toGuid(this.Movimento__Ide);

            return entity;
        }

        /// <summary>
        /// Reads the same properties as fill, then has ProdutoDR read the product columns from the
        /// same row into Prod. This needs buildIndexJoin to have run first, so that both this
        /// record and ProdutoDR hold ordinals.
        /// </summary>
        public override RelMovimentos fillJoin(SqlDataReader dr)
        {
            RelMovimentos entity = this.fill(dr);
            entity.Prod = this.ProdutoDR.fill(dr);
            return entity;

        }

        /// <summary>
        /// Resolves all 25 report ordinals with SqlFunction.getIndex, passing a lambda to the field
        /// itself and the optional alias, and stores each result back in that same field.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            this.Ordem = SqlFunction.getIndex(() => this.Ordem, dr, alias);
            this.Cliente__Nome = SqlFunction.getIndex(() => this.Cliente__Nome, dr, alias);
            this.Qtde = SqlFunction.getIndex(() => this.Qtde, dr, alias);
            this.Valor = SqlFunction.getIndex(() => this.Valor, dr, alias);
            this.Classificacao = SqlFunction.getIndex(() => this.Classificacao, dr, alias);
            this.Vendedor = SqlFunction.getIndex(() => this.Vendedor, dr, alias);
            this.Filial = SqlFunction.getIndex(() => this.Filial, dr, alias);
            this.ValorUnitario = SqlFunction.getIndex(() => this.ValorUnitario, dr, alias);
            this.Cli_For__Ide = SqlFunction.getIndex(() => this.Cli_For__Ide, dr, alias);
            this.Cliente = SqlFunction.getIndex(() => this.Cliente, dr, alias);
            this.ClienteTelefone = SqlFunction.getIndex(() => this.ClienteTelefone, dr, alias);
            this.Cliente__CNPJ = SqlFunction.getIndex(() => this.Cliente__CNPJ, dr, alias);
            this.Produto = SqlFunction.getIndex(() => this.Produto, dr, alias);
            this.Produto_Descricao = SqlFunction.getIndex(() => this.Produto_Descricao, dr, alias);
            this.Sequencia = SqlFunction.getIndex(() => this.Sequencia, dr, alias);
            this.Data = SqlFunction.getIndex(() => this.Data, dr, alias);
            this.Efetivado = SqlFunction.getIndex(() => this.Efetivado, dr, alias);
            this.Desefetivado = SqlFunction.getIndex(() => this.Desefetivado, dr, alias);
            this.Tipo_Operacao = SqlFunction.getIndex(() => this.Tipo_Operacao, dr, alias);
            this.Operacao = SqlFunction.getIndex(() => this.Operacao, dr, alias);
            this.Tipo = SqlFunction.getIndex(() => this.Tipo, dr, alias);
            this.TipoMP = SqlFunction.getIndex(() => this.TipoMP, dr, alias);
            this.Desconto = SqlFunction.getIndex(() => this.Desconto, dr, alias);
            this.Operacao__Codigo = SqlFunction.getIndex(() => this.Operacao__Codigo, dr, alias);
            this.Movimento__Ide = SqlFunction.getIndex(() => this.Movimento__Ide, dr, alias);
        }

        /// <summary>
        /// Sets this record's ordinals with the caller's alias, then sets ProdutoDR's ordinals with
        /// no alias.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.ProdutoDR.buildIndex(dr);
        }

        public override string allFields(string alias = null) => throw new NotImplementedException();

        /// <summary>
        /// Used for queries shaped around the joined records: each lambda points at a member of
        /// ProdutoDR, MovimentoDR or Movimento_ProdutoDR, and the resulting ordinal goes into the
        /// report field that fillMovimentos reads. Only 15 fields are set. Ordem, the client
        /// fields, Classificacao, Vendedor, Operacao__Codigo and Movimento__Ide keep whatever
        /// ordinal they held before.
        /// </summary>
        public void buildIndexMovimentos(SqlDataReader dr, string alias = null)
        {
            // Runs first because fillMovimentos calls ProdutoDR.fill, which reads with ProdutoDR's
            // own ordinals. Unlike the lines below, it gets no alias.
            ProdutoDR.buildIndex(dr);
            this.Produto = SqlFunction.getIndex(() => ProdutoDR.Codigo, dr, alias);
            this.Produto_Descricao = SqlFunction.getIndex(() => ProdutoDR.Nome, dr, alias);
            this.Filial = SqlFunction.getIndex(() => this.MovimentoDR.Filial__Codigo, dr, alias);
            this.Data = SqlFunction.getIndex(() => this.MovimentoDR.Data, dr, alias);
            this.Sequencia = SqlFunction.getIndex(() => this.MovimentoDR.Sequencia, dr, alias);
            this.Efetivado = SqlFunction.getIndex(() => this.MovimentoDR.Efetivado, dr, alias);
            this.Desefetivado = SqlFunction.getIndex(() => this.MovimentoDR.Desefetivado, dr, alias);
            this.Tipo_Operacao = SqlFunction.getIndex(() => this.MovimentoDR.Tipo_Operacao, dr, alias);
            // Goes two levels deep: the operation name comes from the OperacaoDR nested inside
            // MovimentoDR, not from this class's OperacaoDR field.
            this.Operacao = SqlFunction.getIndex(() => this.MovimentoDR.OperacaoDR.Nome, dr, alias);
            this.Tipo = SqlFunction.getIndex(() => this.MovimentoDR.Tipo, dr, alias);
            // Quantity and money come from Movimento_ProdutoDR. Valor maps to Valor_Final and
            // Desconto to Desc_Valor, and TipoMP takes that record's Tipo, which is separate from
            // MovimentoDR.Tipo above.
            this.Qtde = SqlFunction.getIndex(() => this.Movimento_ProdutoDR.Qtde, dr, alias);
            this.ValorUnitario = SqlFunction.getIndex(() => this.Movimento_ProdutoDR.Valor_Unit, dr, alias);
            this.Desconto = SqlFunction.getIndex(() => this.Movimento_ProdutoDR.Desc_Valor, dr, alias);
            this.Valor = SqlFunction.getIndex(() => this.Movimento_ProdutoDR.Valor_Final, dr, alias);
            this.TipoMP = SqlFunction.getIndex(() => this.Movimento_ProdutoDR.Tipo, dr, alias);
        }

        /// <summary>
        /// Reads the 15 properties that buildIndexMovimentos indexed, plus Prod. The other
        /// properties keep their defaults, so this should run only after buildIndexMovimentos on
        /// the same reader.
        /// </summary>
        public RelMovimentos fillMovimentos(SqlDataReader dr)
        {
            RelMovimentos entidade = new RelMovimentos();
            entidade.Produto = dr.toString(this.Produto);
            entidade.Produto_Descricao = dr.toString(this.Produto_Descricao);
            entidade.Filial = dr.toInt(this.Filial);
            entidade.Data = dr.toDateTime(this.Data);
            entidade.Sequencia = dr.toInt(this.Sequencia);
            entidade.Efetivado = dr.toBool(this.Efetivado);
            entidade.Desefetivado = dr.toBool(this.Desefetivado);
            entidade.Tipo_Operacao = dr.toString(this.Tipo_Operacao);
            entidade.Operacao = dr.toString(this.Operacao);
            entidade.Tipo = dr.toString(this.Tipo);
            entidade.Qtde = dr.toDecimal(this.Qtde);
            entidade.ValorUnitario = dr.toDecimal(this.ValorUnitario);
            entidade.Desconto = dr.toDecimal(this.Desconto);
            entidade.Valor = dr.toDecimal(this.Valor);
            entidade.TipoMP = dr.toString(this.TipoMP);
            entidade.Prod = this.ProdutoDR.fill(dr);
            return entidade;
        }

    }
}
