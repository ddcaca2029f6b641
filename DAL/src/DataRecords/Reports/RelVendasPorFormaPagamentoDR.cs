/*
 * Turns rows of a sales-by-payment-method result set into RelVendasPorFormaPagamento entities with
 * FormaPagamento__Ide, FormaPagamento__Descricao, Administradora__Codigo and Valor. buildIndex
 * resolves the first three through FormaPagamentoDR member expressions and Valor through this
 * class's own field, storing each result in an int field. fill reads each one with the matching
 * reader extension. The int fields are the state shared by the two calls, so buildIndex must run
 * before fill. The join methods just forward to the plain ones.
 */
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;
using System.Linq.Expressions;

namespace DAL.DataRecords.Reports
{
    public class RelVendasPorFormaPagamentoDR : DALCore.Databases.DataRecord<RelVendasPorFormaPagamento>
    {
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

        public FormaPagamentoDR FormaPagamentoDR = new FormaPagamentoDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_FinanceiroDR Movimento_FinanceiroDR = new Movimento_FinanceiroDR();
        public AdministradoraCartaoDR AdministradoraCartaoDR = new AdministradoraCartaoDR();

        /// <summary>
        /// Each field holds the index from buildIndex; until then it is 0.
        /// </summary>
        public int FormaPagamento__Ide;
        public int FormaPagamento__Descricao;
        public int Administradora__Codigo;
        public int Valor;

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

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            FormaPagamento__Ide = SqlFunction.getIndex(() => this.FormaPagamentoDR.Ide, dr, alias);
            FormaPagamento__Descricao = SqlFunction.getIndex(() => this.FormaPagamentoDR.Descricao, dr, alias);
            // Administradora__Codigo is resolved from
            // FormaPagamentoDR.AdministradoraCartao__Codigo, not through AdministradoraCartaoDR.
            Administradora__Codigo = SqlFunction.getIndex(() => this.FormaPagamentoDR.AdministradoraCartao__Codigo, dr, alias);
            // Valor's expression names this class's own field.
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // Calls buildIndex with only the reader, so any alias given here is dropped and the
            // default null is used.
            this.buildIndex(dr);
        }

        public override RelVendasPorFormaPagamento fill(SqlDataReader dr)
        {
            RelVendasPorFormaPagamento RelVendasPorFormaPagamento = new RelVendasPorFormaPagamento();
            // Ide is read as a Guid and Administradora__Codigo as an int; Valor is the only
            // decimal.
            RelVendasPorFormaPagamento.FormaPagamento__Ide = dr.toGuid(FormaPagamento__Ide);
            RelVendasPorFormaPagamento.FormaPagamento__Descricao = dr.toString(FormaPagamento__Descricao);
            RelVendasPorFormaPagamento.Administradora__Codigo = dr.toInt(Administradora__Codigo);
            RelVendasPorFormaPagamento.Valor = dr.toDecimal(Valor);
            return RelVendasPorFormaPagamento;
        }

        public override RelVendasPorFormaPagamento fillJoin(SqlDataReader dr)
        {
            return this.fill(dr);
        }

        public override SqlParameter[] getParameters(RelVendasPorFormaPagamento obj)
        {
            throw new NotImplementedException();
        }
    }
}
