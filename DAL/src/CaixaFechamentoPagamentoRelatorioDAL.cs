/*
 * Declares a repository for CaixaFechamentoPagamentoRelatorio rows; all behaviour is inherited
 * from DbRepository.
 */
using DALCore.Databases;
using DALCore.DataRecords;
using Entity;
using Entity.Reports;

namespace DAL
{
    public class CaixaFechamentoPagamentoRelatorioDAL : DbRepository<CaixaFechamentoPagamentoRelatorio, CaixaFechamentoPagamentoRelatorioDR>
    {
    }
}
