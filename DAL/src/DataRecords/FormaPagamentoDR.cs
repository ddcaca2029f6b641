/*
 * Builds and reads a joined query around a payment form. selectDefault and joinDefault belong in
 * one SELECT: five column lists and four joins to BancoDR, AdministradoraCartaoDR, ContaBancariaDR
 * and ContaBancariaCarteiraDR. A second, narrower path reads only the payment form plus
 * AdministradoraCartao. In that path, buildIndexJoinCcmPedido indexes both records on the reader,
 * and fillJoinCcmPedido then builds the entity from the same row.
 */
using System.Data.SqlClient;
using System.Linq.Expressions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;
using TIPO_JOIN = DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN;

namespace DAL.DataRecords
{
    public class FormaPagamentoDR : FormaPagamentoCoreDR
    {
        public string selectDefault()
        {
            return allFields() + ", " + BancoDR.allFields() + ", " + AdministradoraCartaoDR.allFields()
                   + ", " + ContaBancariaDR.allFields() + ", " + ContaBancariaCarteiraDR.allFields();
        }

        public string joinDefault()
        {
            // All four joins are INNER, so a payment form with any missing related row is dropped
            // from the result. Only the first join gets TABLE_ALIAS.
            return SqlJoin.join(TIPO_JOIN.INNER, BancoDR.TABLE_ALIAS, () => Banco__Codigo,
                       () => BancoDR.Codigo, TABLE_ALIAS) + @"
                         " + SqlJoin.join(TIPO_JOIN.INNER, AdministradoraCartaoDR.TABLE_ALIAS,
                       () => AdministradoraCartao__Codigo,
                       () => AdministradoraCartaoDR.Codigo) + @"
                         " + SqlJoin.join(TIPO_JOIN.INNER, ContaBancariaDR.TABLE_ALIAS,
                       () => ContaBancaria__Ide,
                       () => ContaBancariaDR.Ide) + @"
                         " + SqlJoin.join(TIPO_JOIN.INNER, ContaBancariaCarteiraDR.TABLE_ALIAS,
                       () => ContaBancariaCarteira__Ide,
                       () => ContaBancariaCarteiraDR.Ide);
        }

        /// <summary>
        /// The payment form's own index uses the alias, but AdministradoraCartaoDR is indexed
        /// without one.
        /// </summary>
        public void buildIndexJoinCcmPedido(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            AdministradoraCartaoDR.buildIndex(dr);
        }


        /// <summary>
        /// Fills the payment form first, then attaches an AdministradoraCartao read from the same
        /// row. It depends on the indexes built by buildIndexJoinCcmPedido.
        /// </summary>
        public FormaPagamento fillJoinCcmPedido(SqlDataReader dr)
        {
            var entity = fill(dr);
            entity.AdministradoraCartao = AdministradoraCartaoDR.fill(dr);
            return entity;
        }
    }
}
