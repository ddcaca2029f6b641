/*
 * Maps rows of a SqlDataReader from the commission report query into RelComissoes objects. Each
 * int field holds the value returned by a SqlFunction.getIndex lookup in one of the build methods.
 * The matching fill method then passes those ints to the reader extensions, so a build call must
 * run on the reader before its fill. There are four build/fill pairs: buildIndex/fill,
 * buildIndexJoin/fillJoin, buildIndexComissoesPorProduto/fillComissoesPorProduto and
 * buildIndexWidget/fillWidget. They all write the same fields, so each build overwrites what the
 * previous one stored on this instance.
 */
using System;
using System.Data.SqlClient;
using DALCore.Databases;
using Entity;
using Entity.Reports;
using DALCore.Databases.SqlRecords;
using System.Linq.Expressions;
using Util;
using Util.Extensions;

namespace DAL.DataRecords.Reports
{
    public class RelComissoesDR : DataRecord<RelComissoes>
    {
        /// <summary>
        /// Built from the Codigo member with no value through SqlFilter.equalOnlyField, and
        /// recomputed on every read.
        /// </summary>
        public override string PK { get { return SqlFilter.equalOnlyField(() => Codigo, null); } }
        /// <summary>
        /// These ints are column indexes set by the last build call, not report data. Each stays at
        /// zero until a build method assigns it.
        /// </summary>
        public int Codigo;
        public int Nome;
        public int Qtde;
        public int Valor;
        public int Comissao;
        public int Fracionado;
        public int Filial;
        public int Data;
        public int Efetivado;
        public int Desefetivado;
        public int Vendedor;
        public int Tipo_Operacao;
        public int Tipo;
        public int Operacao;
        public int Classe;
        public int Subclasse;
        public int Grupo;
        public int Familia;
        public int Marca;
        public int PC;
        public int MPC;
        public int MVV;
        public int MC;


        public override SqlParameter[] getParameters(RelComissoes obj)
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
        /// Reads one full row using every index field. Those fields must have come from buildIndex
        /// on the same reader, because the por-produto and widget builds set only five and seven of
        /// them.
        /// </summary>
        public override RelComissoes fill(SqlDataReader dr)
        {
            var rel = new RelComissoes();

            // Conversions differ per column. Codigo, Nome, Tipo_Operacao and Tipo are read as
            // text, Marca as a Guid, and the grouping codes as ints.
            rel.Codigo = dr.toString(Codigo);
            rel.Nome = dr.toString(Nome);
            rel.Qtde = dr.toDecimal(Qtde);
            rel.Valor = dr.toDecimal(Valor);
            rel.Comissao = dr.toDecimal(Comissao);
            rel.Fracionado = dr.toBool(Fracionado);
            rel.Filial = dr.toInt(Filial);
            rel.Data = dr.toDateTime(Data);
            rel.Efetivado = dr.toBool(Efetivado);
            rel.Desefetivado = dr.toBool(Desefetivado);
            rel.Vendedor = dr.toInt(Vendedor);
            rel.Tipo_Operacao = dr.toString(Tipo_Operacao);
            rel.Tipo = dr.toString(Tipo);
            rel.Operacao = dr.toInt(Operacao);
            rel.Classe = dr.toInt(Classe);
            rel.Subclasse = dr.toInt(Subclasse);
            rel.Grupo = dr.toInt(Grupo);
            rel.Familia = dr.toInt(Familia);
            rel.Marca = dr.toGuid(Marca);
            rel.PC = dr.toDecimal(PC);
            rel.MPC = dr.toDecimal(MPC);
            rel.MVV = dr.toDecimal(MVV);
            rel.MC = dr.toDecimal(MC);

            return rel;

        }

        /// <summary>
        /// Both parts come from the same current row. The report columns go through fill, and the
        /// product columns go through the nested ProdutoDR, whose indexes are set only by
        /// buildIndexJoin.
        /// </summary>
        public override RelComissoes fillJoin(SqlDataReader dr)
        {
            var rel = fill(dr);
            rel.Produto = ProdutoDR.fill(dr);
            return rel;
        }

        /// <summary>
        /// Each lookup uses the field's own member name plus the optional alias, so the query must
        /// expose one column per field.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
            Comissao = SqlFunction.getIndex(() => Comissao, dr, alias);
            Fracionado = SqlFunction.getIndex(() => Fracionado, dr, alias);
            Filial = SqlFunction.getIndex(() => Filial, dr, alias);
            Data = SqlFunction.getIndex(() => Data, dr, alias);
            Efetivado = SqlFunction.getIndex(() => Efetivado, dr, alias);
            Desefetivado = SqlFunction.getIndex(() => Desefetivado, dr, alias);
            Vendedor = SqlFunction.getIndex(() => Vendedor, dr, alias);
            Tipo_Operacao = SqlFunction.getIndex(() => Tipo_Operacao, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            Operacao = SqlFunction.getIndex(() => Operacao, dr, alias);
            Classe = SqlFunction.getIndex(() => Classe, dr, alias);
            Subclasse = SqlFunction.getIndex(() => Subclasse, dr, alias);
            Grupo = SqlFunction.getIndex(() => Grupo, dr, alias);
            Familia = SqlFunction.getIndex(() => Familia, dr, alias);
            Marca = SqlFunction.getIndex(() => Marca, dr, alias);
            PC = SqlFunction.getIndex(() => PC, dr, alias);
            MPC = SqlFunction.getIndex(() => MPC, dr, alias);
            MVV = SqlFunction.getIndex(() => MVV, dr, alias);
            MC = SqlFunction.getIndex(() => MC, dr, alias);
        }

        /// <summary>
        /// The report columns honour the alias, but ProdutoDR.buildIndex is called without one.
        /// Product columns are therefore looked up under its defaults.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            ProdutoDR.buildIndex(dr);
        }

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }
        public override string TABLE_NAME => "Rel_Comissoes";
        public override string TABLE_ALIAS => "Rel_Comissoes AS RelComissoesDR";



        /// <summary>
        /// ProdutoDR stores its own indexes for the join and por-produto paths. The other three
        /// records appear here only inside getIndex lambdas, where they name the source columns.
        /// </summary>
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public FuncionarioDR FuncionarioDR = new FuncionarioDR();

        /// <summary>
        /// Reads only the seven columns set by buildIndexComissoesPorProduto. Every other property
        /// keeps whatever a new RelComissoes holds.
        /// </summary>
        public RelComissoes fillComissoesPorProduto(SqlDataReader dr)
        {
            var rel = new RelComissoes();

            rel.Vendedor = dr.toInt(Vendedor);
            rel.Filial = dr.toInt(Filial);
            rel.Qtde = dr.toDecimal(Qtde);
            rel.Valor = dr.toDecimal(Valor);
            rel.Comissao = dr.toDecimal(Comissao);
            // The name and code indexes live on the nested ProdutoDR, not on this record's Nome
            // and Codigo.
            rel.Produto.Nome = dr.toString(ProdutoDR.Nome);
            rel.Produto.Codigo = dr.toString(ProdutoDR.Codigo);
            return rel;
        }

        /// <summary>
        /// Vendedor and Filial are looked up under the member names of Movimento_ProdutoDR and
        /// MovimentoDR, so the query must expose those columns. Qtde, Valor and Comissao use this
        /// record's own names.
        /// </summary>
        public void buildIndexComissoesPorProduto(SqlDataReader dr, string alias = null)
        {
            Vendedor = SqlFunction.getIndex(() => Movimento_ProdutoDR.Vendedor__Codigo, dr, alias);
            Filial = SqlFunction.getIndex(() => MovimentoDR.Filial__Codigo, dr, alias); ;
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
            Comissao = SqlFunction.getIndex(() => Comissao, dr, alias);
            ProdutoDR.Nome = SqlFunction.getIndex(() => ProdutoDR.Nome, dr, alias);
            ProdutoDR.Codigo = SqlFunction.getIndex(() => ProdutoDR.Codigo, dr, alias);
        }

        /// <summary>
        /// Reads the seven columns that buildIndexWidget sets.
        /// </summary>
        public RelComissoes fillWidget(SqlDataReader dr)
        {
            var rel = new RelComissoes();

            rel.Efetivado = dr.toBool(Efetivado);
            rel.Desefetivado = dr.toBool(Desefetivado);
            rel.Vendedor = dr.toInt(Vendedor);
            rel.Filial = dr.toInt(Filial);
            // Here the code column is read as an int and turned into text, so 15 becomes "15". In
            // fill it is read directly as a string.
            rel.Codigo = dr.toInt(Codigo).ToString();
            rel.Nome = dr.toString(Nome);
            rel.Valor = dr.toDecimal(Valor);

            return rel;
        }

        /// <summary>
        /// Vendedor and Codigo both look up FuncionarioDR.Codigo, so they hold the same index and
        /// fillWidget fills both from one column. Filial comes from Movimento_ProdutoDR here,
        /// whereas the por-produto build takes it from MovimentoDR.
        /// </summary>
        public void buildIndexWidget(SqlDataReader dr, string alias = null)
        {
            Efetivado = SqlFunction.getIndex(() => MovimentoDR.Efetivado, dr, alias);
            Desefetivado = SqlFunction.getIndex(() => MovimentoDR.Desefetivado, dr, alias);
            Vendedor = SqlFunction.getIndex(() => FuncionarioDR.Codigo, dr, alias);
            Filial = SqlFunction.getIndex(() => Movimento_ProdutoDR.Filial__Codigo, dr, alias);
            Codigo = SqlFunction.getIndex(() => FuncionarioDR.Codigo, dr, alias);
            Nome = SqlFunction.getIndex(() => FuncionarioDR.Nome, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
        }
    }
}
