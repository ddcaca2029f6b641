/*
 * Reads rows of the ABC sales-by-customer report into RelVendaPorClienteAbc entities.
 * buildIndexJoin stores column positions in the int fields, and fillJoin reads each row through
 * them, so buildIndexJoin must run on the reader before the first fillJoin.
 */
using Entity;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;
using DALCore.Databases.SqlRecords;

namespace DAL.DataRecords.Reports
{
    public class RelVendaClienteAbcDR : DALCore.Databases.DataRecord<RelVendaPorClienteAbc>
    {
        public override string TABLE_NAME => throw new NotImplementedException();
        public override string TABLE_ALIAS => throw new NotImplementedException();
        public override string PK => throw new NotImplementedException();
        public override string allFields(string alias = null) => throw new NotImplementedException();
        public override string allInsert() => throw new NotImplementedException();
        public override string allInsertValues() => throw new NotImplementedException();
        public override string allUpdateValues() => throw new NotImplementedException();

        /// <summary>
        /// Column positions set by buildIndexJoin and read by fillJoin; they stay zero until
        /// buildIndexJoin runs.
        /// </summary>
        public int Cliente__Codigo;
        public int Cliente__Nome;
        public int QtdeProdutos;
        public int QtdeVendas;
        public int ValorTotal;
        
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR MovimentoProdutoDR = new Movimento_ProdutoDR();
        public Cli_ForDR Cli_ForDR = new Cli_ForDR();

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // Customer code and name positions come from member expressions on Cli_ForDR, while
            // the three total lookups are keyed on this class's own fields.
            Cliente__Codigo = SqlFunction.getIndex(() => Cli_ForDR.Codigo, dr, alias);
            Cliente__Nome = SqlFunction.getIndex(() => Cli_ForDR.Nome, dr, alias);
            QtdeProdutos = SqlFunction.getIndex(() => QtdeProdutos, dr, alias);
            ValorTotal = SqlFunction.getIndex(() => ValorTotal, dr, alias);
            QtdeVendas = SqlFunction.getIndex(() => QtdeVendas, dr, alias);
        }

        public override void buildIndex(SqlDataReader dr, string alias = null) => throw new NotImplementedException();
        public override RelVendaPorClienteAbc fillJoin(SqlDataReader dr)
        {
            var cliAbc = new RelVendaPorClienteAbc();
            // The product quantity column lands in the entity's Qtde. The customer code is read as
            // a long and the sale count as an int, while quantity and value are decimals.
            cliAbc.Qtde = dr.toDecimal(QtdeProdutos);
            cliAbc.ValorTotal = dr.toDecimal(ValorTotal);
            cliAbc.Cliente__Nome = dr.toString(Cliente__Nome);
            cliAbc.Cliente__Codigo = dr.toLong(Cliente__Codigo);
            cliAbc.QtdeVendas = dr.toInt(QtdeVendas);

            return cliAbc;
        }
        
        public override RelVendaPorClienteAbc fill(SqlDataReader dr) => throw new NotImplementedException();
        public override SqlParameter[] getParameters(RelVendaPorClienteAbc obj) => throw new NotImplementedException();
    }
}
