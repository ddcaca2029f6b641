/*
 * Declares a repository for FormaPagamentoParcela and relies entirely on the inherited
 * DbRepository members.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using Util.Extensions;

namespace DAL
{
    public class FormaPagamentoParcelaDAL : DbRepository<FormaPagamentoParcela, FormaPagamentoParcelaDR>
    {
    }
}
