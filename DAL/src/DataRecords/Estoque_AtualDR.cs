/*
 * Reads current stock rows for an order. buildIndexForPedido stores SqlFunction.getIndex results
 * for Filial, Qtde and Produto__Ide in this record's inherited properties. fillForPedido then
 * reads each row through those properties, so the build must come first.
 */
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;
using DALCore.DataRecords;
using Entity;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class Estoque_AtualDR : Estoque_AtualCoreDR
    {
        public void buildIndexForPedido(SqlDataReader dr, string alias = null)
        {
            Filial = SqlFunction.getIndex<int>(() => Filial, dr, alias);
            Qtde = SqlFunction.getIndex<int>(() => Qtde, dr, alias);
            Produto__Ide = SqlFunction.getIndex<int>(() => Produto__Ide, dr, alias);
        }

        /// <summary>
        /// Filial is read as an int into Filial__Codigo, Qtde as a decimal, and Produto__Ide as a
        /// Guid.
        /// </summary>
        public MovimentoPedidoEstoqueAtualWrapper fillForPedido(SqlDataReader dr)
        {
            var mvto = new MovimentoPedidoEstoqueAtualWrapper();
            mvto.Filial__Codigo = dr.toInt(Filial);
            mvto.Qtde = dr.toDecimal(Qtde);
            mvto.Produto__Ide = dr.toGuid(Produto__Ide);

            return mvto;
        }
    }
}
