/*
 * Declares the MesaReserva repository; every member comes from DbRepository, mapped through
 * MesaReservaDR.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class MesaReservaDAL : DbRepository<MesaReserva, MesaReservaDR>
    {
    }
}
