/*
 * Maps rows of a per-seller report into RelVendaPorVendedorAbc entities, each with Qtde, Valor,
 * Comissao and a nested Funcionario for the seller. buildIndex resolves the seller columns through
 * VendedorDR and the amounts through Mov_ProdutoDR members, keeping the results in this instance's
 * int fields. fill reads them back, so buildIndex or buildIndexJoin must run first. The class also
 * gives fixed TABLE_NAME and TABLE_ALIAS strings.
 */
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;
using System.Linq.Expressions;
using Entity;

namespace DAL.DataRecords.Reports
{
    public class RelVendaPorVendedorAbcDR : DALCore.Databases.DataRecord<RelVendaPorVendedorAbc>
    {
        public override string TABLE_NAME { get;} = "RelVendaPorVendedorAbc";

        /// <summary>
        /// Holds the table name followed by an AS clause whose alias is the class name, rather than
        /// a bare alias.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "RelVendaPorVendedorAbc AS RelVendaPorVendedorAbcDR";

        public override string PK
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public FuncionarioDR VendedorDR = new FuncionarioDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR Mov_ProdutoDR = new Movimento_ProdutoDR();

        public int ClassificacaoAbc;
        public int Vendedor__Nome;
        public int Vendedor__Codigo;
        public int Qtde;
        public int Valor;
        public int Comissao;

        public override string allFields(string alias = null)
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

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // Forwards only the reader, so buildIndex runs with a null alias.
            buildIndex(dr);
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Vendedor__Nome = SqlFunction.getIndex(() => this.VendedorDR.Nome, dr, alias);
            Vendedor__Codigo = SqlFunction.getIndex(() => this.VendedorDR.Codigo, dr, alias);
            Qtde = SqlFunction.getIndex(() => this.Mov_ProdutoDR.Qtde, dr, alias);
            // Valor takes the index of Mov_ProdutoDR.Valor_Final, not of a member named Valor.
            Valor = SqlFunction.getIndex(() => this.Mov_ProdutoDR.Valor_Final, dr, alias);
            Comissao = SqlFunction.getIndex(() => this.Mov_ProdutoDR.Comissao, dr, alias);
        }

        public override RelVendaPorVendedorAbc fillJoin(SqlDataReader dr)
        {
            return this.fill(dr);
        }
        public override RelVendaPorVendedorAbc fill(SqlDataReader dr)
        {
            RelVendaPorVendedorAbc rel = new RelVendaPorVendedorAbc();
            rel.Qtde = dr.toDecimal(Qtde);
            rel.Valor = dr.toDecimal(Valor);
            rel.Comissao = dr.toDecimal(Comissao);
            // The seller is built inline from the two Vendedor indexes; only Codigo and Nome are
            // set on it.
            rel.Vendedor = new Funcionario()
            {
                Codigo = dr.toInt(Vendedor__Codigo),
                Nome = dr.toString(Vendedor__Nome)
            };

            return rel;
        }

        public override SqlParameter[] getParameters(RelVendaPorVendedorAbc obj)
        {
            throw new NotImplementedException();
        }
    }
}
