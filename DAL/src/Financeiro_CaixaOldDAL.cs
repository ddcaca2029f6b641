/*
 * Builds the named SQL Server parameters for a Financeiro_Caixa record. Each entity property
 * becomes one @-prefixed parameter, and the Filial, Caixa and Usuario_Caixa references are reduced
 * to their Codigo values.
 */
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;

namespace DAL
{
    public class Financeiro_CaixaOldDAL
    {
        /// <summary>
        /// The method reads o.Filial, o.Caixa and o.Usuario_Caixa through .Codigo, so each of those
        /// must be set or a NullReferenceException is thrown before any array is returned. All
        /// other properties are passed as they stand. Parameter names must match the placeholders
        /// of the statement that consumes the array.
        /// </summary>
        private static SqlParameter[] getParameters(Financeiro_Caixa o)
        {
            var param = new SqlParameter[]
            {
                new SqlParameter("@Identificador", o.Ide),
                new SqlParameter("@Filial", o.Filial.Codigo),
                new SqlParameter("@Caixa", o.Caixa.Codigo),
                new SqlParameter("@Usuario_Caixa", o.Usuario_Caixa.Codigo),
                new SqlParameter("@Movimento_Filial", o.Movimento_Filial),
                new SqlParameter("@Movimento_Sequencia", o.Movimento_Sequencia),
                new SqlParameter("@Tipo_Movimentacao", o.Tipo_Movimentacao),
                new SqlParameter("@Data", o.Data),
                new SqlParameter("@Descricao", o.Descricao),
                new SqlParameter("@Dinheiro", o.Dinheiro),
                new SqlParameter("@Cheque", o.Cheque),
                new SqlParameter("@Cartao", o.Cartao),
                new SqlParameter("@Cartao_Credito", o.Cartao_Credito),
                new SqlParameter("@Cartao_Debito", o.Cartao_Debito),
                new SqlParameter("@Parcelamento_Boleto", o.Parcelamento_Boleto),
                new SqlParameter("@Parcelamento_Carne", o.Parcelamento_Carne),
                new SqlParameter("@Parcelamento_Carteira", o.Parcelamento_Carteira),
                new SqlParameter("@Outros", o.Outros),
                new SqlParameter("@Troco", o.Troco),
                new SqlParameter("@Data_Alteracao", o.Data_Alteracao),
                new SqlParameter("@Caixa_MovIde", o.Caixa_MovIde)
            };
            return param;
        }
    }
}
