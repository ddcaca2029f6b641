/*
 * Repository for ContaPagarReceberCalendarioDetalhe, mapped directly through the core record
 * CalendarioContaDetalheCoreDR.
 */
using DALCore.Databases;
using Entity.Calendario;
using DAL.DataRecords;

namespace DAL
{
    public class CalendarioContaDetalheDAL: DbRepository<ContaPagarReceberCalendarioDetalhe,
                                                        CalendarioContaDetalheCoreDR>
    {
    }
}
