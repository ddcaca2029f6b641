/*
 * Repository for ContaPagarReceberCalendario mapped by CalendarioContaDR; no members of its own.
 */
using DALCore.Databases;
using Entity.Calendario;
using DAL.DataRecords;

namespace DAL
{
    public class CalendarioContaDAL: DbRepository<ContaPagarReceberCalendario, CalendarioContaDR>
    {
    }
}
